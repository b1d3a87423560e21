/*
 * Slides the object sideways when the scene starts: it is snapped to x = iniXPos, then iTween
 * moves its x to finalXPos over one second.
 */
using UnityEngine;
using System.Collections;

public class EntracePersonagemScene : MonoBehaviour {
	public float iniXPos;
	public float finalXPos;
	// Use this for initialization
	void Start () {
		gameObject.transform.position = new Vector3(iniXPos,gameObject.transform.position.y,gameObject.transform.position.z);
		
		Hashtable h = new Hashtable();
		h["x"] = finalXPos;
		h["time"] = 1f;
		
		iTween.MoveTo(gameObject,h);
	}
}

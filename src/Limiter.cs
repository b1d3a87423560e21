/*
 * Each frame, moves only y to ropeCreator.realPos.y minus 121.
 */
using UnityEngine;

public class Limiter : MonoBehaviour {

	public RopeCreator ropeCreator;
	
	void Update () {
		transform.position = new Vector3(transform.position.x,ropeCreator.realPos.y - 121,transform.position.z);
	}
}

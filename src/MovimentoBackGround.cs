/*
 * Each frame pulls the background's y toward the first level block's y divided by 2.3. Lerp's t is
 * Time.time, which Lerp clamps to 1, so after the first second it simply copies that target.
 */
using UnityEngine;

public class MovimentoBackGround : MonoBehaviour {	
	void Update () {
		gameObject.transform.position = new Vector3(gameObject.transform.position.x,Mathf.Lerp(gameObject.transform.position.y,SwipeLevel.Instance().levels[0].transform.position.y/2.3f,Time.time),gameObject.transform.position.z);
	}
}

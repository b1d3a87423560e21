/*
 * At start, moves this object to a point given in main-camera viewport coordinates, on x, y or
 * both as the flags say; with neither flag set it stays put.
 */
using UnityEngine;

public class ImageAdjustments : MonoBehaviour {

	public Vector3 viewPort;
	public bool xPos;
	public bool yPos;

	// Use this for initialization
	void Start () {

		Vector3 pos = GetPosition(transform, Camera.main, viewPort);

		if(xPos && yPos){
			transform.position = pos;
		}
		else if(!xPos && yPos){
			transform.position = new Vector3(transform.position.x,pos.y,transform.position.z);
		}
		else if(xPos && !yPos){
			transform.position = new Vector3(pos.x,transform.position.y,transform.position.z);
		}

	}

	public Vector3 GetPosition (Transform t, Camera camera, Vector3 view)
	{
		Vector3 position = camera.ViewportToWorldPoint (view);
		// Keeps the object's own depth.
		position.z = t.position.z;
		return position;
	}
}

/*
 * Slides this button to a height offset from the CameraTermometro camera when the scene starts,
 * and enables its collider only after the bounce move finishes, so it can't be pressed
 * mid-animation.
 */
using UnityEngine;
using System.Collections;

public class BTNTween : MonoBehaviour {

	public float positionY;
	private Transform cameraPos;
	// Use this for initialization
	void Start () {

		cameraPos = GameObject.Find("CameraTermometro").transform;

		BtnTween();

	}

	private void BtnTween(){

		Vector3 camPos = cameraPos.localPosition;

		Hashtable hash = new Hashtable();
		hash["position"] = new Vector3(transform.localPosition.x, camPos.y + positionY, transform.position.z);
		hash["islocal"] = true;
		// ignoretimescale keeps the move running even while Time.timeScale is zero.
		hash["ignoretimescale"] = true;
		hash["easetype"] = iTween.EaseType.easeInOutBounce;
		hash["oncomplete"] = "ActiveCollider";
		hash["oncompletetarget"] = gameObject;
		hash["time"] = 1f;
		iTween.MoveTo(gameObject,hash);

	}

	void ActiveCollider(){
		if(collider != null){
			collider.enabled = true;
		}
	}

}

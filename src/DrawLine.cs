/*
 * Moves this object to follow a held finger in world space and cuts rope pieces it collides with,
 * doing nothing while paused. The hold handler is subscribed in Start and removed in OnDestroy.
 * When inGame is false, a cut disables the collider; otherwise the collider becomes a trigger for
 * 1.5 seconds.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {
	public Camera cam;
	Vector3 cameraPos;
	public SliceRope corda;
	[HideInInspector]
	public CordaInGame cordaGame;
	public bool inGame = false;
	/// <summary>
	/// Set in each Awake, so it refers to the most recently awakened instance and is null before
	/// any Awake.
	/// </summary>
	static DrawLine instance = null;

	public static DrawLine Instance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName != "InGame" && corda == null)
			corda = GameObject.Find ("Corda").GetComponent<SliceRope> ();

		if(cam == null)
			cam = Camera.main;

		TouchManager.Instance ().OnHold += new TouchManager.FingerEvent (OnHold);
	}

	void OnHold(int fingerID, RaycastHit[] hits){
		if(PauseManager.Instance().isPaused)
			return;

		cameraPos = cam.ScreenToWorldPoint(TouchManager.GetFingerByID(fingerID).position);
		// Keeps the object's own z so only x and y follow the finger.
		this.gameObject.transform.position = new Vector3 (cameraPos.x, cameraPos.y, this.gameObject.transform.position.z);
	}

	void OnCollisionEnter(Collision other){
		if(PauseManager.Instance().isPaused)
			return;

		if (other.gameObject.tag == "corda") {
			if(!inGame){
				corda.Corta (other.gameObject);
				this.gameObject.GetComponent<BoxCollider>().enabled = false;
			}else{
				// As a trigger, the collider raises no OnCollisionEnter, so it cannot cut again
				// until AtivaCollider runs after the Invoke delay.
				this.gameObject.GetComponent<BoxCollider>().isTrigger = true;
				BaseRopeCreator.Instance().CutTheRope(other.gameObject);
				Invoke("AtivaCollider",1.5F);
			}
		}
	}

	void AtivaCollider(){
		this.gameObject.GetComponent<BoxCollider>().isTrigger = false;
	}

	void OnDestroy(){
		TouchManager.Instance ().OnHold -= new TouchManager.FingerEvent (OnHold);
	}
}

/*
 * Keeps the camera 2 units below the logo while it falls. On the first frame after Joggle reports
 * the landing, it tweens the camera to finalYPos and shows the buttons.
 */
using UnityEngine;
using System.Collections;

public class CameraTween : MonoBehaviour {
	
	public float startYPos;
	public float finalYPos;
	public float vel;
	public GameObject logo;
	public GameObject buttons;
	private bool ajustaCamera = false; 

	void Start() {
		Vector3 originalPos = gameObject.transform.position;
		gameObject.transform.position = new Vector3(originalPos.x, startYPos, originalPos.z);
	}

	public void StartTween() {
		Hashtable hash = new Hashtable();
		hash["y"] = finalYPos;
		// Duration shrinks as vel grows: vel 0.5 gives 0.2 seconds, vel 2 gives 0.05.
		hash["time"] = 0.1f/vel;
		hash["easetype"] = iTween.EaseType.easeInBack;
		iTween.MoveTo(gameObject, hash);
	}
	
	void Update(){
		if( Joggle.Instance().colidiu == false ) {
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, (logo.transform.position.y) - 2.0f, gameObject.transform.position.z);
		} else {
			// The flag makes the tween and button activation happen once only.
			if( !ajustaCamera ) {
				StartTween();
				buttons.SetActive(true);
				ajustaCamera = true;
			}
		}
	}
    
}

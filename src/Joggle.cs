using UnityEngine;

public class Joggle : MonoBehaviour {

	public GameObject objToLock;
	public GameObject objToCollider;

	public bool colidiu = false;

	/// <summary>
	/// Null until Awake runs. CameraTween reads colidiu through it every frame.
	/// </summary>
	private static Joggle instance = null;

	public static Joggle Instance() {
		return instance;
	}
	void Awake() {
		instance = this;
	}

	void Start ()
	{
		// bgmSecundario makes the intro track start only while the flag is still 0.
		if (SoundManager.Instance().bgmSecundario == 0) {	
			SoundManager.PlayBGM("BalancaCorda05",false,true);
			SoundManager.Instance().bgmSecundario = 1;
		}
		SoundManager.Instance().bgmAtual = 0;
	}

	void Update () {
		if(objToLock != null){
			gameObject.transform.position = objToLock.transform.position;
		}
	}

	/// <summary>
	/// On landing on objToCollider, it is attached to it, x and z snap to 0, the rigidbody is
	/// removed to stop physics, and colidiu releases the camera.
	/// </summary>
	void OnCollisionEnter(Collision other){
		if(other.gameObject == objToCollider){
			transform.parent = other.transform;
			transform.position = new Vector3(0, transform.position.y, 0);
			Destroy(rigidbody);
			colidiu = true;
			SoundManager.PlaySFX("Encaixe03");
			SoundManager.PlayBGM("MainMenu",true,true);
		}
	}
		
}

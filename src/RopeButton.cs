/*
 * Keeps this object pinned to objToLock's x and y every frame while keeping its own z. When it
 * touches objToCollider, it plays a sound and sets colidiu.
 */
using UnityEngine;

public class RopeButton : MonoBehaviour {
	public GameObject objToLock;
	public GameObject objToCollider;
	
	public bool colidiu;
	
	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject == objToCollider)
		{
			SoundManager.PlaySFX("Encaixe02");
			// colidiu is never cleared here; SliceButtonRope checks it to remove leftover rope
			// pieces once.
			colidiu = true;
		}
	}
	
	void Update () {
		if(objToLock != null) gameObject.transform.position = new Vector3(objToLock.transform.position.x,objToLock.transform.position.y,gameObject.transform.position.z);
	}
}

/*
 * Moves one cloud sideways on each physics step. Every timeToDestroy seconds it either destroys
 * the cloud or sends it back to its starting x at a new random height.
 */
using UnityEngine;

public class Nuvem : MonoBehaviour {
	public float posYMin;
	public float posYMax;
	public float nuvemVel;
	public float timeToDestroy;
	
	private Vector3 initPos;
	
	private float randomPosY;
	
	public int direction;//0 = esquerda -> direita; 1 = direita -> esquerda
	public bool destroy;
	
	void Start() {
		initPos = gameObject.transform.position;
		Invoke("DestroyNuvem",timeToDestroy);
	}
	
	void FixedUpdate() {
		if(direction == 0) {
			gameObject.transform.Translate(new Vector3(nuvemVel,0,0));
		} else {
			gameObject.transform.Translate(new Vector3(-nuvemVel,0,0));
		}
	}
	
	void DestroyNuvem() {
		if(destroy) {
			Destroy(gameObject);
		} else {
			// The random height is negated, so a recycled cloud reappears between -posYMax and
			// -posYMin.
			randomPosY = Random.Range(posYMin,posYMax);
			gameObject.transform.position = new Vector3(initPos.x,-randomPosY,initPos.z);
			
			// Reschedules itself, so the recycle repeats for as long as the cloud exists.
			Invoke("DestroyNuvem",timeToDestroy);
		}
	}
}

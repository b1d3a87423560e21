/*
 * Spawns quantNuvemGenerate clouds from the Nuvem resource, each after its own random delay, and
 * passes each one its speed, height range and lifetime. The direction field is shared between
 * GeraNuvem calls, so consecutive clouds alternate sides. Because direction starts at 0, the first
 * cloud gets DIREITA.
 */
using UnityEngine;

public class NuvemControl : MonoBehaviour {
	public int quantNuvemGenerate;
	public float timeToDestroy;
	
	//para definir velociadade das nuvens
	public float 		velDelayMin;
	public float		velDelayMax;
	public float 		velMin;
	public float		velMax;
	
	//valores para as nuvens
	public float		posYMin;
	public float		posYMax;
	public float		posX;
	
	
	private enum DIRECTION {ESQUERDA,DIREITA};
	
	private float 		delayToGenerate;
	private float		delayCount;
	private float 		randomPosY;
	
	private int 		direction;
	
	
	void Start() {
		delayToGenerate = RandomManager.Rnd(velDelayMin,velDelayMax);
		
		// All Invoke calls are scheduled here at once; each uses its own random delay between
		// velDelayMin and velDelayMax, so the clouds appear staggered.
		for(int i=0;i<quantNuvemGenerate;i++) {
			delayToGenerate = RandomManager.Rnd(velDelayMin,velDelayMax);
			Invoke("GeraNuvem",delayToGenerate);
		}
	}
	
	void FixedUpdate() {
		delayCount+=Time.fixedDeltaTime;
		
		if(delayCount>=delayToGenerate) {
			delayCount = 0;
		}
	}
	
	
	void GeraNuvem() {
		GameObject instance  = (GameObject) Instantiate(Resources.Load("Nuvem"));
		
		if(direction == (int)DIRECTION.ESQUERDA) {
			direction = (int)DIRECTION.DIREITA;
		} else {
			direction = (int)DIRECTION.ESQUERDA;	
		}
			
		randomPosY = RandomManager.Rnd(posYMin,posYMax);
		// ESQUERDA clouds start at -posX and Nuvem moves them toward +x; DIREITA clouds start at
		// posX and move toward -x.
		if(direction == (int)DIRECTION.ESQUERDA) {
			// Heights above 3.8 are mirrored below zero: a random 5.2 puts the cloud at y = -5.2,
			// while 2.0 stays at 2.0. Depth is fixed at z = 5.
			instance.transform.position = new Vector3(-posX,((randomPosY<=3.8f)?randomPosY:randomPosY*-1),5);
		}
		else if(direction == (int)DIRECTION.DIREITA) {
			instance.transform.position = new Vector3(posX,((randomPosY<=3.8f)?randomPosY:randomPosY*-1),5);
		}
		
		instance.GetComponent<PackedSprite>().PlayAnim(RandomManager.Rnd(0,8));//random animation num
			
		// These values are written before the new Nuvem's Start runs, so its first lifetime timer
		// already uses this timeToDestroy.
		Nuvem nuvemControler = instance.GetComponent<Nuvem>();
		nuvemControler.posYMax = posYMax;
		nuvemControler.posYMin = posYMin;
		nuvemControler.direction = direction;
		nuvemControler.nuvemVel = RandomManager.Rnd(velMin,velMax);
		nuvemControler.timeToDestroy = timeToDestroy;
	}
}

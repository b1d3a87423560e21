/*
 * Decides what happens to a falling piece in the stacking modes on its first contact with another
 * piece, a tower's first floor, the ground or a Limiter. OnCollisionEnter measures horizontal
 * overlap with VerificaPrecisao or VerificaPrecisao2, which leave edge flags and overhang
 * fractions in fields that the scoring code then reads. It then keeps or drops the piece and
 * updates chances, the shared multiplier, accumulated precision and HeightManager. A PolygonObject
 * contact snaps the piece onto the surface, and ReajustaPeca restores its horizontal offset from
 * the moment of contact. Static state spans all pieces and is cleared by ResetStaticValues.
 */
using UnityEngine;
using System.Collections.Generic;

public class Colisao : BasePiece
{
	#region Constants
	public const int NUM_PARTES_SOBE=3;
	#endregion

	#region Public Attributes
	/// <summary>
	/// Set once a piece has been accepted on top of this one; another piece landing here is then
	/// lost.
	/// </summary>
	public bool colidido;
	public int pontosGanhosNoAcerto;
	public float precisaoNoAcerto;
	public int numberOfTowers = 1;
	#endregion
	
	#region Private Attributes
	/// <summary>
	/// Accepted landings across all pieces; piece landings raise alturaMaxima only from a count of
	/// 2 in TOWER mode, 3 otherwise.
	/// </summary>
	private static int numColisoes;	
	private Vector3 realPos;
	private bool leftOk2;
	private bool rightOk2;
	private float total=0;
	private float dentro=0;
	private float ajuste=0;
	private float semAjuste=0;
	private float comAjuste=0;
    private bool canRotate = true;
    private bool colidiuComAOutraTorre = false;
	List <FirstFloor> firstFloor = new List <FirstFloor> ();
	#endregion
	
	#region Unity Area
	void Start()
	{
		if (this.gameObject.GetComponent<Rigidbody>()==null){
			this.gameObject.AddComponent<Rigidbody>();
		}
		rigidbody.constraints = (RigidbodyConstraints.FreezePositionZ | 
		                                 RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
		rigidbody.isKinematic=true;
		
		
		Object [] allFirstFloors = GameObject.FindObjectsOfType(typeof (FirstFloor));
		for (int i=0; i< allFirstFloors.Length; i++)
		{
			firstFloor.Add((FirstFloor)allFirstFloors[i]);
		}
		// The search order is not the tower order; firstFloor is indexed by numberOfTower - 1.
		firstFloor.Sort((a, b) => a.numberOfTower - b.numberOfTower);

		if(LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL){
			numberOfTowers = 2;
		}
	}

    /// <summary>
    /// Every piece runs this each frame, so flagging both pieces with colidiuComAOutraTorre makes
    /// the penalty fire once. It fires when the towers' newest pieces share indexOnTower and their
    /// bounds intersect: DetachTop is called on both towers with NUM_PARTES_SOBE, a chance is lost
    /// and the multiplier returns to 1.
    /// </summary>
    void VerificaColisaoEntreTorres() {
        

        if (HeightManager.lastAdded[0] != null && HeightManager.lastAdded[1] != null && HeightManager.lastAdded[0].indexOnTower == HeightManager.lastAdded[1].indexOnTower && !HeightManager.lastAdded[0].colidiuComAOutraTorre && !HeightManager.lastAdded[1].colidiuComAOutraTorre) {

            if (HeightManager.lastAdded[0].collider != null && HeightManager.lastAdded[1].collider != null) {

                if (HeightManager.lastAdded[0].collider.bounds.Intersects(HeightManager.lastAdded[1].collider.bounds)) {

                    HeightManager.lastAdded[0].colidiuComAOutraTorre = true;
                    HeightManager.lastAdded[1].colidiuComAOutraTorre = true; 

                    FirstFloor.Instance(0).DetachTop(0, NUM_PARTES_SOBE, 0.4f, false);
                    FirstFloor.Instance(1).DetachTop(1, NUM_PARTES_SOBE, 0.4f, false);

                    SoundManager.PlaySFX("PerdeChance01");
                    Points.Instance().chances--;

                    BasePiece.duplicator = 1;
                    Points.Instance().duplicator = 1;
                }          

            }



        }

    }

	public override void Update(){
		base.Update ();
        VerificaColisaoEntreTorres();

        // After a loss the piece rises 130 units a second along its own y axis for 0.8 s.
        if (lostPiece== true){
			elapcedLostPieceTime+=Time.deltaTime;
			if (elapcedLostPieceTime>0.8f){
				lostPiece= false;
			}
			else{
				transform.Translate(0 * 130 * Time.deltaTime, 130 * Time.deltaTime, 0);
			}
		}

        // Cancels the ancestors' z rotation so the piece stays upright before it lands: parents at
        // 10 and 20 degrees give a local 330, a world total of 360. Landing clears canRotate,
        // after which the piece turns with its parent.
        if (canRotate) {
            float parentRotation = 0;
            Transform temp = transform;
            while (temp.parent != null) {
                temp = temp.parent;
                parentRotation += temp.localEulerAngles.z;
            }
           transform.localEulerAngles = new Vector3(0,0, 360 - parentRotation);
		}
	}

	#endregion

	#region Static Attributes	
	static bool canWinChance=true;
	#endregion
	
	#region Static Area
	public static void ResetStaticValues(){
		canWinChance=true;
		accumulatedPrecision = 0;
		numColisoes=0;	
		duplicator = 1;

	}
	#endregion
	
	#region Private Area
	void Collapse(){
		transform.parent=null;
		if (this.gameObject.GetComponent<Rigidbody>()==null){
			this.gameObject.AddComponent<Rigidbody>();
		}
		rigidbody.constraints = (RigidbodyConstraints.FreezePositionZ | 
		                                                RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY);
		
		rigidbody.useGravity = true;	
		
		
		
		PerdePeca();
	}
	
	/// <summary>
	/// Unparents the piece, destroys it after 0.5 s, points its tower's last added entry at the
	/// first floor and schedules CollisionTowers on the entry HeightManager then holds, 0.3 s
	/// later.
	/// </summary>
	protected void CollisionTowers(){
		transform.parent=null;
		Destroy(this.gameObject,0.5f);
		HeightManager.SetLastAdded(firstFloor[numberOfTower-1]);
		HeightManager.lastAdded[numberOfTower-1].Invoke("CollisionTowers",0.3f);
		

	}
	private void PerdePeca(){	
		DestroyMeAfterError();
		LevelManager.Instance().CheckEndGame();
	}
	
	/// <summary>
	/// Compares this bottom span with the other's top span: leftOk when the bottom-left edge lies
	/// over it, rightOk for the bottom-right edge. Returns the overlap over this piece's width,
	/// clamped to 0..1; bottom 0..10 on top 4..20 gives rightOk, overlap 6, result 0.6 and percentR
	/// 0.4. Centred on a wider top, both flags hold and the result clamps to 1. When neither edge
	/// lies over the top, including a bottom overhanging both sides, it returns 0.
	/// </summary>
	private float VerificaPrecisao(Colisao other)	
	{
		leftOk =  botton.left >=  other.top.left  && 	botton.left <=  other.top.right;
		rightOk = botton.right >= other.top.left && 	botton.right <= other.top.right;
		if (leftOk || rightOk)
		{
			 total = botton.right - botton.left; 
			 dentro = leftOk? (other.top.right-botton.left) : (botton.right-other.top.left);
			
			if (leftOk){
				// Overhang fractions past the other's right and left edges; a piece centred on a
				// wider one gets both negative, and they cancel in accumulatedPrecision.
				percentL = (botton.right-other.top.right)/total;
			}

			if (rightOk){
				percentR = (other.top.left-botton.left)/total;
			}	
			
			return Mathf.Clamp01(dentro/total);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Same measure against a first floor, writing leftOk2/rightOk2 so the first-floor branch reads
	/// its own flags.
	/// </summary>
	private float VerificaPrecisao2(FirstFloor other)	
	{	
		leftOk2 =  botton.left >=  other.top.left  && 	botton.left <=  other.top.right;
		rightOk2 = botton.right >= other.top.left && 	botton.right <= other.top.right;
		if (leftOk2 || rightOk2)
		{
			total = botton.right - botton.left; 
			dentro = leftOk2? (other.top.right-botton.left) : (botton.right-other.top.left);
			
			if (leftOk2){
				percentL = (botton.right-other.top.right)/total;
			}
			
			if (rightOk2){
				percentR = (other.top.left-botton.left)/total;
			}

			return Mathf.Clamp01(dentro/total);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Shifts x by the overlap at contact minus the overlap after the snap, right for leftOk and
	/// left for rightOk, so with both flags the shifts cancel; then drops the Rigidbody.
	/// </summary>
	private void ReajustaPeca(Colisao other){
		if (leftOk){
			ajuste = semAjuste - comAjuste;
			transform.position = new Vector3(transform.position.x+ajuste, transform.position.y, 0);
		}
		
		if (rightOk){
			ajuste = semAjuste - comAjuste;
			transform.position = new Vector3(transform.position.x-ajuste, transform.position.y, 0);
		}
		Destroy(this.rigidbody);		
	}
	
	private void PerfectSound() {
		if (!LevelManager.Instance().isSurvival) {
			SoundManager.PlaySFX("EncaixePerfeito" + LevelManager.Instance().numberOfPersonagem);

		} else {
			SoundManager.PlaySFX("EncaixePerfeito" + LevelManager.Instance().survivalCharAtual);

		}
	}

	private void EncaixeSound() {
		// Integer Random.Range excludes the upper bound, so variants 1 to 4 are chosen.
		int numberOfSound = UnityEngine.Random.Range(1, 5);
		SoundManager.PlaySFX("Encaixe" + LevelManager.Instance().numberOfPersonagem + numberOfSound);
	}

	private void LostSound() {
		SoundManager.PlaySFX("PerdePeca01");
	}
	
	#endregion
	
	/// <summary>
	/// A landed piece reaching a Limiter lets its tower's first floor collapse; clearing colidiu
	/// limits this to once per piece.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		Limiter limiter= other.gameObject.GetComponent<Limiter>();
		if (limiter!=null && colidiu){
			SoundManager.PlaySFX("CaiTotem01");
			firstFloor[numberOfTower-1].canCollapse = true;			
			colidiu = false;
			
		}
	}
	
	/// <summary>
	/// colidiu makes only the first landing count. The piece, first-floor and snap branches also
	/// need the Rigidbody, which the snap removes.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{		
		Floor floor = other.gameObject.GetComponent<Floor>();
		Colisao hitPiece = other.gameObject.GetComponent<Colisao>();
		FirstFloor hitFirstFloor = other.gameObject.GetComponent<FirstFloor>();
		PolygonObject poly = other.collider.gameObject.GetComponent<PolygonObject>();
		if (colidiu){ return;}
		 
        // Touching the ground always loses the piece; a chance is taken only when
        // HeightManager.numPiecesHighTower is above 0.
        if (floor!=null){    
            if (HeightManager.numPiecesHighTower > 0) {
                SoundManager.PlaySFX("PerdeChance01");
                Points.Instance().chances--;
                duplicator = 1;
                Points.Instance().duplicator = duplicator;
            }
            PerdePeca();
            return;
        }
		
		if (this.rigidbody!=null){		

			if (hitPiece!=null){
				colidiu = true;
				float percent = VerificaPrecisao(hitPiece);

				 // Overlap at contact, compared after the snap by ReajustaPeca.
				 semAjuste =  dentro;
				
				// Under 45% overlap, or landing on an already covered piece, costs a chance and
				// resets the multiplier.
				if (percent <0.45f || (percent >=0.45f && hitPiece.colidido)){
					SoundManager.PlaySFX("PerdeChance01");
					Points.Instance().chances--;
					duplicator = 1;
					Points.Instance().duplicator = duplicator;
					
					Invoke("LostSound", 0.65f);
					PerdePeca();
					return;
				}
				else if (percent >=0.45f && !hitPiece.colidido){	
					EncaixeSound();
					this.numberOfTower = hitPiece.numberOfTower;
					
					// In the two-tower mode the piece is also lost, without costing a chance, when
					// its tower is past maxNumberOfFloors or is taller than the other tower.
					if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL) {
						if (HeightManager.numOfPieces[numberOfTower-1] > firstFloor[numberOfTower-1].maxNumberOfFloors) {
							LostSound();
							PerdePeca();
							return;
						}
						else if (HeightManager.numOfPieces[0] >=  HeightManager.numOfPieces[1] + 1 || HeightManager.numOfPieces[1] >=  HeightManager.numOfPieces[0] + 1){		

							// With counts 5 and 4 tower 1 is taller, so a piece on tower 1 is lost
							// and one on tower 2 is kept.
							bool bTorreUmMaior = HeightManager.numOfPieces[0] >=  HeightManager.numOfPieces[1] + 1 ? true : false;

							if (bTorreUmMaior){
								if (numberOfTower == 1) {
									LostSound();
									PerdePeca();
									return;
								}

							} else{
								if (numberOfTower==2){
									LostSound();
									PerdePeca();
									return;
								}

							}						
						}
					}

					hitPiece.colidido=true;
					canRotate = false;
					transform.parent = other.transform;
					HeightManager.SetLastAdded(firstFloor[numberOfTower-1]);					
					precisaoNoAcerto = percent;
					// For example, overlap 0.7 at multiplier 2 scores (int)140.
					pontosGanhosNoAcerto = (int)(percent * 100 * duplicator);
					Points.Instance().points = pontosGanhosNoAcerto;	
					Points.Instance().ItweenUpdatePoints();
				
					// Net drift of the stack: right overhang adds, left overhang subtracts, and
					// the running total is copied to this tower's first floor.
					if (leftOk){
						accumulatedPrecision += percentL;	
					}
					
					if (rightOk){
						accumulatedPrecision -= percentR;
					}
					
					this.firstFloor[numberOfTower-1].accumulatedPrecision = accumulatedPrecision;
					// An imperfect landing resets a raised multiplier and re-arms the chance
					// bonus.
					if (percent< 0.85f){
						if (duplicator>1){
							duplicator=1;
							canWinChance =true;
							Points.Instance().duplicator = duplicator;

						}
						ObjectPool.CreateDust(transform, starDustPosition.transform.position);
					}

				}
				// Only kept pieces reach here, since every losing path above returns. Each perfect
				// landing steps the multiplier: below 3 it rises, at 3 it reaches 4 with the
				// character sound, and at 4 the first perfect landing grants a chance while later
				// ones only play the sound until canWinChance is re-armed. The checks for 4 come
				// before the step from 3, so reaching 4 grants nothing on that landing.
				if (percent >=0.85f)
				{	
					ObjectPool.CreatePerfectStars(transform, starDustPosition.transform.position);
					if (duplicator>=1){
						if (duplicator ==4 && !canWinChance){
							PerfectSound();

						}

						if (duplicator==4 && canWinChance){
							canWinChance= false;
							Points.Instance().chances++;
							SoundManager.PlaySFX("GanharVida01");
							
						}
						if (duplicator ==3){
							PerfectSound();

							duplicator++;
							Points.Instance().duplicator = duplicator;
							ItweenDuplicator.Instance().PulseDuplicator();

						}
						if (duplicator<3){
							duplicator++;
							Points.Instance().duplicator = duplicator;
							ItweenDuplicator.Instance().PulseDuplicator();
							SoundManager.PlaySFX("EncaixePerfeito01");

						}										
					}
				}
			
				numColisoes++;
				
				if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.TOWER){
					if (numColisoes>=2){
						alturaMaxima+= height + 0.2f;
					}
				}else if (numColisoes >=3 && HeightManager.numOfPieces[0] == HeightManager.numOfPieces[1]) {
					alturaMaxima+= height + 0.2f;
				}
			}

			
			
			
			// A first floor that already holds pieces costs a chance; an empty one is scored
			// against the floor itself.
			if (hitFirstFloor!=null && HeightManager.numOfPieces[hitFirstFloor.numberOfTower-1]>0){
				SoundManager.PlaySFX("PerdeChance01");
				Points.Instance().chances--;
				duplicator = 1;
				Points.Instance().duplicator = 1;

				Invoke("LostSound", 0.7f);
				PerdePeca();
				return;				
			}
			else if (hitFirstFloor!=null && HeightManager.numOfPieces[hitFirstFloor.numberOfTower-1]==0)
			{
				colidiu = true;
				float percent = VerificaPrecisao2(hitFirstFloor);
				
				if (percent <0.45f || HeightManager.numOfPieces[hitFirstFloor.numberOfTower-1]>0){
					Invoke("LostSound", 0.7f);
					PerdePeca();
					return;
				}
				else if (percent >=0.45f){
					EncaixeSound();
				
					if (!hitFirstFloor._colidiu) {
						hitFirstFloor._colidiu =true;
					}
					canRotate = false;
					this.numberOfTower = hitFirstFloor.numberOfTower;
					transform.parent = other.transform;					
					precisaoNoAcerto = percent;
					pontosGanhosNoAcerto = (int)(percent * 100 * duplicator);
					Points.Instance().points = pontosGanhosNoAcerto;
					Points.Instance().ItweenUpdatePoints();
					numColisoes++;
					HeightManager.SetLastAdded(this.firstFloor[numberOfTower-1]);									

					// towerOneOk goes to whichever tower starts first and towerTwoOk to the next;
					// in LINE_DUAL, alturaMaxima waits for both.
					if (LevelManager.Instance().constructionType != CONSTRUCTION_TYPE.TOWER) {
						if (!ObjectsCreator.Instance().towerOneOk) {
							ObjectsCreator.Instance().towerOneOk = true;
						} else {
							ObjectsCreator.Instance().towerTwoOk = true;
						}
					}
					if (leftOk2){
						accumulatedPrecision += percentL;	
					}
					
					if (rightOk2){
						accumulatedPrecision -= percentR;
					}
					
					hitFirstFloor.accumulatedPrecision = accumulatedPrecision;
					if (percent< 0.85f){
						ObjectPool.CreateDust(transform, starDustPosition.transform.position);
					}
				}
				// Unlike a piece landing, this raises the multiplier with no cap at 4 and no
				// chance bonus.
				if (percent >=0.85f)			
				{
					SoundManager.PlaySFX("EncaixePerfeito01");
					duplicator ++;
					Points.Instance().duplicator = duplicator;
					ItweenDuplicator.Instance().PulseDuplicator();
					ObjectPool.CreatePerfectStars(transform, starDustPosition.transform.position);
				}	
				
				if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.TOWER){
					alturaMaxima+= height + 27;
				}else if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL){
					if (ObjectsCreator.Instance().towerOneOk && ObjectsCreator.Instance().towerTwoOk){
						alturaMaxima+= height + 27;
					}
				}
			}
			
			// A PolygonObject contact ends physics: rotation is zeroed and the centre is set half
			// the piece's height above poly.localTopY so its bottom rests on that top. Overlap is
			// then remeasured for ReajustaPeca.
			if (poly!=null){				
				Destroy(this.rigidbody);
				transform.localEulerAngles=Vector3.zero;
				transform.localPosition = new Vector3(transform.localPosition.x, poly.localTopY+(localTopY-localBottonY)/2, transform.localPosition.z);

				if (hitPiece!=null){	
					VerificaPrecisao(hitPiece);
					comAjuste = dentro;
					ReajustaPeca(hitPiece);
				}

			}
		}
	}

	
}

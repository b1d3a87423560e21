/*
 * Runs a falling bomb piece. It starts as a kinematic rigidbody with a clock sound playing, and it
 * keeps counter-rotating so that it stays level while parented. Its first collision with a floor
 * or a block decides its fate: it either drops away through DestroyMeAfterAttach or explodes,
 * knocking top parts off both towers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bomb : BasePiece {
	
	private List<FirstFloor> firstFloor = new List<FirstFloor>();

	// Use this for initialization
	void Start () {
		SoundManager.PlayBGM("RelogioBomba01", false, true);
		
		if (gameObject.GetComponent<Rigidbody>() == null)
		{
		   gameObject.AddComponent<Rigidbody>();	
		}
		
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
		rigidbody.isKinematic = true;
		
		
		Object[] firtFloorObjArray = FindObjectsOfType(typeof(FirstFloor));
		for (int i = 0; i < firtFloorObjArray.Length; i++)
		{
			firstFloor.Add((FirstFloor) firtFloorObjArray[i]);	
		}
	}
	
	// Update is called once per frame
	public override void Update () 
	{
		#region Parent
		base.Update();
		#endregion
		if (lostPiece)
		{
			elapcedLostPieceTime += Time.deltaTime;
			
			if (elapcedLostPieceTime > 0.8f)
			{
				lostPiece = false;	
			}
			else
			{
				transform.Translate(0, 120f * Time.deltaTime, 0, Space.World);
			}
		}
		
		float roll = 0;
		
		Transform t = transform;
		
		// The bomb sums the z angles of all its ancestors and cancels them. With a parent at 30°
		// and a grandparent at 10°, roll is 40 and local z becomes 320. This only keeps the bomb
		// level when the ancestors rotate about z alone.
		while (t.parent != null)
		{ 
			t = t.parent;
			roll += t.localEulerAngles.z;
		}
		
		transform.localEulerAngles = new Vector3(0, 0, 360 - roll);
	}

	private void PerdePeca()
	{
		// Tower 0 with no explosion means no effect is shown, only the standard removal.
		DestroyMeAfterAttach(0, false);
	}
	private void Explosion()
	{
		// Each tower that exists loses its top NUM_PARTES_SOBE parts, and the bomb is destroyed at
		// once without the rise and fall.
		if (FirstFloor.Instance(0) != null)
		{	
			FirstFloor.Instance(0).DetachTop(0, Colisao.NUM_PARTES_SOBE, 0.4f, true);
		}
		
		if (FirstFloor.Instance(1) != null)
		{
			FirstFloor.Instance(1).DetachTop(1, Colisao.NUM_PARTES_SOBE, 0.4f, true);
		}
		
		Points.Instance().duplicator = 1;
		Destroy(gameObject);

	}
	private float VerificaPrecisao (Colisao other)
	{
		// These flags tell whether each bottom edge lies within the block's top span; they also
		// drive the accumulatedPrecision step in DestroyMeAfterAttach.
		leftOk = botton.left >= other.top.left && botton.left <= other.top.right;
		rightOk = botton.right >= other.top.left && botton.right <= other.top.right;
		
		if (leftOk || rightOk)
		{
			float pieceSize = botton.right - botton.left;
			// With a bottom of 2..6 and a top of 0..5, only leftOk holds, so the result is (5-2)/4
			// = 0.75. When both edges are inside, the left formula is used and the result can
			// exceed 1.
			float pieceRange = leftOk ? (other.top.right - botton.left) : (botton.right - other.top.left);
			
			return (pieceRange / pieceSize);
		}
		
		return (0);
	}
	
	void OnCollisionEnter (Collision other)
	{
		Floor floor = other.gameObject.GetComponent<Floor> ();
		Colisao colisao = other.gameObject.GetComponent<Colisao> ();
		
		// Only the first floor or Colisao contact counts, while other collisions leave colidiu
		// unset.
		if (colidiu)
			return;
		
		if (floor != null)
		{
			// Clearing floor stops DestroyMeAfterAttach from copying tempduplicator.
			this.floor = false;
			colidiu = true;
			SoundManager.StopBGM("RelogioBomba01");
			PerdePeca ();
		}
		else if (colisao != null)
		{
			float percentual = VerificaPrecisao (colisao);	
			colidiu = true;
			
			// Enough overlap on a block not yet hit explodes; on a block already hit the bomb drops
			// away like any other landing, and colidiu stops it from trying again.
			if (percentual >= 0.45f && !colisao.colidido) 
			{
				colisao.tempduplicator = 1;
				Points.Instance().chances--;
				Points.Instance().duplicator = 1;
				SoundManager.StopBGM("RelogioBomba01");
				Explosion ();
			}
			else
			{
				this.floor = false;
				colidiu = true;
				SoundManager.StopBGM("RelogioBomba01");
				PerdePeca();
			} 
		}	
	}
}

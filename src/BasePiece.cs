/*
 * Handles the pieces of a stacking game once they leave play, and holds the horizontal spans used
 * to test overlap. When a piece is removed, its collider and rigidbody are stripped, it is shifted
 * 3 units lower on z and unparented, and it rises with a decaying speed each Update. After 0.5
 * seconds a gravity rigidbody is added so it falls, and it is destroyed 5 seconds after removal.
 * DestroyMeAfterAttach also keeps static scoring state that all BasePiece instances share.
 */
using UnityEngine;

public class AxisPoint
{
	public float left;
	public float right;
	
	public static AxisPoint GetFromVector2(Vector2 v2)
	{
		return new AxisPoint() {left = v2.x, right = v2.y};
	}
}

public class BasePiece : PolygonObject 
{
	protected static float accumulatedPrecision;
	protected static int duplicator = 1;
	
	public int indexOnTower;
	public int numberOfTower;
	
	public Transform starDustPosition;
	
	public static float alturaMaxima;
	public static float porcentagem;
	public int tempduplicator = 1;
	public bool floor = true;
	
	private bool subindo = false;
	private float forcaSubida = 1.5f;
	
	protected bool lostPiece = false;
	protected bool colidiu = false;
	protected bool rightOk;
	protected bool leftOk;
	 
	protected float percentL;
	protected float percentR;
	protected float elapcedLostPieceTime;
	
	public float initialOffSet = 7f;
	
	/// <summary>
	/// True when other is a different piece whose topY is below this one's and whose top span
	/// overlaps this bottom span, edges included; for example, a top of 0..2 and a bottom of 1..3
	/// overlap.
	/// </summary>
	public bool CheckVerticalCollision(PolygonObject other)
	{
		if (other != this && other.topY < topY && other.top.left <= botton.right && other.top.right >= botton.left)
		{
			return true;	
		}
		
		return false;
	}
	
	/// <summary>
	/// Only the height and percentage statics are cleared here; accumulatedPrecision and duplicator
	/// keep their values.
	/// </summary>
	public static void ResetStaticValue()
	{
		alturaMaxima = 0;
		porcentagem = 0;
	}
	
	public virtual void Update()
	{
		if (subindo)
		{
			Vector3 pos = transform.position;
			pos.y += forcaSubida;
			// From 1.5 the step shrinks by 0.05 per frame, so the rise stops after about 30 frames
			// and roughly 23 units, and forcaSubida is never restored.
			forcaSubida -= 0.05f;
			if (forcaSubida < 0)
			{
				forcaSubida = 0;	
			}
			transform.position = pos;
		}
	}
	
	public void DestroyMeAfterError()
	{
		if (collider != null)
		{
			collider.enabled = false;
			Destroy (collider);
		}
		
		if (rigidbody != null)
		{
			Destroy (rigidbody);	
		}
		
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 3);
		transform.parent = null;
		subindo = true;
		
		Invoke("_FallAfterDeAttach", 0.5f);
		Destroy(gameObject, 5);
	}
	
	public void DestroyMeAfterAttach(int numberOfT, bool explosion)
	{
		iTween.Stop(gameObject);
		
		if (explosion)
		{
			// Tower 0 gets CreateExplosion2 and tower 1 gets CreateExplosion; any other number
			// plays no explosion.
			if (numberOfT == 0)
			{
				SoundManager.PlaySFX("ExplosaoBomba01");
				Vector3 pos2 = new Vector3(transform.position.x, transform.position.y, transform.position.z - 30);
				ObjectPool.CreateExplosion2(transform, pos2);
			}
			
			if (numberOfT == 1)
			{
				SoundManager.PlaySFX("ExplosaoBomba01");
				Vector3 pos2 = new Vector3(transform.position.x, transform.position.y, transform.position.z - 30);
				ObjectPool.CreateExplosion(transform, pos2);
			}
		}
		
		// Both flags can hold at once, and then both adjustments apply.
		if (leftOk)
		{
			accumulatedPrecision -= percentL;
		}
		
		if (rightOk)
		{
			accumulatedPrecision += percentR;
		}
		
		if (collider != null)
		{
			collider.enabled = false;
			Destroy (collider);
		}
			 
		if (rigidbody != null)
		{
			Destroy (rigidbody);	
		}
		   
		// Pieces that landed on the floor clear floor before calling in, so they skip the
		// duplicator update, and floor is set back to true.
		if (floor)
		{
			duplicator = tempduplicator;
			Points.Instance().duplicator = duplicator;
		}
		else
		{
			floor = true;
		}
		
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 3);
		transform.parent = null; 
		subindo = true;
		
		Invoke("_FallAfterDeAttach", 0.5f);
		Destroy(gameObject, 5);
		
		// This is an exact type test, so subclasses of Colisao skip the score and tower rollback.
		if (GetType() == typeof(Colisao)) 
		{
			Colisao colisao = (Colisao) this;
			HeightManager.SetLastAdded(colisao.numberOfTower-1);
			BaseRopeCreator.Instance<RopeCreator>().SetNewPosition();
			Points.Instance().points = -1 * colisao.pontosGanhosNoAcerto;
			Points.Instance().ItweenUpdatePoints();
		}
	}
	
	/// <summary>
	/// This is called by name through Invoke, so renaming it breaks the fall; the freezes keep the
	/// falling piece unrotated and in its z plane.
	/// </summary>
	protected void _FallAfterDeAttach()
	{
		subindo = false;
		if (gameObject.rigidbody == null)
		{
			gameObject.AddComponent<Rigidbody>();
		}
		
		gameObject.rigidbody.useGravity = true;
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
	}
}

/*
 * Gives trigger-based pieces the same removal sequence as BasePiece: they lose their collider and
 * rigidbody, shift and unparent, rise while subindo is set, and then fall under gravity and are
 * destroyed. Its statics are separate from BasePiece's statics.
 */
using UnityEngine;

public class BasePiece2 : PolygonObjectTrigger
{
	protected static bool canUpChance = true;
	protected static int duplicator = 1;
	protected static int successes = 0;
	
	public static float alturaMaxima = 110;
	
	protected float elapcedLostPieceTime;
	protected bool lostPiece = false;
	protected bool colidiu = false;
	protected bool colidiuTrigger = true;
	public Transform dustPosition;
	
	private bool subindo = false;
	private float forcaSubida = 1.5f;
	
	/// <summary>
	/// alturaMaxima is reset to 0 here, not to its initial value of 110.
	/// </summary>
	public static void ResetStaticValues()
	{
		canUpChance = true;
		
		alturaMaxima = 0;
		duplicator = 1;
		
		successes = 0;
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
	
	protected virtual void Update()
	{
		if (subindo)
		{
			Vector3 pos = transform.position;
			pos.y += forcaSubida;
			forcaSubida -= 0.05f;
			if (forcaSubida < 0)
			{
				forcaSubida = 0;	
			}
			transform.position = pos;
		}
	}
	
	/// <summary>
	/// Unlike BasePiece, any requested explosion always uses CreateExplosion. linhas is only passed
	/// on to ConstructionManager.
	/// </summary>
	public void DestroyMeAfterAttach(bool explosion, int linhas)
	{
		iTween.Stop(gameObject);
		
		if (explosion)
		{
			SoundManager.PlaySFX("ExplosaoBomba01");
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 30);
			ObjectPool.CreateExplosion(transform, pos);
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
		
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 3);
		transform.parent = null;
		subindo = true;
		
		Invoke("_FallAfterDeAttach", 0.5f);
		Destroy(gameObject, 5);
		
		// An exact type match is needed, so only ColisaoTrigger instances are removed from the
		// construction list and have their points negated.
		if (GetType() == typeof(ColisaoTrigger)) 
		{
			ColisaoTrigger colisaoTrigger = (ColisaoTrigger) this;
			ConstructionManager.RemoveFromList(colisaoTrigger, linhas);
			
			Points.Instance().points = -1 * colisaoTrigger.pontosGanhosNoAcerto;
			Points.Instance().ItweenUpdatePoints();
		}
	}
	
	/// <summary>
	/// This runs 0.5 s after removal by a named Invoke and ends the rise before gravity takes over.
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

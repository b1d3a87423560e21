using UnityEngine;

/// <summary>
/// The rope that brings a piece in play: the piece hangs under the bottom clasp until a segment
/// (tagged corda) is cut.
/// </summary>
public class CordaInGame : CordaJoint
{
	public bool cortou;
	private GameObject piece;

	/// <summary>
	/// Hangs the object under the bottom clasp, its collider's top touching the clasp's bottom.
	/// </summary>
	public void AttachObject(GameObject obj)
	{
		piece = obj;
		Transform clasp = prendedorBaixo;
		obj.transform.parent = clasp;
		obj.transform.localPosition = Vector3.zero;
		float offset = clasp.collider.bounds.extents.y + obj.collider.bounds.extents.y;
		obj.transform.position = new Vector3(clasp.position.x, clasp.position.y - offset, clasp.position.z);
	}

	/// <summary>
	/// The cut: the piece drops under gravity and the rope goes. RopeCreator brings a rope with no
	/// piece once the tower is past its height.
	/// </summary>
	public void DeattachFromParent(GameObject segment)
	{
		cortou = true;

		if (piece != null)
		{
			piece.transform.parent = null;
			piece.rigidbody.isKinematic = false;
			piece.rigidbody.useGravity = true;
			piece = null;
		}

		Destroy(gameObject);
	}
}

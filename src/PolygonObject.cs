using UnityEngine;

/// <summary>
/// An object whose edges come from its collider's world bounds: the heights of its top and bottom
/// edges and the left and right x of each.
/// </summary>
public class PolygonObject : MonoBehaviour
{
	public float topY
	{
		get { return collider.bounds.max.y; }
	}

	public float bottonY
	{
		get { return collider.bounds.min.y; }
	}

	public float height
	{
		get { return topY - bottonY; }
	}

	public AxisPoint top
	{
		get { return AxisPoint.GetFromVector2(new Vector2(collider.bounds.min.x, collider.bounds.max.x)); }
	}

	public AxisPoint botton
	{
		get { return AxisPoint.GetFromVector2(new Vector2(collider.bounds.min.x, collider.bounds.max.x)); }
	}

	/// <summary>
	/// The top edge's height in the object's own space (scale included).
	/// </summary>
	public float localTopY
	{
		get { return transform.InverseTransformPoint(new Vector3(transform.position.x, topY, transform.position.z)).y; }
	}

	public float localBottonY
	{
		get { return transform.InverseTransformPoint(new Vector3(transform.position.x, bottonY, transform.position.z)).y; }
	}
}

using UnityEngine;

/// <summary>
/// Edges of a slot-grid object from its collider's world bounds, as PolygonObject finds them.
/// </summary>
public class PolygonObjectTrigger : MonoBehaviour
{
	public float topY
	{
		get { return collider.bounds.max.y; }
	}

	public float leftX
	{
		get { return collider.bounds.min.x; }
	}

	public float rightX
	{
		get { return collider.bounds.max.x; }
	}

	/// <summary>
	/// Left and right x of the top edge.
	/// </summary>
	public AxisPoint top2
	{
		get { return AxisPoint.GetFromVector2(new Vector2(leftX, rightX)); }
	}

	/// <summary>
	/// Left and right x of the bottom edge.
	/// </summary>
	public AxisPoint botton2
	{
		get { return AxisPoint.GetFromVector2(new Vector2(leftX, rightX)); }
	}
}

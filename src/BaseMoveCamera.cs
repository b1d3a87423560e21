using UnityEngine;

/// <summary>
/// Moves the camera up with the rope, keeping the distance it had to the rope's starting height, so
/// the rope and the top of the tower stay on screen; it never goes below where it started.
/// </summary>
public abstract class BaseMoveCamera : MonoBehaviour
{
	private static BaseMoveCamera instance = null;
	private float startY;

	public static void SetSingleton(BaseMoveCamera mover)
	{
		instance = mover;
	}

	/// <summary>
	/// The resting height of the rope this camera follows.
	/// </summary>
	protected abstract float RopeHeight();

	protected void Start()
	{
		startY = transform.position.y;
	}

	protected void Update()
	{
		// Only the mover ObjectsCreator chose moves the camera.
		if (instance != this)
			return;

		float y = Mathf.Max(startY, startY + RopeHeight() - RopeCreator.lastDistance);
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}
}

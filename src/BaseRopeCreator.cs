using UnityEngine;

/// <summary>
/// The rope creator of the level: ObjectsCreator picks RopeCreator (towers) or RopeCreator2
/// (constructions) and registers it here.
/// </summary>
public abstract class BaseRopeCreator : MonoBehaviour
{
	private static BaseRopeCreator instance = null;

	public static void SetSingleton(BaseRopeCreator creator)
	{
		instance = creator;
	}

	public static BaseRopeCreator Instance()
	{
		return instance;
	}

	/// <summary>
	/// The registered creator as the given kind; null when it is of another kind.
	/// </summary>
	public static T Instance<T>() where T : BaseRopeCreator
	{
		return instance as T;
	}

	public abstract void CreateNewRope();

	public abstract void CutTheRope(GameObject ropeCollision);
}

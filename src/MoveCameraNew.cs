using UnityEngine;

/// <summary>
/// Camera mover of the construction levels: follows RopeCreator2.realPos.
/// </summary>
public class MoveCameraNew : BaseMoveCamera
{
	protected override float RopeHeight()
	{
		return BaseRopeCreator.Instance<RopeCreator2>().realPos.y;
	}
}

using UnityEngine;

/// <summary>
/// Camera mover of the tower levels: follows RopeCreator.realPos.
/// </summary>
public class MoveCamera : BaseMoveCamera
{
	protected override float RopeHeight()
	{
		return BaseRopeCreator.Instance<RopeCreator>().realPos.y;
	}
}

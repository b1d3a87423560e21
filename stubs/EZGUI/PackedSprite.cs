// Stand-in for EZGUI's PackedSprite (an animated sprite): keeps the animation it was told to play
// and its height; the host's `show` reads CurAnimIndex / CurAnimName.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	/// <summary>Index of the animation that plays on start and that BlinkPoints steps through.</summary>
	public int defaultAnim;
	/// <summary>Height of the sprite in world units (set by the scene).</summary>
	public float height;

	/// <summary>Index of the animation playing; -1 when it was played by name.</summary>
	public int CurAnimIndex { get; private set; }
	/// <summary>Name of the animation playing; null when it was played by index.</summary>
	public string CurAnimName { get; private set; }

	public void PlayAnim(int index)
	{
		CurAnimIndex = index;
		CurAnimName = null;
	}

	public void PlayAnim(string name)
	{
		CurAnimIndex = -1;
		CurAnimName = name;
	}
}

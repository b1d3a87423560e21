// Stand-in for EZGUI's SpriteText (a bitmap-font label): keeps its text, alignment and anchor;
// the host's `show` reads Text.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public enum Alignment_Type { Left }
	public enum Anchor_Pos { Middle_Left }

	public Alignment_Type alignment = Alignment_Type.Left;
	internal Anchor_Pos anchor = Anchor_Pos.Middle_Left;
	string text = "";

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetAnchor(Anchor_Pos anchor)
	{
		this.anchor = anchor;
	}
}

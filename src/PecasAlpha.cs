using UnityEngine;

/// <summary>
/// See-through picture under a construction slot: shown while the slot is empty, blinking while
/// the piece on the rope goes there (its line is visible, its type is the piece's, it is empty).
/// </summary>
public class PecasAlpha : MonoBehaviour
{
	public ColliderTrigger ct;
	private bool blinking;

	/// <summary>
	/// The blinking keeps no static state (its phase comes from Time.time); nothing to clear.
	/// </summary>
	public static void ResetStaticValues()
	{
	}

	public void CorrectBlinks()
	{
		blinking = ct.line == ConstructionManager.visibleLine && ct.typeOfCollider == ConstructionManager.typeOfPeca && !ct.colidiu;
	}

	void Update()
	{
		// ct is handed over in ColliderTrigger.Start.
		if (ct == null)
			return;

		// Checked every frame too: the piece's type reaches ConstructionManager in its Start, after
		// RopeCreator2 has asked for the blink.
		CorrectBlinks();
		renderer.enabled = !ct.colidiu && (!blinking || Mathf.Repeat(Time.time, 0.5f) < 0.25f);
	}
}

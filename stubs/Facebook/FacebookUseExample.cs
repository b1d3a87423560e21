// Stand-in for the Facebook sign-in and sharing service (the plug-in's FacebookUseExample), not
// rebuilt: there is no real sign-in; a post is built from its arguments and handed to the host,
// which prints it as "post TEXT".
using UnityEngine;

public class FacebookUseExample
{
	private static FacebookUseExample instance;

	public static FacebookUseExample Instance()
	{
		if (instance == null)
			instance = new FacebookUseExample();
		return instance;
	}

	/// <summary>Would sign the player in; the stand-in has no sign-in to do.</summary>
	public void CheckAtualLogin() { }

	/// <summary>
	/// Posts the result: blocks stacked and points of a survival run, or the stars and points of a
	/// campaign level.
	/// </summary>
	public void PostInFace(int count, int points, int level, bool survival)
	{
		string text = survival
			? "I stacked " + count + " blocks and scored " + points + " points in survival mode!"
			: "I got " + count + " stars and " + points + " points on level " + level + "!";
		if (Engine.Print != null)
			Engine.Print("post " + text);
	}
}

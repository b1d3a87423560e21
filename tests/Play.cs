using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: a fresh engine with the example's scenes, typed commands,
/// and what the example prints gathered for the test to read.
/// </summary>
public static class Play
{
	public static readonly List<string> Printed = new List<string>();
	public static readonly List<Exception> Errors = new List<Exception>();

	/// <summary>A fresh engine in the first menu (or the named scene), in the given language, with empty progress.</summary>
	public static void Start(string scene = null, SystemLanguage language = SystemLanguage.English)
	{
		Engine.Reset();
		Engine.PrefsPath = null;
		Printed.Clear();
		Errors.Clear();
		Engine.Print = Printed.Add;
		Engine.Error = Errors.Add;
		Application.systemLanguage = language;
		ResetStaticsValues.Resets();
		Scenes.Register();
		Engine.LoadScene(scene ?? Scenes.First);
	}

	/// <summary>Runs typed commands, one a line; returns what the example printed for them (show included).</summary>
	public static string Do(params string[] commands)
	{
		int from = Printed.Count;
		TextWriter console = Console.Out;
		StringWriter shown = new StringWriter();
		Console.SetOut(shown);
		try
		{
			foreach (string command in commands)
				Assert.True(Program.Command(command), command);
		}
		finally { Console.SetOut(console); }
		return string.Join("\n", Printed.GetRange(from, Printed.Count - from)) + "\n" + shown;
	}

	/// <summary>The intro cut: the logo falls and the menu comes in.</summary>
	public static void SkipIntro()
	{
		Do("wait 1", "swipe Corda5", "wait 4");
	}

	public static GameObject Find(string name, int n = 0)
	{
		return Program.Find(name, n);
	}
}

// The host's part: builds the scenes and prefabs (Scenes.cs, Prefabs.cs), runs the engine loop and
// turns typed commands into touch, accelerometer and time; prints what a player sees and hears.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
		{
			SystemLanguage language;
			if (args[i] == "--prefs") Engine.PrefsPath = args[++i];
			else if (args[i] != "--language") continue;
			else if (Enum.TryParse(args[++i], true, out language)) Application.systemLanguage = language;
			else Console.Error.WriteLine("unknown language " + args[i]);
		}
		Engine.Print = Console.WriteLine;
		// Like Unity's console, an exception thrown by a game script is logged (each distinct one once) and play goes on.
		HashSet<string> logged = new HashSet<string>();
		Engine.Error = e => { if (logged.Add(e.GetType().Name + e.TargetSite)) Console.Error.WriteLine("exception: " + e); };
		Scenes.Register();
		Engine.LoadScene(Scenes.First);
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>Runs one typed command; returns false if it was not understood.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "tap": return Touch(w, false);
			case "swipe": return Touch(w, true);
			case "drag":
				if (w.Length < 5) break;
				Vector3 from = new Vector3(F(w[1]), F(w[2]), 0), to = new Vector3(F(w[3]), F(w[4]), 0);
				for (int i = 0; i <= 10; i++) Press(Vector3.Lerp(from, to, i / 10f));
				Release();
				return true;
			case "wait": if (w.Length < 2) break; Engine.Run(F(w[1])); return true;
			case "tilt": if (w.Length < 2) break; Input.SetAcceleration(new Vector3(F(w[1]), -1, 0)); return true;
			case "show": Show(); return true;
		}
		Console.WriteLine("? " + line.Trim());
		return false;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The Nth (from 0, oldest first) active object named name, or null.</summary>
	public static GameObject Find(string name, int n)
	{
		foreach (GameObject g in Engine.SceneObjects())
			if (g.name == name && g.activeInHierarchy && n-- == 0) return g;
		return null;
	}

	/// <summary>tap: touch down, hold one frame, lift. swipe: across the object from its left to its right,
	/// following it if it moves.</summary>
	static bool Touch(string[] w, bool swipe)
	{
		if (w.Length < 2) return false;
		int n = w.Length > 2 ? int.Parse(w[2]) : 0;
		GameObject g = Find(w[1], n);
		if (g == null) { Console.WriteLine("no " + w[1] + (n > 0 ? " " + n : "")); return false; }
		int steps = swipe ? 8 : 1;
		Bounds b = Extent(g);
		for (int i = 0; i <= steps && g != null; i++)
		{
			b = Extent(g);
			float width = Mathf.Max(b.size.x, 1e-3f);
			Press(swipe ? b.center + new Vector3(width * (3f * i / steps - 1.5f), 0, 0) : b.center);
		}
		// A swipe ends at the screen's right edge, so the blade rests where no rope swings.
		if (swipe) Press(Camera.main.ViewportToWorldPoint(new Vector3(0.98f, Camera.main.WorldToViewportPoint(b.center).y, 0)));
		Release();
		return true;
	}

	/// <summary>World bounds of an object: its collider, else its renderer, else its position.</summary>
	static Bounds Extent(GameObject g)
	{
		if (g.collider != null) return g.collider.bounds;
		if (g.renderer != null) return g.renderer.bounds;
		return new Bounds(g.transform.position, Vector3.zero);
	}

	static Vector3 last;

	/// <summary>Finger (mouse button 0 and touch 0) down at a world point for one frame.</summary>
	static void Press(Vector3 world)
	{
		last = Camera.main.WorldToScreenPoint(world);
		Input.SetMouse(true, last);
		Input.SetTouches(new Touch(0, last));
		Engine.Frame();
	}

	static void Release()
	{
		Input.SetMouse(false, last);
		Input.SetTouches();
		Engine.Frame();
	}

	/// <summary>The scene's name, then each visible object that shows a text or a sprite animation.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		List<Camera> cams = new List<Camera>();
		foreach (GameObject g in Engine.SceneObjects())
			if (g.activeInHierarchy && g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled) cams.Add(g.GetComponent<Camera>());
		foreach (GameObject g in Engine.SceneObjects())
		{
			if (!g.activeInHierarchy || g.renderer == null || !g.renderer.enabled || !OnScreen(g, cams)) continue;
			SpriteText st = g.GetComponent<SpriteText>();
			TextMesh tm = g.GetComponent<TextMesh>();
			PackedSprite ps = g.GetComponent<PackedSprite>();
			string text = st != null ? st.Text : tm != null ? tm.text : null;
			// Bodies and tower pieces also tell where they are.
			string at = g.GetComponent<Rigidbody>() != null || g.GetComponent<PolygonObject>() != null || g.GetComponent<PolygonObjectTrigger>() != null
				? string.Format(CultureInfo.InvariantCulture, " at ({0:F0}, {1:F0})", g.transform.position.x, g.transform.position.y) : "";
			if (!string.IsNullOrEmpty(text)) Console.WriteLine("  " + g.name + ": \"" + text.Replace("\n", "\\n") + "\"" + at);
			else if (ps != null) Console.WriteLine("  " + g.name + ": anim " + (ps.CurAnimName ?? ps.CurAnimIndex.ToString()) + at);
		}
	}

	static bool OnScreen(GameObject g, List<Camera> cams)
	{
		foreach (Camera c in cams)
		{
			Vector3 v = c.WorldToViewportPoint(g.transform.position);
			if (v.x >= -0.02f && v.x <= 1.02f && v.y >= -0.02f && v.y <= 1.02f) return true;
		}
		return false;
	}
}

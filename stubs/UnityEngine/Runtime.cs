// Stand-in for the Unity engine (UnityEngine 4.x): Time, Input and Touch (set by the host), Application, PlayerPrefs, TextAsset, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameDelta = 1f / 30f;
		/// <summary>One frame; inside FixedUpdate and physics, the fixed step like Unity.</summary>
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float time { get; internal set; }
		internal static float fixedTime;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position) : this() { this.fingerId = fingerId; this.position = position; }
		public int fingerId { get; private set; }
		public Vector2 position { get; private set; }
	}

	/// <summary>Input state the host sets: mouse, touches and tilt; no key is ever pressed, so GetKeyUp is always false.</summary>
	public static class Input
	{
		static bool mouseDown;
		static Vector3 mouse;
		static Touch[] touchList = new Touch[0];
		static Vector3 tilt;

		public static void SetMouse(bool down, Vector3 screenPosition) { mouseDown = down; mouse = screenPosition; }
		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }
		public static void SetAcceleration(Vector3 acceleration) { tilt = acceleration; }

		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Vector3 acceleration { get { return tilt; } }
		public static bool GetKeyUp(KeyCode key) { return false; }

		internal static void Reset()
		{
			mouseDown = false; mouse = tilt = Vector3.zero; touchList = new Touch[0];
		}
	}

	public enum RuntimePlatform { Android }
	public enum SystemLanguage { Arabic, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Thai }

	public class AsyncOperation { }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isPlaying { get { return true; } }
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLevel(name, false); return new AsyncOperation(); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLevel(name, true); }
		public static void OpenURL(string url) { Engine.Print("url " + url); }
	}

	/// <summary>Kept in memory and written through to Engine.PrefsPath (one "key\ttype\tvalue" a line).</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string path;

		internal static void Load()
		{
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				if (parts.Length < 3) continue;
				values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
					: parts[1] == "float" ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2].Replace("\\n", "\n");
			}
		}
		public static void Save()
		{
			if (path == null) return;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t"
				+ (pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : pair.Value.ToString().Replace("\n", "\\n"))));
		}
		static void Set(string key, object value) { values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object value; return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Text files under Engine.ResourcesPath, then host-registered prefabs, then a blank sound for a path under
	/// Sounds/ (SoundManager's clips), named after the path's last part; else null, as Unity gives for a missing asset.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { "", ".txt", ".tsv", ".csv", ".bytes" };

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			foreach (string extension in textExtensions)
			{
				string file = Path.Combine(Engine.ResourcesPath ?? "", path + extension);
				if (File.Exists(file))
					return loaded[path] = new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
			}
			if (Engine.prefabs.ContainsKey(path)) return loaded[path] = Engine.BuildPrefab(path);
			return loaded[path] = path.StartsWith("Sounds/") ? new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) } : null;
		}
		/// <summary>Every registered prefab under the folder, by path.</summary>
		public static Object[] LoadAll(string path)
		{
			string prefix = path.TrimEnd('/') + "/";
			return Engine.prefabs.Keys.Where(p => p.StartsWith(prefix)).OrderBy(p => p, StringComparer.Ordinal).Select(p => Load(p)).ToArray();
		}
	}
}

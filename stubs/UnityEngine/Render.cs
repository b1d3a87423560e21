// Stand-in for the Unity engine (UnityEngine 4.x): Renderer, Material, TextMesh, Font, Texture, Camera, Screen, audio.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		internal Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		[NonSerialized] bool ownMaterial;
		/// <summary>Like Unity: the first read makes a copy of the shared material for this renderer.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					shared = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" };
					ownMaterial = true;
				}
				return shared;
			}
			set { shared = value; ownMaterial = true; }
		}
		/// <summary>World box of the object's text, or of a unit mesh scaled by the transform.</summary>
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				Bounds local = text != null ? text.LocalBounds() : new Bounds(Vector3.zero, Vector3.one);
				Vector3 scale = transform.lossyScale;
				Vector3 size = Vector3.Scale(local.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)));
				return new Bounds(transform.TransformPoint(local.center), size);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Font : Object
	{
		public Material material;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left }
	public enum FontStyle { Normal }

	public class TextMesh : Component
	{
		/// <summary>Width of one character for font size 10 and character size 1 (a fixed-width stand-in font).</summary>
		public const float CharacterWidth = 0.5f;
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;

		/// <summary>Local box of the text: width of the longest line, one unit of height a line, placed by the anchor.</summary>
		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			float unit = characterSize * (fontSize > 0 ? fontSize : 10) / 10f;
			Vector3 size = new Vector3(lines.Max(l => l.Length) * CharacterWidth * unit, lines.Length * unit, 0);
			int column = (int)anchor % 3, row = (int)anchor / 3;
			Vector3 center = new Vector3((1 - column) * size.x / 2, (row - 1) * size.y / 2, 0);
			return new Bounds(center, size);
		}
	}

	public enum CameraClearFlags { Skybox = 1, Depth = 3 }
	public enum ScreenOrientation { Portrait = 1 }

	/// <summary>Fixed portrait screen.</summary>
	internal static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	/// <summary>Orthographic camera looking along +z without rotation.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>The first enabled camera tagged "MainCamera" (else any enabled camera).</summary>
		public static Camera main
		{
			get
			{
				Camera[] cameras = Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).Reverse().ToArray();
				return cameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cameras.FirstOrDefault();
			}
		}
		public static Camera mainCamera { get { return main; } }

		float halfHeight { get { return orthographicSize; } }
		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x * 2 - 1) * halfWidth, p.y + (v.y * 2 - 1) * halfHeight, p.z + v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / halfWidth / 2 + 0.5f, (w.y - p.y) / halfHeight / 2 + 0.5f, w.z - p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
	}

	public class AudioClip : Object { }

	/// <summary>The host hears "bgm NAME" for a looping clip, "sfx NAME" for others, "stop NAME".</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[NonSerialized] bool playing;

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			Engine.Print((loop ? "bgm " : "sfx ") + clip.name);
		}
		public void Stop()
		{
			if (playing && clip != null) Engine.Print("stop " + clip.name);
			playing = false;
		}
	}
}

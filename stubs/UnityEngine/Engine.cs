// Stand-in for the Unity engine (UnityEngine 4.x): the host-driven frame loop (Engine), lifecycle dispatch, scenes and prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Host API: scenes, prefabs, frames. Not part of Unity.</summary>
	public static class Engine
	{
		/// <summary>Host output: "sfx NAME", "bgm NAME", "stop NAME", "scene NAME", "url URL".</summary>
		public static Action<string> Print = text => Console.WriteLine(text);
		/// <summary>An exception thrown by a game message (Unity logs it and goes on); default writes it to stderr.</summary>
		public static Action<Exception> Error = e => Console.Error.WriteLine("exception: " + e);
		public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PrefsPath { get { return PlayerPrefs.path; } set { PlayerPrefs.path = value; PlayerPrefs.Load(); } }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static bool assetMode, inFixedStep;
		internal static int deferDepth;
		static List<Component> awakeQueue = new List<Component>();
		static string pendingLevel;
		static bool pendingAdditive;
		internal static float fixedTimeLeft;

		internal class Invocation
		{
			public MonoBehaviour target; public string method; public float due;
			public Invocation(MonoBehaviour target, string method, float due) { this.target = target; this.method = method; this.due = due; }
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
		/// <summary>Live objects, oldest first.</summary>
		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(go => !go.destroyed).ToList(); }

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene and prints "scene NAME".</summary>
		public static void LoadScene(string name) { LoadScene(name, false); }
		internal static void LoadScene(string name, bool additive)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Error(new ArgumentException("scene not registered: " + name)); return; }
			if (!additive)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			Print("scene " + name);
			deferDepth++;
			try { build(); } finally { deferDepth--; }
			FlushAwake();
		}

		/// <summary>Builds a registered prefab once as an asset (no lifecycle, not in the scene).</summary>
		internal static GameObject BuildPrefab(string path)
		{
			bool wasAssetMode = assetMode;
			assetMode = true;
			try { return prefabs[path](); } finally { assetMode = wasAssetMode; }
		}

		public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += Time.frameDelta) Frame(); }

		/// <summary>One frame: Start, fixed steps with physics, Update, Invoke timers, LateUpdate, end-of-frame destroys and level loads.</summary>
		public static void Frame()
		{
			RunStarts();
			fixedTimeLeft += Time.frameDelta;
			inFixedStep = true;
			try
			{
				while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6f)
				{
					fixedTimeLeft -= Time.fixedDeltaTime;
					Time.fixedTime += Time.fixedDeltaTime;
					Broadcast("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
				}
			}
			finally { inFixedStep = false; }
			RunStarts();
			Time.time += Time.frameDelta;
			Broadcast("Update");
			foreach (Invocation call in invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(call)) continue;
				invokes.Remove(call);
				if (!call.target.destroyed) Send(call.target, call.method, null, false);
			}
			Broadcast("LateUpdate");
			foreach (KeyValuePair<Object, float> entry in pendingDestroys.ToList())
				if (entry.Value <= Time.time + 1e-5f)
				{
					pendingDestroys.Remove(entry);
					if (!entry.Key.destroyed) DestroyNow(entry.Key);
				}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level, pendingAdditive);
			}
		}

		internal static void RequestLevel(string name, bool additive) { pendingLevel = name; pendingAdditive = additive; }

		/// <summary>Tests: destroys every object the normal way (OnDestroy lets go of static listeners), then forgets every
		/// scene, prefab, asset, timer, input and in-memory preference.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); pendingDestroys.Clear(); invokes.Clear(); scenes.Clear(); prefabs.Clear(); awakeQueue.Clear();
			Resources.loaded.Clear();
			pendingLevel = null; deferDepth = 0; assetMode = false; fixedTimeLeft = 0;
			Time.time = Time.fixedTime = 0;
			Input.Reset(); Physics.Reset(); PlayerPrefs.values.Clear();
			Application.loadedLevelName = "";
		}

		#region lifecycle
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		/// <summary>The named method of any visibility, declared on the type or a base type.</summary>
		static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo method;
			if (methods.TryGetValue(key, out method)) return method;
			for (Type t = type; t != null && method == null && t != typeof(Component); t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[key] = method;
		}

		internal static bool Send(Component target, string name, object argument, bool hasArgument)
		{
			MethodInfo method = FindMethod(target.GetType(), name);
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			if (hasArgument && parameters.Length == 0)
			{
				MethodInfo withArgument = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1);
				if (withArgument != null) { method = withArgument; parameters = method.GetParameters(); }
			}
			try { method.Invoke(target, parameters.Length == 0 ? null : new object[] { argument }); }
			catch (TargetInvocationException e) { Error(e.InnerException); }
			return true;
		}

		internal static void SendToAll(GameObject go, string name, object argument, bool hasArgument)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && c is MonoBehaviour) Send(c, name, argument, hasArgument);
		}

		/// <summary>Sends a per-frame message to every started, enabled behaviour on active live objects.</summary>
		static void Broadcast(string name)
		{
			foreach (Component c in LiveComponents())
				if (c.started && !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy) Send(c, name, null, false);
		}
		static List<Component> LiveComponents()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed) all.AddRange(go.components.Where(c => c is MonoBehaviour));
			return all;
		}
		static void RunStarts()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (Component c in LiveComponents())
					if (!c.started && c.awoken && !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy)
					{
						c.started = again = true;
						Send(c, "Start", null, false);
					}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			awakeQueue.Add(c);
			if (deferDepth == 0) FlushAwake();
		}
		/// <summary>Awake then OnEnable for queued components whose objects are active; the others wait for activation.</summary>
		internal static void FlushAwake()
		{
			if (deferDepth > 0) return;
			while (awakeQueue.Count > 0)
			{
				Component c = awakeQueue[0];
				awakeQueue.RemoveAt(0);
				if (!c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy) Wake(c);
			}
		}
		static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Send(c, "Awake", null, false); }
			if (!c.destroyed && c.isEnabled && !c.enableCalled && c.gameObject.activeInHierarchy) SetEnabledState(c, true);
		}
		internal static void SetEnabledState(Component c, bool on)
		{
			if (c.enableCalled == on) return;
			c.enableCalled = on;
			Send(c, on ? "OnEnable" : "OnDisable", null, false);
		}
		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) { if (active) Wake(c); else SetEnabledState(c, false); }
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
		}

		/// <summary>OnDisable and OnDestroy, children first, then the object is gone (== null).</summary>
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) if (!child.destroyed) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				Transform parent = go.transform.parentTransform;
				if (parent != null) parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
				objects.RemoveAll(o => ReferenceEquals(o, go));
				return;
			}
			Component component = obj as Component;
			if (component == null) { obj.destroyed = true; return; }
			// Destroying a Transform does nothing here and reports nothing, unlike Unity, which
			// refuses and logs an error.
			if (component is Transform) return;
			DestroyComponent(component);
			component.gameObject.components.RemoveAll(c => ReferenceEquals(c, component));
		}
		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.enableCalled) SetEnabledState(c, false);
			if (c.awoken) Send(c, "OnDestroy", null, false);
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == c);
		}
		#endregion
	}
}

// Stand-in for the Unity engine (UnityEngine 4.x): GameObject, Component, Behaviour, MonoBehaviour (lifecycle, Invoke, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeField = true, keptOnLoad, isAsset;
		/// <summary>
		/// A plain field that takes any string, unlike Unity's tag property, which throws when the
		/// tag is not defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.assetMode;
			components.Add(new Transform { gameObject = this });
			if (!isAsset) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool activeSelf { get { return activeField; } }
		public bool activeInHierarchy
		{
			get { return activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>Components of the newly active (or inactive) objects get Awake/OnEnable (or OnDisable).</summary>
		public void SetActive(bool value)
		{
			if (activeField == value) return;
			bool wasActive = activeInHierarchy;
			activeField = value;
			if (wasActive != activeInHierarchy && !isAsset) Engine.ActivationChanged(this, activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AttachComponent(typeof(T), true); }
		internal Component AttachComponent(Type type, bool added)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (added) c.OnAdded();
			if (!isAsset) Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		internal Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		internal T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}
		internal T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		internal Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type, false);
			return all.Length > 0 ? all[0] : null;
		}
		internal T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		internal T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}
		/// <summary>Self included, depth first; inactive objects only when asked.</summary>
		internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (destroyed || (!includeInactive && !activeInHierarchy)) return;
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Collect(type, includeInactive, found);
		}

		internal void SendMessage(string methodName) { Engine.SendToAll(this, methodName, null, false); }
		internal void SendMessage(string methodName, object value) { Engine.SendToAll(this, methodName, value, true); }


		/// <summary>Active live object by name.</summary>
		public static GameObject Find(string name)
		{
			// Compares each object's own name only, unlike Unity's GameObject.Find, which also
			// accepts a slash-separated path such as "Parent/Child"; here such a path only matches
			// an object literally named that way.
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.activeInHierarchy && go.name == name) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject attachedTo;
		internal bool awoken, started, enableCalled;

		public GameObject gameObject { get { return attachedTo; } internal set { attachedTo = value; } }
		public Transform transform { get { return attachedTo.transform; } }
		public override string name { get { return attachedTo.name; } set { attachedTo.name = value; } }
		public Renderer renderer { get { return attachedTo.renderer; } }
		public Collider collider { get { return attachedTo.collider; } }
		public Rigidbody rigidbody { get { return attachedTo.rigidbody; } }

		/// <summary>Called right after AddComponent (not for copies), before Awake.</summary>
		internal virtual void OnAdded() { }
		/// <summary>Whether lifecycle messages go to this component now.</summary>
		internal virtual bool isEnabled { get { return true; } }

		public T GetComponent<T>() where T : Component { return attachedTo.GetComponent<T>(); }
		internal T[] GetComponents<T>() where T : Component { return attachedTo.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return attachedTo.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return attachedTo.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		/// <summary>Switching it on/off sends OnEnable/OnDisable while the object is active.</summary>
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (!destroyed && awoken && gameObject.activeInHierarchy) Engine.SetEnabledState(this, value);
			}
		}
		internal override bool isEnabled { get { return enabledField; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the method after the given seconds (scaled game time).</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time)); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
	}
}

// Stand-in for the Unity engine (UnityEngine 4.x): Object with Unity's fake null, Destroy, Instantiate, FindObjectsOfType; attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int instanceId = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		/// <summary>
		/// Uses the short type name, giving "Cube (GameObject)", unlike Unity, which prints the
		/// namespace-qualified name, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		/// <summary>Unity's overloaded equality: a destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>Takes effect at the end of the frame, or t seconds later.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		/// <summary>Components (or GameObjects) on active live objects, newest object first.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			for (int i = Engine.objects.Count - 1; i >= 0; i--)
			{
				GameObject go = Engine.objects[i];
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			// Only GameObjects and Components can be cloned here: a Material or other Object
			// throws InvalidCastException, and null fails on the gameObject read, unlike Unity's
			// Instantiate, which clones any Object and throws ArgumentException for null.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Clone(source);
			if (original is GameObject) return copy;
			return copy.components[source.components.IndexOf((Component)original)];
		}

		#region Instantiate deep copy
		static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				Engine.deferDepth++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { Engine.deferDepth--; }
			Engine.FlushAwake();
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.tag = source.tag;
			copy.activeField = source.activeField;
			Transform t = copy.transform, s = source.transform;
			map[s] = t;
			if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = copy.AttachComponent(c.GetType(), false);
				map[c] = cc;
			}
			foreach (Transform child in s.children.ToArray())
				if (!child.gameObject.destroyed) CloneTree(child.gameObject, t, map);
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			if (source is Transform) return;
			Assembly engine = typeof(Object).Assembly;
			for (Type type = source.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private game-script fields are skipped even when marked with SerializeField,
					// unlike Unity's Instantiate, which copies such fields.
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// Stand-in components keep all their state; game scripts copy what Unity serializes.
					if (type.Assembly != engine && !field.IsPublic) continue;
					if (typeof(Delegate).IsAssignableFrom(field.FieldType) || typeof(IDictionary).IsAssignableFrom(field.FieldType)) continue;
					field.SetValue(copy, Remap(field.GetValue(source), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Array array = value as Array;
			if (array != null)
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
				return result;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) result.Add(Remap(item, map));
				return result;
			}
			return value;
		}
		#endregion
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}

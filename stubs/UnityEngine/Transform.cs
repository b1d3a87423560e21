// Stand-in for the Unity engine (UnityEngine 4.x): Transform hierarchy with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a tree of transforms and works out each world position, rotation and scale from the
	/// local values up the parent chain on every read.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		internal Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		internal Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		internal Vector3 lossyScale
		{
			// Multiplies scales axis by axis and ignores rotation, unlike Unity, whose lossyScale
			// takes rotated parents into account.
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		internal Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position), scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}
		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>Setting the parent keeps the world position, rotation and scale, like Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}
		void SetParent(Transform newParent)
		{
			// Like Unity, a transform or one of its children is refused as the new parent: the parent stays as it was.
			for (Transform t = newParent; t != null; t = t.parentTransform) if (t == this) return;
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.RemoveAll(t => ReferenceEquals(t, this));
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
			Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
			localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			if (wasActive != gameObject.activeInHierarchy && !gameObject.isAsset) Engine.ActivationChanged(gameObject, !wasActive);
		}
		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>Direct child by name.</summary>
		public Transform Find(string name)
		{
			// Only a direct child with exactly this name is found, unlike Unity, which also
			// follows a slash-separated path to deeper children.
			foreach (Transform child in children) if (child.name == name && !child.destroyed) return child;
			return null;
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
	}
}

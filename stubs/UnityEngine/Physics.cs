// Stand-in for the Unity engine (UnityEngine 4.x): Rigidbody, colliders, contacts, raycasts and overlap spheres against world bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		[NonSerialized] internal Vector3 velocity;
		public RigidbodyConstraints constraints;
		/// <summary>A force over one fixed step on a body of mass 1.</summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
		internal Vector3 Constrained(Vector3 v)
		{
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			return v;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>Size of the collider in the object's local space, before the transform.</summary>
		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.one); }
		/// <summary>World axis-aligned box around the local box's corners.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds();
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 world = transform.TransformPoint(corner);
					min = Vector3.Min(min, world); max = Vector3.Max(max, world);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody body = t.GetComponent<Rigidbody>(); if (body != null) return body; }
				return null;
			}
		}
	}

	/// <summary>Added without a size, it takes the size of the object's text or renderer.</summary>
	public class BoxCollider : Collider
	{
		internal Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void OnAdded()
		{
			TextMesh text = GetComponent<TextMesh>();
			if (text != null) { Bounds b = text.LocalBounds(); center = b.center; size = b.size; }
		}
		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		internal float distance;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> touching = new HashSet<long>();
		const float touchMargin = 0.001f;

		internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		static List<Collider> ActiveColliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider && ((Collider)c).enabled && !c.destroyed) all.Add((Collider)c);
			return all;
		}
		static bool Dynamic(Rigidbody body) { return body != null && !body.isKinematic; }

		/// <summary>One fixed step: bodies move, then contacts are found and reported.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.destroyed || !go.activeInHierarchy ? null : go.GetComponent<Rigidbody>();
				if (!Dynamic(body)) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity = body.Constrained(body.velocity);
				body.transform.position += body.velocity * dt;
			}
			List<Collider> colliders = ActiveColliders();
			Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
			Bounds[] boxes = colliders.Select(c => c.bounds).ToArray();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = bodies[i], bodyB = bodies[j];
					if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Dynamic(bodyA) && !Dynamic(bodyB)) continue;
					Bounds boundsA = boxes[i];
					boundsA.extents += Vector3.one * touchMargin;
					if (!boundsA.Intersects(boxes[j])) continue;
					// Messages sent for earlier pairs may have destroyed, disabled or moved these.
					if (a.destroyed || b.destroyed || !a.enabled || !b.enabled) continue;
					long key = Math.Min(a.instanceId, b.instanceId) * 100000000L + Math.Max(a.instanceId, b.instanceId);
					now.Add(key);
					bool started = !touching.Contains(key);
					if (trigger)
					{
						if (started) { Notify(a, b, "OnTriggerEnter", b); Notify(b, a, "OnTriggerEnter", a); }
						Notify(a, b, "OnTriggerStay", b); Notify(b, a, "OnTriggerStay", a);
						continue;
					}
					Rest(a, bodyA, b); Rest(b, bodyB, a);
					if (started)
					{
						Notify(a, b, "OnCollisionEnter", new Collision { collider = b });
						Notify(b, a, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}

		/// <summary>A falling body that lands on another collider stops, resting on its top.</summary>
		static void Rest(Collider collider, Rigidbody body, Collider other)
		{
			if (!Dynamic(body) || collider.destroyed || other.destroyed || body.velocity.y > 0) return;
			Bounds mine = collider.bounds, below = other.bounds;
			if (mine.center.y <= below.center.y) return;
			body.velocity = Vector3.zero;
			if (mine.min.y < below.max.y) body.transform.position += new Vector3(0, below.max.y - mine.min.y, 0);
		}

		/// <summary>The message goes to the collider's object and, if elsewhere, to its rigidbody's object.</summary>
		static void Notify(Collider receiver, Collider other, string message, object argument)
		{
			if (receiver.destroyed || other.destroyed) return;
			Engine.SendToAll(receiver.gameObject, message, argument, true);
			Rigidbody body = receiver.attachedRigidbody;
			if (body != null && body.gameObject != receiver.gameObject) Engine.SendToAll(body.gameObject, message, argument, true);
		}

		/// <summary>Every enabled collider whose world bounds the ray crosses, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in ActiveColliders())
			{
				float d;
				if (c.bounds.IntersectRay(ray, out d))
					hits.Add(new RaycastHit { collider = c, distance = d });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		/// <summary>Colliders whose world bounds come within the radius of the point.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return ActiveColliders().Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 nearest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				return (nearest - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}
	}
}

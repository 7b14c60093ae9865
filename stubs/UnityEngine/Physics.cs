// Stand-in for the Unity engine (UnityEngine): Collider, BoxCollider, Rigidbody, Collision, Physics (geometric only: boxes, rays, spheres, trigger/collision messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		/// <summary>
		/// A collider with no bounds override is a single point here; Unity uses its real shape's
		/// bounds.
		/// </summary>
		internal virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; } return null; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// World box: the transformed center, the scaled size, rotated and enclosed in an axis-aligned box.
		internal override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 e = Vector3.Scale(size, t.lossyScale) * 0.5f;
				Quaternion r = t.rotation;
				Vector3 ax = r * new Vector3(e.x, 0f, 0f), ay = r * new Vector3(0f, e.y, 0f), az = r * new Vector3(0f, 0f, e.z);
				var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(t.TransformPoint(center), ext * 2f);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collision
	{
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = -5;
		static readonly bool[,] s_ignore = new bool[32, 32];
		static HashSet<(Collider, Collider)> s_triggers = new HashSet<(Collider, Collider)>(), s_contacts = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { s_ignore[layer1, layer2] = ignore; s_ignore[layer2, layer1] = ignore; }

		static List<Collider> Live(int layerMask) =>
			Engine.Live<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

		/// <summary>
		/// This tests against the axis-aligned bounds here, not against the collider's shape as
		/// Unity does.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
			Live(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		// The nearest hit; a ray that starts inside a box does not hit it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			// Rays hit the axis-aligned bounds here, not Unity's rotated box.
			hitInfo = default;
			foreach (var c in Live(layerMask))
			{
				Bounds b = c.bounds;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d > distance) continue;
				if (hitInfo.collider == null || d < hitInfo.distance) hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// There is no gravity or drag here, unlike Unity's default Rigidbody.
		/// </summary>
		internal static void MoveBodies(float dt)
		{
			foreach (var rb in Engine.Live<Rigidbody>())
				if (!rb.isKinematic && rb) rb.transform.position += rb.velocity * dt;
		}

		// Sends trigger enter/exit and collision enter for pairs of colliders that start or stop touching.
		internal static void Contacts()
		{
			// Triggers here need no Rigidbody, unlike Unity, and stay and collision-exit messages
			// are never sent.
			var cs = Live(-1);
			var bs = cs.Select(c => c.bounds).ToArray();
			var rbs = cs.Select(c => c.attachedRigidbody).ToArray();
			var triggers = new HashSet<(Collider, Collider)>();
			var contacts = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					if (s_ignore[cs[i].gameObject.layer, cs[j].gameObject.layer]) continue;
					if (cs[i].gameObject == cs[j].gameObject || rbs[i] != null && rbs[i] == rbs[j]) continue; // parts of one body
					if (!bs[i].Intersects(bs[j])) continue;
					if (cs[i].isTrigger || cs[j].isTrigger) triggers.Add((cs[i], cs[j]));
					else if (Dynamic(rbs[i]) || Dynamic(rbs[j])) contacts.Add((cs[i], cs[j]));
				}

			foreach (var p in s_triggers)
				if (!Has(triggers, p)) { Send(p.Item1, "OnTriggerExit", p.Item2); Send(p.Item2, "OnTriggerExit", p.Item1); }
			var oldTriggers = s_triggers; var oldContacts = s_contacts;
			s_triggers = triggers; s_contacts = contacts;
			foreach (var p in triggers)
				if (!Has(oldTriggers, p)) { Send(p.Item1, "OnTriggerEnter", p.Item2); Send(p.Item2, "OnTriggerEnter", p.Item1); }
			foreach (var p in contacts)
				if (!Has(oldContacts, p))
				{
					// This Collision carries no contact data, unlike Unity's.
					Send(p.Item1, "OnCollisionEnter", new Collision());
					Send(p.Item2, "OnCollisionEnter", new Collision());
				}
		}
		static bool Dynamic(Rigidbody rb) => rb != null && !rb.isKinematic;
		static bool Has(HashSet<(Collider, Collider)> set, (Collider a, Collider b) p) => set.Contains(p) || set.Contains((p.b, p.a));
		static void Send(Collider to, string message, object arg)
		{
			if (to) to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset()
		{
			Array.Clear(s_ignore);
			s_triggers.Clear(); s_contacts.Clear();
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): Collider, BoxCollider, Rigidbody, Collision, Physics (geometric only: boxes, rays, spheres, trigger/collision messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; } return null; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// World box: the transformed center, the scaled size, rotated and enclosed in an axis-aligned box.
		public override Bounds bounds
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
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public Transform transform => collider.transform;
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		static readonly bool[,] s_ignore = new bool[32, 32];
		static HashSet<(Collider, Collider)> s_triggers = new HashSet<(Collider, Collider)>(), s_contacts = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2) => IgnoreLayerCollision(layer1, layer2, true);
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { s_ignore[layer1, layer2] = ignore; s_ignore[layer2, layer1] = ignore; }
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_ignore[layer1, layer2];

		static List<Collider> Live(int layerMask) =>
			Engine.Live<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

		public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, AllLayers);
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
			Live(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			var all = RaycastAll(ray, distance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : default;
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, float distance, int layerMask) => Raycast(ray, out _, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) =>
			Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);

		// All hits nearest first; a ray that starts inside a box does not hit it.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Live(layerMask))
			{
				Bounds b = c.bounds;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d > distance) continue;
				Vector3 p = ray.GetPoint(d), n = Vector3.zero, lo = b.min, hi = b.max;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(p[i] - lo[i]) < 1e-4f) { n[i] = -1f; break; }
					if (Math.Abs(p[i] - hi[i]) < 1e-4f) { n[i] = 1f; break; }
				}
				hits.Add(new RaycastHit { point = p, normal = n, distance = d, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers);

		internal static void MoveBodies(float dt)
		{
			foreach (var rb in Engine.Live<Rigidbody>())
				if (!rb.isKinematic && rb) rb.transform.position += rb.velocity * dt;
		}

		// Sends trigger enter/exit and collision enter for pairs of colliders that start or stop touching.
		internal static void Contacts()
		{
			var cs = Live(AllLayers);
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
					Vector3 v = Vel(p.Item1) - Vel(p.Item2);
					Send(p.Item1, "OnCollisionEnter", new Collision { collider = p.Item2, relativeVelocity = v });
					Send(p.Item2, "OnCollisionEnter", new Collision { collider = p.Item1, relativeVelocity = -v });
				}
		}
		static bool Dynamic(Rigidbody rb) => rb != null && !rb.isKinematic;
		static Vector3 Vel(Collider c) { var rb = c.attachedRigidbody; return rb != null ? rb.velocity : Vector3.zero; }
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

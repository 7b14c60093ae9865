// Stand-in for the Unity engine (UnityEngine): small value types and enums (LayerMask, Space, Ray, RaycastHit, Bounds, KeyCode, FullScreenMovieControlMode); the enums hold only the values the game uses.
namespace UnityEngine
{
	/// <summary>
	/// Small engine value types used by the game: Ray normalizes its direction, and Bounds keeps a
	/// centre and half-size and answers point, box and ray tests from those.
	/// </summary>
	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public enum Space { Self = 1 }

	public enum FullScreenMovieControlMode { CancelOnInput = 2, Hidden = 3 }

	public struct Ray
	{
		internal readonly Vector3 origin, direction;
		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		internal Vector3 GetPoint(float d) => origin + direction * d;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		internal float distance;
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	internal struct Bounds
	{
		internal Vector3 center, extents;
		internal Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		internal Vector3 min => center - extents;
		internal Vector3 max => center + extents;
		internal bool Contains(Vector3 p) =>
			p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		internal bool Intersects(Bounds o) =>
			min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		internal float SqrDistance(Vector3 p) => (Vector3.Min(Vector3.Max(p, min), max) - p).sqrMagnitude;
		internal bool IntersectRay(Ray ray, out float distance)
		{
			float tmin = 0f, tmax = float.PositiveInfinity; distance = 0f;
			Vector3 lo = min, hi = max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (System.MathF.Abs(d) < 1e-8f) { if (o < lo[i] || o > hi[i]) return false; continue; }
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			distance = tmin; return true;
		}
	}

	public enum KeyCode { K = 107, L = 108, Mouse0 = 323 }
}

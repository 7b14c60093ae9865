// Stand-in for the Unity engine (UnityEngine): small value types and enums (LayerMask, Space, Ray, RaycastHit, Bounds, KeyCode, FullScreenMovieControlMode).
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public enum Space { World = 0, Self = 1 }

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

	public struct Ray
	{
		Vector3 m_origin, m_direction;
		public Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction.normalized; }
		public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
		public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
		public Vector3 GetPoint(float d) => m_origin + m_direction * d;
		public override string ToString() => "Origin: " + m_origin + ", Dir: " + m_direction;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Contains(Vector3 p) =>
			p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		public bool Intersects(Bounds o) =>
			min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		public Vector3 ClosestPoint(Vector3 p) => Vector3.Min(Vector3.Max(p, min), max);
		public float SqrDistance(Vector3 p) => (ClosestPoint(p) - p).sqrMagnitude;
		public bool IntersectRay(Ray ray, out float distance)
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
		public override string ToString() => "Center: " + center + ", Extents: " + extents;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2, Menu = 319
	}
}

// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local/world position, rotation and scale, Find).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		internal Transform() { }

		public Transform parent
		{
			get { return p; }
			set
			{
				if (ReferenceEquals(value, p)) return;
				for (var t = value; t != null; t = t.p) if (ReferenceEquals(t, this)) return;
				Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
				bool was = go.activeInHierarchy;
				p?.children.Remove(this);
				p = value;
				value?.children.Add(this);
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				bool now = go.activeInHierarchy;
				if (was != now) { if (now) Engine.Activated(go); else Engine.Deactivate(go); }
			}
		}
		internal Transform root { get { var t = this; while (t.p != null) t = t.p; return t; } }
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children) if (c.name == part) { next = c; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return p != null ? p.TransformPoint(lp) : lp; }
			set { lp = p != null ? p.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return p != null ? p.rotation * lr : lr; }
			set { lr = p != null ? Quaternion.Inverse(p.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		internal Vector3 lossyScale => p != null ? Vector3.Scale(p.lossyScale, ls) : ls;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 w = lp + lr * Vector3.Scale(ls, position);
			return p != null ? p.TransformPoint(w) : w;
		}
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(lr) * ((p != null ? p.InverseTransformPoint(position) : position) - lp);
			return new Vector3(Div(l.x, ls.x), Div(l.y, ls.y), Div(l.z, ls.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		/// <summary>
		/// relativeTo is ignored, so Space.World still rotates about local axes, unlike Unity.
		/// </summary>
		public void Rotate(Vector3 eulerAngles, Space relativeTo) => Rotate(eulerAngles);
	}
}

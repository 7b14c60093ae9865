// Stand-in for the Unity engine (UnityEngine): Object (name, Instantiate, Destroy, DontDestroyOnLoad, FindObjectsOfType, null semantics).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool CompareBaseObjects(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if ((object)a == null || (object)b == null) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) => CompareBaseObjects(a, b);
		public static bool operator !=(Object a, Object b) => !CompareBaseObjects(a, b);
		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
		public override bool Equals(object o) => CompareBaseObjects(this, o as Object) && (o is Object || o == null);
		/// <summary>
		/// Objects hash by reference identity here, not by instance ID as in Unity, and equal
		/// objects still share a hash.
		/// </summary>
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) Engine.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static Object[] FindObjectsOfType(Type type)
		{
			var r = new List<Object>();
			foreach (var go in Engine.LiveObjects())
			{
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (var c in go.comps) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}
	}
}

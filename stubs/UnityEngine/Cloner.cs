// Stand-in for the Unity engine (UnityEngine): Instantiate's deep clone of a GameObject hierarchy with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var o = (Object)memberwise.Invoke(original, null);
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			GameObject root = Make(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.lp = position ?? src.transform.position;
			root.transform.lr = position.HasValue ? rotation : src.transform.rotation;
			foreach (var (from, to) in pairs)
			{
				// Every instance field is copied here, including private and non-serialised ones,
				// whereas Unity copies only serialised fields and leaves the others at their
				// defaults.
				foreach (var f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
				if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
			}
			Engine.Activated(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject Make(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(s.name) { layer = s.layer, tag = s.tag };
			g.m_active = s.activeSelf;
			Transform st = s.transform, t = g.transform;
			map[s] = g; map[st] = t;
			if (parent != null) { t.p = parent; parent.children.Add(t); }
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			foreach (var c in s.comps)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.comps.Add(n);
				map[c] = n;
				pairs.Add((c, n));
				Engine.Track(n);
			}
			foreach (var ch in st.children) Make(ch.gameObject, t, map, pairs);
			return g;
		}

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var r)) return r;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}

		static bool Plain(Type t) => t.IsValueType || typeof(Object).IsAssignableFrom(t);

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a && a.Rank == 1 && Plain(a.GetType().GetElementType()))
			{
				var c = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			Type t = v?.GetType();
			if (t != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Plain(t.GetGenericArguments()[0]))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			// Other reference values, such as nested class objects, are shared with the original
			// here, whereas Unity's serialised copy gives the clone its own instances.
			return v;
		}
	}
}

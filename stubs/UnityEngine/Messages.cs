// Stand-in for the Unity engine (UnityEngine): script messages found by reflection (Awake, Start, Update..., SendMessage).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	static class Messages
	{
		internal sealed class Life { internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy; }

		static readonly Dictionary<Type, Life> lives = new Dictionary<Type, Life>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var r)) return r;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}
		static MethodInfo Zero(Type t, string name)
		{
			foreach (var m in Find(t, name)) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static Life Of(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			if (!lives.TryGetValue(t, out var l))
				lives[t] = l = new Life
				{
					Awake = Zero(t, "Awake"), OnEnable = Zero(t, "OnEnable"), Start = Zero(t, "Start"), Update = Zero(t, "Update"),
					LateUpdate = Zero(t, "LateUpdate"), OnDisable = Zero(t, "OnDisable"), OnDestroy = Zero(t, "OnDestroy")
				};
			return l;
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
		{
			if (m == null) return null;
			// An exception thrown by the called method goes to Engine.Report and the call gives
			// null, so the caller goes on, much as Unity logs a script exception and continues the
			// frame.
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException ?? e, mb, m.Name); return null; }
		}

		internal static bool Send(MonoBehaviour mb, string name, object value)
		{
			Invoke(mb, name, value, out bool found);
			return found;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value, out bool found)
		{
			MethodInfo zero = null, one = null; object arg = null;
			foreach (var m in Find(mb.GetType(), name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) { zero ??= m; continue; }
				if (one != null) continue;
				Type pt = ps[0].ParameterType;
				if (value == null) { one = m; arg = pt.IsValueType ? Activator.CreateInstance(pt) : null; }
				else if (pt.IsInstanceOfType(value)) { one = m; arg = value; }
				else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
					try { arg = Convert.ChangeType(value, pt, CultureInfo.InvariantCulture); one = m; } catch (Exception) { }
			}
			MethodInfo pick = value != null ? one ?? zero : zero ?? one;
			found = pick != null;
			if (pick == null) return null;
			return Call(mb, pick, pick.GetParameters().Length == 0 ? null : new[] { arg });
		}
	}
}

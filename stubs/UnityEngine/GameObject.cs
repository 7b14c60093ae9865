// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool asset, keep;
		internal bool m_active = true;
		readonly Transform m_transform;

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform { go = this };
			comps.Add(m_transform);
			Engine.Register(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, whereas Unity throws when a tag not
		/// defined in the project is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && !destroyed && (m_transform.parent != null ? m_transform.parent.gameObject.activeInHierarchy : !asset);
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			bool now = activeInHierarchy;
			if (was != now) { if (now) Engine.Activated(this); else Engine.Deactivate(this); }
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// Only the first type named by each RequireComponent is added here; Unity also adds
			// the attribute's second and third types.
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Engine.Added(c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() where T : Component
		{
			var r = new List<T>();
			foreach (var c in comps) if (!c.destroyed && c is T t) r.Add(t);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			var a = GetComponentsInChildren<T>();
			return a.Length > 0 ? a[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var r = new List<T>();
			Collect(this, includeInactive, r);
			return r.ToArray();
		}
		static void Collect<T>(GameObject go, bool inactive, List<T> r) where T : Component
		{
			if (!inactive && !go.activeInHierarchy) return;
			foreach (var c in go.comps) if (!c.destroyed && c is T t) r.Add(t);
			foreach (var ch in go.transform.children) Collect(ch.gameObject, inactive, r);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		internal void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		internal void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) found |= Messages.Send(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public AudioSource audio => GetComponent<AudioSource>();

		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			int first = parts.Length > 1 && parts[0] == "" ? 1 : 0;
			foreach (var go in Engine.objects)
			{
				Transform t = go.transform;
				bool ok = t.name == parts[parts.Length - 1] && !go.destroyed && go.activeInHierarchy;
				for (int i = parts.Length - 2; ok && i >= first; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok && (first == 0 || t.parent == null)) return go;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag just finds nothing and returns null in this stub, whereas Unity throws
		/// for it.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in Engine.objects) if (go.tag == tag && !go.destroyed && go.activeInHierarchy) return go;
			return null;
		}
	}
}

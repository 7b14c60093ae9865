// Stand-in for the Unity engine (UnityEngine): Component and Behaviour (enabled sends OnEnable/OnDisable).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, enableSent, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();

		public AudioSource audio => go.audio;
		public Renderer renderer => go.GetComponent<Renderer>();
		public Rigidbody rigidbody => go.GetComponent<Rigidbody>();
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && awoken && !destroyed && go.activeInHierarchy)
				{
					if (value) Engine.Wake(mb);
					else Engine.Disable(mb, false);
				}
			}
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): Renderer, Material, Shader, Texture, ParticleSystem, ParticleEmitter, LineRenderer (no drawing; state only).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; m_props = new Dictionary<string, object>(source.m_props); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public bool HasProperty(string name) => m_props.ContainsKey(name);
		public void SetFloat(string name, float value) => m_props[name] = value;
		public float GetFloat(string name) => m_props.TryGetValue(name, out var v) && v is float f ? f : 0f;
		public void SetVector(string name, Vector4 value) => m_props[name] = value;
		public Vector4 GetVector(string name) => m_props.TryGetValue(name, out var v) && v is Vector4 f ? f : Vector4.zero;
		public void SetColor(string name, Color value) => m_props[name] = value;
		public Color GetColor(string name) => m_props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
		public void SetTexture(string name, Texture value) => m_props[name] = value;
		public Texture GetTexture(string name) => m_props.TryGetValue(name, out var v) ? v as Texture : null;
	}

	public class Renderer : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material sharedMaterial;
		bool m_own;
		// As in the engine, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (!m_own) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); m_own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; m_own = true; }
		}
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[2];
		public bool useWorldSpace = true;
		public void SetVertexCount(int count) => System.Array.Resize(ref m_positions, count);
		public void SetPosition(int index, Vector3 position) => m_positions[index] = position;
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		public bool isPlaying => m_playing;
		public bool isStopped => !m_playing;
		public void Play() => Play(true);
		public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) p.m_playing = true; }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) p.m_playing = false; }
		public void Pause() => Stop(true);
		public void Clear() { }
		IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
	}

	public class ParticleEmitter : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool emit = true;
		public int particleCount { get; private set; }
		public void Emit() => Emit(1);
		public void Emit(int count) => particleCount += count;
		public void ClearParticles() => particleCount = 0;
	}
}

// Stand-in for the Unity engine (UnityEngine): Renderer, Material, Shader, Texture, ParticleSystem, ParticleEmitter, LineRenderer (no drawing; state only).
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; }

		public void SetFloat(string name, float value) { }
		public void SetVector(string name, Vector4 value) { }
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
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) => m_positions[index] = position;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => Play(true);
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public int particleCount { get; private set; }
		public void Emit() => Emit(1);
		public void Emit(int count) => particleCount += count;
	}
}

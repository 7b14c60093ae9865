// Stand-in for the Unity engine (UnityEngine): Renderer, Material, Texture, ParticleSystem, ParticleEmitter, LineRenderer (no drawing: the calls only take their values).
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public void SetFloat(string name, float value) { }
		public void SetVector(string name, Vector4 value) { }
	}

	public class Renderer : Component
	{
		bool m_enabled = true;
		readonly Material m_material = new Material();
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material material => m_material;
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}
}

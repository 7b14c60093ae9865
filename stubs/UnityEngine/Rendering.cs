// Stand-in for the Unity engine (UnityEngine): Renderer, Material, Texture, ParticleSystem, ParticleEmitter, LineRenderer (no drawing: the calls only take their values).
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public void SetFloat(string name, float value) { }
		public void SetVector(string name, Vector3 value) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; } = new Material();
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

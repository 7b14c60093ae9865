// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip (no sound output).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
	}
}

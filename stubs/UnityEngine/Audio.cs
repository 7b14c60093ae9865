// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip (no sound output; play state and timing only).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		bool m_playing;
		float m_started;

		// Plays in real time: a clip without a length, or a looping one, plays until stopped.
		public bool isPlaying =>
			m_playing && (loop || clip == null || clip.length <= 0f || Time.realtimeSinceStartup - m_started < clip.length);
		public void Play() { m_playing = clip != null; m_started = Time.realtimeSinceStartup; }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}

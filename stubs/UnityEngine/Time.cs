// Stand-in for the Unity engine (UnityEngine): Time (scaled and real time, driven by Engine.Step).
namespace UnityEngine
{
	public sealed class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime => Engine.deltaTime;
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value < 0f ? 0f : value; } }
		internal static float realtimeSinceStartup => (float)Engine.realtime;
	}
}

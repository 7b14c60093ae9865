// Stand-in for the Unity engine (UnityEngine): Debug (log lines go to Engine.Log).
namespace UnityEngine
{
	public sealed class Debug
	{
		public static bool isDebugBuild { get; set; } = true;
		public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
		internal static void LogError(object message) => Engine.Log("Error: " + (message?.ToString() ?? "Null"));
	}
}

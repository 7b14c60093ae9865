// Stand-in for the Unity engine (UnityEngine): Application (scene loading through the host's builders) and Resources.
namespace UnityEngine
{
	public sealed class Application
	{
		public static string loadedLevelName => Engine.levelName;
		public static void LoadLevel(int index) => Engine.Load(null, index, false);
		public static void LoadLevel(string name) => Engine.Load(name, -1, false);
		public static AsyncOperation LoadLevelAdditiveAsync(int index) => Engine.Load(null, index, true);
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) => Engine.Load(levelName, -1, true);
	}

	public sealed class Resources
	{
		public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;
	}
}

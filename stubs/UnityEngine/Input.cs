// Stand-in for the Unity engine (UnityEngine): Input and Screen, set by the host through Engine.
namespace UnityEngine
{
	public sealed class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
		public static bool GetButtonDown(string buttonName) =>
			buttonName == "Fire1" && Engine.keysDown.Contains(KeyCode.Mouse0);
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0f;
		public static Vector3 mousePosition => Engine.mouse;
	}

	public sealed class Screen
	{
		public static int width => Engine.screenW;
		public static int height => Engine.screenH;
	}
}

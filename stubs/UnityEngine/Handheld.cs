// Stand-in for the Unity engine (UnityEngine): Handheld (a device plays the movie; here it is logged and the call returns) and WWW (reads file:// addresses for real).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: " + path + " (" + controlMode + ")");
			return true;
		}
	}

	// The read finishes in the constructor, so isDone is true at once and `yield return www` waits one frame.
	public class WWW
	{
		public string error { get; }
		public bool isDone => true;
		public float progress => 1f;

		internal WWW(string url)
		{
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "Cannot connect to destination host (no network): " + url; return; }
			string path = Uri.UnescapeDataString(url.Substring(7));
			try { File.ReadAllBytes(path); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { error = "Couldn't open file " + path; }
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
	}
}

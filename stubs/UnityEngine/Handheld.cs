// Stand-in for the Unity engine (UnityEngine): Handheld (a device plays the movie; here it is logged and the call returns) and WWW (reads file:// addresses for real).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path) => PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full);
		public static bool PlayFullScreenMovie(string path, Color bgColor) => PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full);
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: " + path + " (" + controlMode + ")");
			return true;
		}
	}

	// The read finishes in the constructor, so isDone is true at once and `yield return www` waits one frame.
	public class WWW : IDisposable
	{
		public string url { get; }
		public byte[] bytes { get; }
		public string error { get; }
		public bool isDone => true;
		public float progress => 1f;
		public string text => bytes != null ? Encoding.UTF8.GetString(bytes) : "";

		public WWW(string url)
		{
			this.url = url;
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "Cannot connect to destination host (no network): " + url; return; }
			string path = Uri.UnescapeDataString(url.Substring(7));
			try { bytes = File.ReadAllBytes(path); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { error = "Couldn't open file " + path; }
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
		public void Dispose() { }
	}
}

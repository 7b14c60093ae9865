// Stand-in for Mobile Movie Texture (video texture plug-in): keeps the movie path and whether it plays; nothing is decoded.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
	public string Path;
	public bool IsPlaying;

	public void Play() { IsPlaying = true; Debug.Log("MobileMovieTexture: play " + Path); }

	public void Stop() { IsPlaying = false; }
}

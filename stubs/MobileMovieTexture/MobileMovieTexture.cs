// Stand-in for Mobile Movie Texture (video texture plug-in): logs the movie path on play; nothing is decoded.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
	public string Path;

	public void Play() { Debug.Log("MobileMovieTexture: play " + Path); }

	public void Stop() { }
}

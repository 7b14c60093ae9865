/*
 * Plays the intro movie, which input can cancel because Awake replaces the Hidden default, and
 * then asks TransformControl to switch to the Menu scene.
 */
using UnityEngine;

public class Movie : MonoBehaviour {

	private FullScreenMovieControlMode movieControlMode=FullScreenMovieControlMode.Hidden;
	// Use this for initialization
	void Awake () 
	{
		movieControlMode=FullScreenMovieControlMode.CancelOnInput;
	}
	void Start () 
	{
		Handheld.PlayFullScreenMovie("intro-480p.mov", Color.black, movieControlMode);
		TransformControl.Instance.TransformScene(GotoType.main,"Menu");
	}
	void Update()
	{
		
	}

	
}

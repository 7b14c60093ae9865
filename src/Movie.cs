using UnityEngine;

public class Movie : MonoBehaviour {

	private FullScreenMovieControlMode movice_control=FullScreenMovieControlMode.Hidden;
	// Use this for initialization
	void Awake () 
	{
		// Awake replaces the Hidden default, so a tap can always skip the intro.
		movice_control=FullScreenMovieControlMode.CancelOnInput;
	}
	void Start () 
	{
		Handheld.PlayFullScreenMovie("intro-480p.mov", Color.black, movice_control);
		// Runs after playback returns.
		TransformControl.Instance.TransformScene(GotoType.main,"Menu");
	}
	void Update()
	{
		
	}

	
}

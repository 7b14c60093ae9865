/*
 * Plays the logo movie, which input can skip, and then loads the StoryOfLegend scene.
 */
using UnityEngine;

public class Movie1 : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

		
		Handheld.PlayFullScreenMovie("LOGO.mov", Color.black, FullScreenMovieControlMode.CancelOnInput);
		Application.LoadLevel("StoryOfLegend");



	}
	void Update()
	{
		
	}

	
}

/*
 * Spins its object about the Y axis at 50 degrees per second.
 */
using UnityEngine;

public class RotateStar : MonoBehaviour {

	Transform myT;
	
	void Awake() {
		myT = transform;
	}
	
	void Update () {
		myT.Rotate(0,50 * Time.deltaTime,0);
	}
}

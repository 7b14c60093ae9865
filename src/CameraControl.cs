/*
 * Clicking slides the camera found as Camera_3D to this object's percentage; the controller is
 * looked up once at Start.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	CameraController cameraController;
	public float percentage;
	// Use this for initialization
	void Start () {
		cameraController = GameObject.Find("Camera_3D").GetComponent<CameraController>();
	}
	
	void OnClick () {
		cameraController.SlideTo(percentage);
	}
	
}

/*
 * Flies this object from the movement axes and mouse, scaling each input by its speed and the
 * frame time so motion is per second rather than per frame.
 */
using UnityEngine;

public class CameraFly : MonoBehaviour {

	public float speed = 10;
	public float rotationSpeed = 100;
	
	// Update is called once per frame
	void Update () {
		float translation = Input.GetAxis ("Vertical") * speed * Time.deltaTime;
		float strafe = Input.GetAxis ("Horizontal") * speed * Time.deltaTime;

		float rotationH = Input.GetAxis("Mouse X") * rotationSpeed * Time.deltaTime;
		float rotationV = Input.GetAxis("Mouse Y") * rotationSpeed * Time.deltaTime;

		transform.Translate (strafe, 0, translation);
		transform.Rotate (-rotationV, rotationH, 0);
	}
}

/*
 * Spins the object about its local Z axis at 60 degrees per second.
 */
using UnityEngine;

public class RotateParticle : MonoBehaviour {
	Transform myT;
	
	void Start () {
		myT = transform;
	}
	
	void Update () {
		myT.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * 60, Space.Self);
	}
}

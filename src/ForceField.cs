/*
 * Drives a shield shader: clicking this object lowers shieldPower and restarts a hit effect at the
 * hit point, which collTime advances toward 1 each frame.
 */
using UnityEngine;

public class ForceField : MonoBehaviour {

	public float shieldPower = 1.0F;
	
	float collTime;

	void Start () {
		renderer.material.SetVector("_CollisionPos", transform.InverseTransformPoint(transform.forward*10));
		renderer.material.SetFloat("_CollisionTime", 0);
	}

	void Update () {
		if (Input.GetButtonDown("Fire1")) {
			RaycastHit hit;
			if( Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				if( hit.transform == transform) {
					shieldPower -= 0.05F;
					// A weaker shield starts the effect further along: power 0.95 starts it at
					// 0.05.
					collTime = 1.0F - shieldPower;
	          		renderer.material.SetVector("_CollisionPos", transform.InverseTransformPoint(hit.point));
				}
			}
		}
        	
      	if (collTime < 1.0F) {
          	// Advance scales with shieldPower, so at 0.95 the effect goes from 0.05 to 1 in one
          	// second.
          	collTime += Time.deltaTime*shieldPower;
          	renderer.material.SetFloat("_CollisionTime", collTime);
      	}
		Debug.Log(collTime);
	}
}

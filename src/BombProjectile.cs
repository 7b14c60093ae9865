/*
 * Fires the object forward on start; on its first collision it stops its particles, freezes in
 * place, spawns the flame, plays the clip through the player's audio source and destroys itself
 * after one second.
 */
using UnityEngine;

public class BombProjectile : MonoBehaviour {

	AudioSource aud;

	public AudioClip expClip;
	public GameObject flame;

	Rigidbody body;

	public float speed = 10.0f;

	Transform trans;

	ParticleSystem particle;

	void Start() {

		aud = GameObject.FindWithTag("Player").audio;
		
		particle = GetComponent<ParticleSystem> ();

		trans = transform;

		body = rigidbody;
		// Forward times speed, turned from local to world space so the bomb flies the way it
		// faces.
		body.velocity = trans.TransformDirection(Vector3.forward * speed);
	}

	void OnCollisionEnter(Collision collision) {

		particle.Stop ();

		body.isKinematic = true;

		Instantiate(flame, trans.position, Quaternion.identity);
		aud.PlayOneShot(expClip);

		Destroy (gameObject, 1);
	}
}

/*
 * Plain serializable data describing one cast, with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class Cast {
	
	public GameObject projectile;
	public string anim;
	public AudioClip sound;
	public CastType type;
	public bool hold;
	public float delay;
	public bool shake;
}

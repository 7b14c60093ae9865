/*
 * When spawned, fires each listed emitter once and later returns this object to the "Magic" pool.
 */
using UnityEngine;
using System.Collections;

public class TimedParticleEmitter : MonoBehaviour {
	public ParticleEmitter[] ps;
	Transform thisTransform;
	public float lifeTime = 3f;
    void Awake() {
		thisTransform = transform;
	}
	public void OnSpawned() {
		StartCoroutine(TimedDespawn());
		foreach(ParticleEmitter p in ps) {
			p.Emit();
		}
	}
	IEnumerator TimedDespawn() {
		// This uses scaled game time, so lowering Time.timeScale delays the despawn.
		yield return new WaitForSeconds(lifeTime);
		PoolManager.Pools["Magic"].Despawn(thisTransform);
	}
}

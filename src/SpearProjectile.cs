/*
 * Pooled homing projectile. OnSpawned starts it moving and schedules its despawn after lifeTime,
 * while SetTarget and SetDamage supply what it seeks and what it deals. Each frame it flies
 * forward at speed, steering at a point 1.8 units above a living target. On a hit it deals its
 * damage, stops, and despawns after trailLifeTime so its particles can fade.
 */
using UnityEngine;
using System.Collections;

public class SpearProjectile : MonoBehaviour {

	public AudioClip startClip;
	public AudioClip collisionClip;
	Transform thisTransform;
	Transform target;
	AudioSource aud;
	ParticleSystem ps;
	bool isMoving;
	DamageEffect damage;
	UnitController targetController;
	
	public Transform expParticle;
	
	public float speed = 10.0f;
	public float lifeTime = 4.0f;
	public float trailLifeTime = 0.5f;

	void Awake() {
		thisTransform = transform;
		aud = audio;
		ps = GetComponent<ParticleSystem>();
	}

	public void OnSpawned() {
		
		isMoving = true;
		
		if (startClip) {
			aud.PlayOneShot(startClip);
		}
		
		StartCoroutine("TimedDespawn", lifeTime);
		
	}

	IEnumerator TimedDespawn(float delay) {
		yield return new WaitForSeconds(delay);
		
		PoolManager.Pools["Magic"].Despawn(thisTransform);
	}

	public void SetTarget(Transform newTarget) {
		target = newTarget;
		if (target) {
			targetController = target.GetComponent<UnitController>();
		}
	}
	
	public void SetDamage(DamageEffect d) {
		damage = d;
	}

	void Update() {
		// A dead target is dropped, so the spear flies on straight and can strike any unit.
		if (target && targetController) {
			if(targetController.IsDead()) {
				target = null;
			}
		}
		
		if (isMoving) {
			
			if (target) {
				thisTransform.LookAt(target.position + new Vector3(0f, 1.8f, 0f));
			}
			
			thisTransform.Translate(Vector3.forward * Time.deltaTime * speed);
			
		}
		
	}
	
	void StopProjectile() {
		target = null;
		isMoving = false;
		
		if (collisionClip) {
			aud.PlayOneShot(collisionClip);
		}
		if (ps) {
			ps.Stop();
		}
		
		// The lifeTime timer is replaced, so a spear that hits despawns trailLifeTime later, 0.5 s
		// by default.
		StopCoroutine("TimedDespawn");
		StartCoroutine("TimedDespawn", trailLifeTime);
	}
	
	void OnTriggerEnter (Collider other) {
		
		// The burst appears on every trigger contact, even ones that deal no damage.
		if (expParticle) {
			Vector3 otherPos = other.transform.position;
			Transform exp = PoolManager.Pools["Magic"].Spawn(expParticle, new Vector3(otherPos.x, thisTransform.position.y, otherPos.z), Quaternion.identity);
			PoolManager.Pools["Magic"].Despawn(exp, 2f);
		}
		
		if (target) {
			// With a target, only colliders whose parent is that target count; all others are
			// passed through.
			if (target == other.transform.parent) {
				
				targetController.ApplyDamage(damage);
				StopProjectile();
			}	
		} else if (isMoving && other.transform.parent) {
			
			// A spent spear, or a collider outside a unit, takes no hit.
			UnitController otherController = other.transform.parent.GetComponent<UnitController>();
			if (otherController) {
				otherController.ApplyDamage(damage);
				StopProjectile();
			}
		}
	}
}

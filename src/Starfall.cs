/*
 * Pooled area effect. OnSpawned resets the counters and starts DamageRoutine, which every 0.5 s
 * for damageWave rounds damages each unit in a sphere of radius xWidth around a point 1 unit up.
 * Meanwhile Update spawns createThis copies at random spots within the width box, spaced
 * overThisTime / thisManyTimes apart.
 */
using UnityEngine;
using System.Collections;

public class Starfall : MonoBehaviour {
	
	public Transform createThis;
	public float xWidth;
	public float yWidth;
	public float zWidth;
	public float xRotMax;
	public float zRotMax;
	public bool allUseSameRotation;
	bool allRotationDecided;
	
	public int thisManyTimes = 3;
	public float overThisTime = 1.0f;
	
	float x_cur;
	float y_cur;
	float z_cur;
	
	float xRotCur;
	float yRotCur;
	float zRotCur;
	public float yRotMax = 180f;
	
	float timeCounter;
	int effectCounter;
	float spawnInterval;
	Transform trans;
	
	public AudioClip startClip;
	public AudioClip createClip;
	
	AudioSource aud;
	
	public int damageWave = 8;
	public float damage = 80f;
	
	void Awake() {
		trans = transform;
		aud = audio;
	}
	
	void OnSpawned() {
		if (startClip) {
			aud.PlayOneShot(startClip);
		}
		// Default spacing: 1.0 / 3 ≈ 0.33 s.
		spawnInterval = overThisTime / thisManyTimes;
		timeCounter = 0;
		effectCounter = 0;
		
		StartCoroutine("DamageRoutine");
	}
	
	IEnumerator DamageRoutine() {
		// The defaults give 8 waves over 4 s. Each hit collider's parent must carry a
		// UnitController.
		for(int i = 0; i < damageWave; i++) {
			yield return new WaitForSeconds(0.5f);
			
			Collider[] cs = Physics.OverlapSphere(trans.position + new Vector3(0f, 1f, 0f), xWidth, 65536);
			if (cs.Length > 0) {
				foreach(Collider c in cs) {
					UnitController uc = c.transform.parent.GetComponent<UnitController>();
					uc.ApplyDamage(new DamageEffect(damage, UnitController.AttackType.Hero));
				}
			}
		}
	}

	void Update () {
		timeCounter += Time.deltaTime;
		// The counter runs from 0 through thisManyTimes, so the default of 3 yields four copies.
		if(timeCounter > spawnInterval && effectCounter <= thisManyTimes){
			
			// Each offset lies within half the width on either side of the centre: xWidth 4 gives
			// -2 to +2.
			x_cur = trans.position.x + Random.value * xWidth - xWidth*0.5f;
			y_cur = trans.position.y + Random.value * yWidth - yWidth*0.5f;
			z_cur = trans.position.z + Random.value * zWidth - zWidth*0.5f;
			
			if (!allUseSameRotation || !allRotationDecided) {
				 xRotCur = trans.rotation.x + Random.value * xRotMax * 2 - xRotMax;
				 yRotCur = trans.rotation.y + Random.value * yRotMax * 2 - yRotMax;
				 zRotCur = trans.rotation.z + Random.value * zRotMax * 2 - zRotMax;
				allRotationDecided = true;
			}
			
			Transform instance = PoolManager.Pools["Magic"].Spawn(createThis, new Vector3(x_cur, y_cur, z_cur), trans.rotation);
			
			if (createClip) {
				aud.PlayOneShot(createClip);
			}
			
			instance.Rotate(xRotCur, yRotCur, zRotCur);
			// Subtracting keeps the leftover time, so spawns stay evenly spaced.
			timeCounter -= spawnInterval;
			effectCounter ++;
			
		}
	}
}

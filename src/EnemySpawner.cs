/*
 * Spawns enemies in waves from the "Enemy" pool at "_EnemySpawnPoint" and counts how many are
 * alive. Begin finds the scene objects, reports the total enemy count of all waves to the drop
 * manager, and starts the first wave. Later waves start from one of two places: Update, when the
 * interval has passed, or EnemyDie, when the live count reaches zero. Both share wave_completed,
 * waveCount and enemyCount with SpawnNextWave. Start must run before Begin, because Begin uses
 * dropItemManager.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class EnemySpawner : MonoBehaviour

{
	
	public EnemyWave[] waves;
	
	[HideInInspector]
	public DropItemManager dropItemManager;
	
	private int waveCount;
	
	private int enemyCount;
	
	private Transform spawnPoint;
	
	private Level_logic ll;
	
	public bool mark_first;
	
	private GameObject mark;
	
	private GameObject prompt;
	
	/// <summary>
	/// True while no wave is spawning, and both triggers check it first.
	/// </summary>
	private bool wave_completed = true;
	
	public float interval;


	private float intervalPlus;
	public void Reset ()
	{
		waveCount = 0;
		enemyCount = 0;
		mark_first = true;
	}
	void Start ()
	{
		
		ll = GameObject.Find ("Level_logic").GetComponent<Level_logic> ();
		dropItemManager = ll.GetComponent<DropItemManager> ();
	}
	
	public IEnumerator Begin ()
	{
		
		
		spawnPoint = GameObject.Find ("_EnemySpawnPoint").transform;
		// Puts off the first timed wave until interval seconds after Begin.
		intervalPlus = Time.time + interval;
		mark = GameObject.Find ("Tutorial_Mark");
		yield return new WaitForSeconds (1);
		Debug.Log ("Begin wave");
		
		//Calculate enemy total number.

		int enemy_total = 0;
		// Sums the number of every entry in every wave; for example, waves of 3 and 2 enemies give
		// 5.
		for (int i = 0; i < waves.Length; i++) {
						EnemyWave wave = waves [i];
						for (int j= 0; j < wave.enemies.Length; j++) {
								enemy_total += wave.enemies [j].number;
						}
				}
		dropItemManager.SetEnemyTotal (enemy_total);
		if (spawnPoint != null) {
						StartCoroutine (SpawnNextWave ());
				}
	}
	
	
	// Update is called once per frame
	
	void Update ()
	{
		// A timed wave starts only while fewer than five enemies are counted and no wave is
		// spawning; each call restarts the interval.
		if(spawnPoint != null && wave_completed && Time.time > intervalPlus && enemyCount < 5)
		{
			// An interval of zero turns timed waves off.
			if(interval == 0 || (ll.level_type == Level_Type.KillBoss && waveCount == waves.Length))
				return;
			StartCoroutine(SpawnNextWave());
		}

	}
	
	
	
	public IEnumerator SpawnNextWave ()
	{
		intervalPlus = Time.time + interval;
		wave_completed = false;

		// Other level types wrap back to the first wave, so the waves repeat. KillBoss does not
		// wrap, so its callers check for waveCount == waves.Length.
		if (ll.level_type!= Level_Type.KillBoss && waveCount >= waves.Length) {

			waveCount = 0;
								
		}
		foreach (EnemyLevelAndPrefab enemy in waves[waveCount].enemies) {
						for (int i = 0; i < enemy.number; i++) {

				// The enemy is counted before its one-second wait, so it counts as alive while
				// still pending.
				enemyCount++;
								yield return new WaitForSeconds (1);
								if (spawnPoint == null)
										continue;
								Transform tran = PoolManager.Pools ["Enemy"].Spawn (enemy.tran, spawnPoint.position, spawnPoint.rotation);
								// Only the first enemy spawned after Reset gets the tutorial mark
								// attached.
								if (mark_first) {
					
										if (mark != null) {
												mark.transform.parent = tran;
												mark.transform.localPosition = Vector3.zero;
										}
					
										mark_first = false;
								}
							
						}

				}
		// waveCount moves on only after every enemy in the wave has spawned.
		waveCount ++;
		wave_completed = true;
	}
	
	/// <summary>
	/// Waits five seconds, then loads scene index 0.
	/// </summary>
	IEnumerator WillLoadLevel ()
	{
		
		yield return new WaitForSeconds (5);
		Application.LoadLevel (0);
	}
	
	
	
	public void EnemyDie (Transform tran)
	{
		dropItemManager.Drop (tran);

		enemyCount--;
		// Tutorial levels 1 to 3 end through step 999 once all waves are out and the count is
		// zero, skipping the win and next-wave checks.
		if (ll != null && ll.isTutorial && ll.level <= 3 && waveCount == waves.Length && enemyCount == 0) {
			
			StartCoroutine (ll.Tutorial (999));
			return;
		}
		
		if(ll.level_type == Level_Type.KillBoss && waveCount == waves.Length && enemyCount == 0)
		{
			
			StartCoroutine(ll.Win());
			
		}
		if (enemyCount == 0 && wave_completed) {
			Debug.Log ("spawn next wave");
			if (ll.level_type == Level_Type.KillBoss && waveCount == waves.Length)
				return;
			if (spawnPoint != null)
			{
				StartCoroutine (SpawnNextWave ());
			}
		}

	}
	

	
}

/*
 * Serializable wave data, where each entry pairs an enemy prefab transform with a level and a
 * count.
 */
using UnityEngine;

[System.Serializable]
public class EnemyWave {
	public EnemyLevelAndPrefab[] enemies;
	public EnemyWave() {
		
	}
}

[System.Serializable]
public class EnemyLevelAndPrefab {
	public int level;
	public Transform tran;
	public int number;
	
	public EnemyLevelAndPrefab() {
		
	}
}

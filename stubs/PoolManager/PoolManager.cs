// Stand-in for PoolManager (object pooling plug-in): the table of live pools by name, and a pool's prefabs by name.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict : Dictionary<string, SpawnPool>
{
	internal void Add(SpawnPool pool) { this[pool.poolName] = pool; }

	// Drops the pool from the table and destroys its object with every instance under it.
	public bool Destroy(string poolName)
	{
		SpawnPool pool;
		if (!TryGetValue(poolName, out pool))
		{
			Debug.Log("PoolManager: no pool named " + poolName);
			return false;
		}
		Remove(poolName);
		Object.Destroy(pool.gameObject);
		return true;
	}
}

public class PrefabsDict : Dictionary<string, Transform>
{
}

// Stand-in for PoolManager (object pooling plug-in): PrefabPool, the spawned and despawned instances of one prefab.
using System.Collections.Generic;
using UnityEngine;

public class PrefabPool
{
	internal Transform prefab;
	public int preloadAmount = 1;
	internal SpawnPool spawnPool;
	internal readonly List<Transform> spawned = new List<Transform>();
	internal readonly List<Transform> despawned = new List<Transform>();
	internal bool preloaded;

	public PrefabPool(Transform prefab) { this.prefab = prefab; }

	// Reuses a despawned instance, or clones the prefab; the instance is placed and active.
	internal Transform SpawnInstance(Vector3 pos, Quaternion rot)
	{
		despawned.RemoveAll(t => t == null);
		Transform inst;
		if (despawned.Count == 0)
		{
			inst = SpawnNew(pos, rot);
		}
		else
		{
			inst = despawned[0];
			despawned.RemoveAt(0);
			inst.position = pos;
			inst.rotation = rot;
		}
		spawned.Add(inst);
		inst.gameObject.SetActive(true);
		return inst;
	}

	Transform SpawnNew(Vector3 pos, Quaternion rot)
	{
		Transform inst = Object.Instantiate(prefab, pos, rot) as Transform;
		inst.parent = spawnPool.transform;
		return inst;
	}

	internal void PreloadInstances()
	{
		preloaded = true;
		for (int i = spawned.Count + despawned.Count; i < preloadAmount; i++)
		{
			Transform inst = SpawnNew(Vector3.zero, Quaternion.identity);
			inst.gameObject.SetActive(false);
			despawned.Add(inst);
		}
	}
}

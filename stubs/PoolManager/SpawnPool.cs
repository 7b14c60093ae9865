// Stand-in for PoolManager (object pooling plug-in): SpawnPool, a named pool; the host lists its prefabs in _perPrefabPoolOptions.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	public string poolName = "";
	public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
	public PrefabsDict prefabs = new PrefabsDict();
	List<PrefabPool> prefabPools = new List<PrefabPool>();

	void Awake()
	{
		if (poolName == "") poolName = gameObject.name.Replace("Pool", "");
		PoolManager.Pools.Add(this);
		foreach (PrefabPool pp in _perPrefabPoolOptions) CreatePrefabPool(pp);
	}

	void OnDestroy()
	{
		SpawnPool p;
		if (PoolManager.Pools.TryGetValue(poolName, out p) && ReferenceEquals(p, this)) PoolManager.Pools.Remove(poolName);
	}

	// A prefab is pooled once; its preloaded instances are made here.
	public void CreatePrefabPool(PrefabPool prefabPool)
	{
		if (GetPrefabPool(prefabPool.prefab) == null)
		{
			prefabPool.spawnPool = this;
			prefabPools.Add(prefabPool);
			prefabs[prefabPool.prefab.name] = prefabPool.prefab;
		}
		if (!prefabPool.preloaded) prefabPool.PreloadInstances();
	}

	PrefabPool GetPrefabPool(Transform prefab)
	{
		foreach (PrefabPool pp in prefabPools)
		{
			if (pp.prefab == prefab) return pp;
		}
		return null;
	}

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		PrefabPool pp = GetPrefabPool(prefab);
		if (pp == null)
		{
			pp = new PrefabPool(prefab);
			pp.preloadAmount = 0;
			CreatePrefabPool(pp);
		}
		Transform inst = pp.SpawnInstance(pos, rot);
		inst.parent = transform;
		// The message goes only to the root object and carries no argument, whereas PoolManager
		// broadcasts OnSpawned down the hierarchy and passes the pool.
		inst.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
		return inst;
	}

	public void Despawn(Transform instance)
	{
		foreach (PrefabPool pp in prefabPools)
		{
			if (!pp.spawned.Contains(instance)) continue;
			pp.spawned.Remove(instance);
			pp.despawned.Add(instance);
			// No OnDespawned message is sent here, whereas PoolManager broadcasts one when an
			// instance is despawned.
			instance.gameObject.SetActive(false);
			if (instance.parent != transform) instance.parent = transform;
			return;
		}
		Debug.Log("SpawnPool " + poolName + ": " + (instance != null ? instance.name : "null") + " not found in SpawnPool");
	}

	// Despawns after seconds of scaled time, unless the instance is gone or despawned by then.
	public void Despawn(Transform instance, float seconds)
	{
		StartCoroutine(DespawnAfterSeconds(instance, seconds));
	}

	IEnumerator DespawnAfterSeconds(Transform instance, float seconds)
	{
		GameObject go = instance.gameObject;
		while (seconds > 0f)
		{
			yield return null;
			if (go == null || !go.activeInHierarchy) yield break;
			seconds -= Time.deltaTime;
		}
		Despawn(instance);
	}
}

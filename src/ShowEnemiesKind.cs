/*
 * Lays out a row of every prefab in the Enemy pool. Each prefab is cloned under the EnemiesKind
 * object with its EnemyController and MecanimEventEmitter switched off.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowEnemiesKind : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        GameObject enemiesKind = GameObject.Find("EnemiesKind");

        PrefabsDict prefabs = PoolManager.Pools["Enemy"].prefabs;
        int i = 0;
        foreach (KeyValuePair<string,Transform> kv in prefabs)
        {
            i++;
            Debug.Log(kv.Key);

            // The components are switched on in the prefab before cloning and only switched off on
            // the copy, so the pooled prefab keeps them enabled.
            var ec = kv.Value.GetComponent<EnemyController>();
            ec.enabled = true;

            var emitter = kv.Value.GetComponent<MecanimEventEmitter>();
            emitter.enabled = true;

            Transform copy = Instantiate(kv.Value) as Transform;

            copy.GetComponent<EnemyController>().enabled = false;

            copy.GetComponent<MecanimEventEmitter>().enabled = false;

            copy.parent = enemiesKind.transform;
            copy.localScale = Vector3.one;
            copy.Rotate(new Vector3(0, -0.25F, 0));
            // i is incremented first, so the first copy sits at x = 1 and the second at x = 2.
            copy.localPosition = new Vector3(1f * i, 0, 0);

            copy.gameObject.layer = 8;

        }
	}
	
}

using UnityEngine;
using System.Collections.Generic;

public class ShowEnemiesKind : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        GameObject g_enemyKind = GameObject.Find("EnemiesKind");

        // Lays out one copy of each prefab in the "Enemy" pool under "EnemiesKind". The copies are
        // spaced 1 unit apart along x, starting at x = 1.
        PrefabsDict prefabs = PoolManager.Pools["Enemy"].prefabs;
        int i = 0;
        foreach (KeyValuePair<string,Transform> go in prefabs)
        {
            i++;
            Debug.Log(go.Key);

            // The components are switched on in the prefab itself and then switched off in each
            // copy, so the copies stay idle.
            var ec = go.Value.GetComponent<EnemyController>();
            ec.enabled = true;

            var me = go.Value.GetComponent<MecanimEventEmitter>();
            me.enabled = true;

            Transform g = Instantiate(go.Value) as Transform;

            g.GetComponent<EnemyController>().enabled = false;

            g.GetComponent<MecanimEventEmitter>().enabled = false;

            g.parent = g_enemyKind.transform;
            g.localScale = new Vector3(1, 1, 1);
            g.Rotate(new Vector3(0, -0.25F, 0));
            g.localPosition = new Vector3(1f * i, 0, 0);

            g.gameObject.layer = 8;

        }
	}
	
}

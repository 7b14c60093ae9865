using UnityEngine;

/// <summary>
/// Spreads the level's loot over its enemies: each entry of loot drops, as a pickup of its kind,
/// from one enemy picked at random when the waves start. prefabs holds one pickup per kind with
/// its icon.
/// </summary>
public class DropItemManager : MonoBehaviour {

	public Item[] loot;
	public ItemCollider[] prefabs;

	int[] dropAt;
	int deadCount;

	public void SetEnemyTotal(int total)
	{
		dropAt = new int[loot.Length];
		for (int i = 0; i < loot.Length; i++)
		{
			dropAt[i] = Random.Range(0, total);
		}
	}

	public void Drop(Transform tran)
	{
		for (int i = 0; i < loot.Length; i++)
		{
			if (dropAt[i] == deadCount)
			{
				foreach (ItemCollider prefab in prefabs)
				{
					if (prefab.item.kind == loot[i].kind)
					{
						ItemCollider ic = Instantiate(prefab, tran.position, Quaternion.identity) as ItemCollider;
						ic.SetItem(loot[i]);
						break;
					}
				}
			}
		}
		deadCount++;
	}
}

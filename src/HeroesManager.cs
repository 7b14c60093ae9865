using UnityEngine;

/// <summary>
/// Holds the heroes' data. Begin points every hero at slotId, which starts as the active slot.
/// The allies chosen for the last battle are kept as Ready keeps them.
/// </summary>
public class HeroesManager : MonoBehaviour
{
	public Hero[] heroes;
	public int slotId;

	void Awake()
	{
		slotId = new SlotManage().GetSlotId();
	}

	public void Begin()
	{
		foreach (Hero hero in heroes)
		{
			hero.SetSlotId(slotId);
		}
	}

	public Hero GetHeroById(int id)
	{
		foreach (Hero hero in heroes)
		{
			if (hero.id == id)
			{
				return hero;
			}
		}
		return null;
	}

	/// <summary>
	/// Same key and comma-joined format as Ready.SetAllyIds; an empty slot is stored as -1.
	/// </summary>
	public void SetReadyAllyIds(int[] ids)
	{
		PlayerPrefs.SetString("Ready_Selected_Ally", string.Join(",", ids));
	}

	// Null when nothing was saved.
	public int[] GetReadyAllyIds()
	{
		string str = PlayerPrefs.GetString("Ready_Selected_Ally");
		if (str == string.Empty)
		{
			return null;
		}
		string[] id = str.Split(',');
		int[] ids = new int[id.Length];
		for (int i = 0; i < id.Length; i++)
		{
			ids[i] = System.Convert.ToInt32(id[i]);
		}
		return ids;
	}
}

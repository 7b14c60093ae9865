using UnityEngine;

/// <summary>
/// Holds the heroes' data. Begin points every hero at slotId, which starts as the active slot.
/// The allies chosen for the last battle are kept by the Ready on the same object.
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

	// An empty slot is stored as -1.
	public void SetReadyAllyIds(int[] ids)
	{
		GetComponent<Ready>().SetAllyIds(ids);
	}

	// Null when nothing was saved.
	public int[] GetReadyAllyIds()
	{
		if (PlayerPrefs.GetString("Ready_Selected_Ally") == string.Empty)
		{
			return null;
		}
		return GetComponent<Ready>().GetAllyIds();
	}
}

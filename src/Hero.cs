using UnityEngine;

/// <summary>
/// One hero's data. Skills and equipment keep their levels per save slot, so SetSlotId must run
/// before they are read. The unlock status belongs to the player, not to a slot.
/// </summary>
[System.Serializable]
public class Hero
{
	public int id;
	public string name;
	public string desc;
	public Texture icon;
	public Texture headIcon;
	public Skill[] skills;
	public Armor[] armors;
	public PrimaryWeapon primaryWeapon;
	public SecondWeapon secondWeapon;
	// The menu's model of the hero; when none is set, LoadModel clones it from Resources at
	// modelPath.
	public ModelControl model;
	public string modelPath;
	// Filled by UIControl.InitStore for heroes sold in the store.
	public PurchasableItem item;
	public string hirePrice;

	public void SetSlotId(int slotId)
	{
		foreach (Skill skill in skills)
		{
			skill.slotId = slotId;
		}
		foreach (Armor armor in armors)
		{
			armor.heroId = id;
			armor.slotId = slotId;
		}
		primaryWeapon.heroId = id;
		primaryWeapon.slotId = slotId;
		secondWeapon.heroId = id;
		secondWeapon.slotId = slotId;
	}

	public int GetCurrentDamage()
	{
		return primaryWeapon.GetDamage();
	}

	public int GetCurrentShield()
	{
		return secondWeapon.GetDefence();
	}

	// Life is the health of all armour pieces together.
	public int GetCurrentLife()
	{
		int life = 0;
		foreach (Armor armor in armors)
		{
			life += armor.GetHealth();
		}
		return life;
	}

	/// <summary>
	/// Removes the skill and equipment keys of a slot. Afterwards the hero points at that slot.
	/// </summary>
	public void ClearHeroData(int slotId)
	{
		SetSlotId(slotId);
		foreach (Skill skill in skills)
		{
			skill.ClearSkillData();
		}
		foreach (Armor armor in armors)
		{
			armor.ClearData();
		}
		primaryWeapon.ClearData();
		secondWeapon.ClearData();
	}

	public int GetStatus()
	{
		return PlayerPrefs.GetInt("Hero" + id + "_Status");
	}

	public void SetStatus(int status)
	{
		PlayerPrefs.SetInt("Hero" + id + "_Status", status);
	}

	public void LoadModel()
	{
		if (model == null)
		{
			GameObject obj = Object.Instantiate(Resources.Load(modelPath)) as GameObject;
			model = obj.GetComponent<ModelControl>();
		}
	}
}

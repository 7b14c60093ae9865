using UnityEngine;

/// <summary>
/// The off-hand; its value is defence. Same level rule as PrimaryWeapon. An empty weaponLevels
/// means the hero has none.
/// </summary>
[System.Serializable]
public class SecondWeapon : Equip
{
	public EquipLevel[] weaponLevels;

	protected override EquipLevel[] Levels
	{
		get { return weaponLevels; }
	}

	protected override string Key
	{
		get { return "slot" + slotId + "Hero" + heroId + "SecondWeapon_Level"; }
	}

	public override int GetLevel()
	{
		int level = PlayerPrefs.GetInt(Key);
		return level == 0 ? 1 : level;
	}

	public int GetDefence()
	{
		return GetValue();
	}

	public int GetNextDefence()
	{
		return GetNextValue();
	}
}

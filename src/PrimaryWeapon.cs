using UnityEngine;

/// <summary>
/// The main weapon; its value is damage. As in ModelControl a missing level reads as 1, so
/// weaponLevels[0] is never used.
/// </summary>
[System.Serializable]
public class PrimaryWeapon : Equip
{
	public EquipLevel[] weaponLevels;

	protected override EquipLevel[] Levels
	{
		get { return weaponLevels; }
	}

	protected override string Key
	{
		get { return "slot" + slotId + "Hero" + heroId + "PrimaryWeapon_Level"; }
	}

	public override int GetLevel()
	{
		int level = PlayerPrefs.GetInt(Key);
		return level == 0 ? 1 : level;
	}

	public int GetDamage()
	{
		return GetValue();
	}

	public int GetNextDamage()
	{
		return GetNextValue();
	}
}

using UnityEngine;

/// <summary>
/// An ally kind. Status and level are kept in PlayerPrefs per active save slot and ally id;
/// missing keys read as 0. The level indexes allyLevels, as in Skill.
/// </summary>
[System.Serializable]
public class Ally
{
	public int id;
	public Texture icon;
	public int unlock_level;
	public AllyLevel[] allyLevels;
	public string moviePath;
	// The prefab is loaded from Resources at "Ally/" + prefab_name.
	public string prefab_name;
	// Battle cost, cooldown and button icon, handed to AllySpawner.
	public int gold;
	public float cd;
	public Texture runing_icon;

	string Key
	{
		get { return "slot" + new SlotManage().GetSlotId() + "Ally" + id; }
	}

	public int GetStatus()
	{
		return PlayerPrefs.GetInt(Key + "_Status");
	}

	public void SetStatus(int status)
	{
		PlayerPrefs.SetInt(Key + "_Status", status);
	}

	int GetLevel()
	{
		return PlayerPrefs.GetInt(Key + "_Level");
	}

	public AllyLevel GetCurrentLevelInfo()
	{
		return allyLevels[GetLevel()];
	}

	// Null at the top level.
	public AllyLevel GetNextLevelInfo()
	{
		if (GetLevel() + 1 < allyLevels.Length)
		{
			return allyLevels[GetLevel() + 1];
		}
		return null;
	}

	public void Upgrade()
	{
		if (GetNextLevelInfo() != null)
		{
			PlayerPrefs.SetInt(Key + "_Level", GetLevel() + 1);
		}
	}
}

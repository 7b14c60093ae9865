using UnityEngine;

/// <summary>
/// Common part of Armor, PrimaryWeapon and SecondWeapon. The level is kept in PlayerPrefs per save
/// slot and hero under the key ModelControl reads, and indexes the level table; the next level is
/// -1 at the top.
/// </summary>
[System.Serializable]
public abstract class Equip
{
	public int heroId;
	public int slotId;

	protected abstract EquipLevel[] Levels { get; }
	protected abstract string Key { get; }

	public virtual int GetLevel()
	{
		return PlayerPrefs.GetInt(Key);
	}

	public int GetNextLevel()
	{
		return GetLevel() + 1 < Levels.Length ? GetLevel() + 1 : -1;
	}

	public void Upgrade()
	{
		if (GetNextLevel() != -1)
		{
			PlayerPrefs.SetInt(Key, GetNextLevel());
		}
	}

	public void ClearData()
	{
		PlayerPrefs.DeleteKey(Key);
	}

	// A piece without levels (a hero with no second weapon) has the value 0.
	protected int GetValue()
	{
		return Levels.Length == 0 ? 0 : Levels[GetLevel()].value;
	}

	protected int GetNextValue()
	{
		return Levels[GetNextLevel()].value;
	}

	public int GetMax()
	{
		return Levels[Levels.Length - 1].value;
	}

	public int GetNextPrice()
	{
		return Levels[GetNextLevel()].price;
	}

	public int GetNextIron()
	{
		return Levels[GetNextLevel()].iron;
	}

	public int GetNextSilver()
	{
		return Levels[GetNextLevel()].silver;
	}

	public int GetNextGold()
	{
		return Levels[GetNextLevel()].gold;
	}

	public Texture GetIcon()
	{
		return Levels[GetLevel()].texture;
	}

	public Texture[] GetLevelTextures()
	{
		Texture[] textures = new Texture[Levels.Length];
		for (int i = 0; i < Levels.Length; i++)
		{
			textures[i] = Levels[i].texture;
		}
		return textures;
	}
}

using UnityEngine;

/// <summary>
/// Iron, silver and gold stones, kept in PlayerPrefs like Money; a Sub larger than the stock takes
/// nothing and returns false.
/// </summary>
public class Stone : MonoBehaviour
{
	public void AddIron(int num)
	{
		Add("IronStone", num);
	}

	public void AddSilver(int num)
	{
		Add("SilverStone", num);
	}

	public void AddGold(int num)
	{
		Add("GoldStone", num);
	}

	public bool SubIron(int num)
	{
		return Sub("IronStone", num);
	}

	public bool SubSilver(int num)
	{
		return Sub("SilverStone", num);
	}

	public bool SubGold(int num)
	{
		return Sub("GoldStone", num);
	}

	public int GetIronNumber()
	{
		return PlayerPrefs.GetInt("IronStone");
	}

	public int GetSilverNumber()
	{
		return PlayerPrefs.GetInt("SilverStone");
	}

	public int GetGoldNumber()
	{
		return PlayerPrefs.GetInt("GoldStone");
	}

	void Add(string key, int num)
	{
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + num);
	}

	bool Sub(string key, int num)
	{
		if (num <= PlayerPrefs.GetInt(key))
		{
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) - num);
			return true;
		}
		return false;
	}
}

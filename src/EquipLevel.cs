using UnityEngine;

/// <summary>
/// One level of an armour piece or weapon: its value (health, damage or defence), the coins and
/// stones it costs to reach, and its picture.
/// </summary>
[System.Serializable]
public class EquipLevel
{
	public int value;
	public int price;
	public int iron;
	public int silver;
	public int gold;
	public Texture texture;
}

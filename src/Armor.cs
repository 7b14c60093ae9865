/// <summary>
/// An armour piece: id 0 to 3 is head, body, hand and leg, as in ModelControl. Its value is
/// health, and level 0 is the piece a new hero wears.
/// </summary>
[System.Serializable]
public class Armor : Equip
{
	public int id;
	public EquipLevel[] armorLevels;

	protected override EquipLevel[] Levels
	{
		get { return armorLevels; }
	}

	protected override string Key
	{
		get { return "slot" + slotId + "Hero" + heroId + "Armor" + id + "_Level"; }
	}

	public int GetHealth()
	{
		return GetValue();
	}

	public int GetNextHealth()
	{
		return GetNextValue();
	}
}

/// <summary>
/// One level of an ally: its shown level number, health and damage, and the coins it costs to
/// reach.
/// </summary>
[System.Serializable]
public class AllyLevel
{
	public int level;
	public int health;
	public int damage;
	public int price;
}

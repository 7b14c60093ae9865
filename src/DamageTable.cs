/// <summary>
/// Damage factor of an attack type (rows: Normal, Piercing, Magic, Hero) against an armor type
/// (columns: Heavy, Light, Void, Hero); e.g. Piercing against Light is 1.5, against Heavy 0.5.
/// </summary>
public class DamageTable
{
	static float[,] table = {
		{ 1.0f, 1.0f, 0.5f, 1.0f },
		{ 0.5f, 1.5f, 0.5f, 0.5f },
		{ 1.5f, 1.0f, 1.5f, 0.5f },
		{ 1.0f, 1.0f, 1.0f, 1.0f }
	};

	public static float Convert(int attackType, int armorType)
	{
		return table[attackType, armorType];
	}
}

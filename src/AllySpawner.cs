using UnityEngine;

/// <summary>
/// The battle's four ally slots, filled by the menu (UIControl.FillAllyPool). A slot's button
/// ("Ally1" to "Ally4") sends Spawn1 to Spawn4: the ally costs the slot's gold from the battle's
/// gold (Level_logic.win_money), then the slot waits its cooldown, shown by the button's fill.
/// </summary>
public class AllySpawner : MonoBehaviour {

	public Transform ally1, ally2, ally3, ally4;
	public int gold1, gold2, gold3, gold4;
	public float f1cd, f2cd, f3cd, f4cd;
	public Texture f1t, f2t, f3t, f4t;
	public int unitCount;

	Transform[] allies;
	int[] golds;
	float[] cds;
	float[] cdPlus = new float[4];
	UIFilledSprite[] fills;
	Transform spawnPoint;
	Level_logic ll;

	/// <summary>
	/// Called by RTSController when the battle starts, after the menu filled the slots.
	/// </summary>
	public void Begin()
	{
		allies = new Transform[] { ally1, ally2, ally3, ally4 };
		golds = new int[] { gold1, gold2, gold3, gold4 };
		cds = new float[] { f1cd, f2cd, f3cd, f4cd };
		Texture[] icons = { f1t, f2t, f3t, f4t };
		fills = new UIFilledSprite[4];
		spawnPoint = GameObject.Find("_PlayerSpawnPoint").transform;
		ll = GameObject.Find("Level_logic").GetComponent<Level_logic>();
		for (int i = 0; i < 4; i++)
		{
			GameObject button = GameObject.Find("Ally" + (i + 1));
			// A slot without an ally has no button.
			if (allies[i] == null)
			{
				button.SetActive(false);
				continue;
			}
			button.GetComponentInChildren<UITexture>().mainTexture = icons[i];
			fills[i] = button.GetComponentInChildren<UIFilledSprite>();
		}
	}

	void Update()
	{
		if (fills == null)
			return;
		for (int i = 0; i < 4; i++)
		{
			if (fills[i])
				fills[i].fillAmount = Time.time < cdPlus[i] ? (cdPlus[i] - Time.time) / cds[i] : 0f;
		}
	}

	public void Spawn1()
	{
		Spawn(0);
	}

	public void Spawn2()
	{
		Spawn(1);
	}

	public void Spawn3()
	{
		Spawn(2);
	}

	public void Spawn4()
	{
		Spawn(3);
	}

	void Spawn(int i)
	{
		if (Time.time < cdPlus[i] || ll.win_money < golds[i])
			return;
		ll.win_money -= golds[i];
		cdPlus[i] = Time.time + cds[i];
		PoolManager.Pools["Ally"].Spawn(allies[i], spawnPoint.position, spawnPoint.rotation);
		AddUnit();
	}

	public void AddUnit()
	{
		unitCount++;
	}

	public void AllyDie()
	{
		unitCount--;
	}

	public void AddGold(int gold)
	{
		ll.win_money += gold;
	}
}

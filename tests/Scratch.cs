using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Scratch : GameTest
{
	[Fact]
	public void Explore()
	{
		var w = new StreamWriter("/tmp/scratch/out.txt");
		Role(1, 4, gold: 0);
		PlayerPrefs.SetInt("slot0Hero1PrimaryWeapon_Level", 5);
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("slot0Hero1Armor" + i + "_Level", 5);
		Menu();
		ToBattle(0);
		w.WriteLine("scene " + Scene);
		var ll = Get<Level_logic>("Level_logic");
		for (int t = 0; t < 200; t++)
		{
			Wait(1f);
			var es = Object.FindObjectsOfType(typeof(EnemyController)).Cast<EnemyController>().Where(e => e.gameObject.activeInHierarchy && !e.IsDead()).ToList();
			w.WriteLine(t + " lvl=" + Int("slot0game_level") + " gold=" + Gold + " win=" + ll.win_money + " enemies=" + es.Count + " " + string.Join(",", es.Select(e => e.name + ":" + Field<float>(e, "currentLife") + "@" + e.transform.position.x.ToString("0.0"))) + " ts=" + Time.timeScale);
			w.WriteLine("  items: " + string.Join(",", Object.FindObjectsOfType(typeof(ItemCollider)).Cast<ItemCollider>().Select(i => i.item.kind + "=" + i.item.Item_value)));
			if (Int("slot0game_level") == 5 && Time.timeScale == 0) break;
		}
		w.WriteLine(string.Join("\n", Log.Where(l => !l.StartsWith("Error Obj") && !l.StartsWith("showmap"))));
		w.Close();
	}
}

// The tests' shared start: every test gets a fresh engine, its own saved-data file, plug-in state reset and the
// start's scenes (Host.Boot); helpers play the player's part through the host's actions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly List<string> Log = new List<string>();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		PlayerPrefs.FilePath = prefs;
		Engine.Log = Log.Add;
		Host.Out = Log.Add;
		FingerGestures.GlobalTouchFilter = null;
		Unibiller.SetPaysForTest(false);
		HeroData_Global.hero = null;
		GooglePlayDownloader.ExpansionFolder = null;
		UnityEngine.Debug.isDebugBuild = true;
		OpenClikManager.instance.showing = false;
		typeof(TransformControl).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.Boot(true);
		Host.Frames(2);
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefs);
	}

	protected static void Run(string action) { Host.Run(action); }
	protected static void Click(string name) { Host.Run("click \"" + name + "\""); }
	protected static void Send(string message, string arg = "") { Host.Run("send \"UI Root (2D)\" " + message + " " + arg); }
	protected static void Wait(float seconds) { Host.Wait(seconds); }
	protected static GameObject Go(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Go(name).GetComponent<T>(); }
	protected static UIControl UI { get { return Get<UIControl>("UI Root (2D)"); } }
	protected static int Int(string key) { return PlayerPrefs.GetInt(key); }
	protected static decimal Gold { get { return Unibiller.GetCurrencyBalance("gold"); } }
	protected static string Scene { get { return Application.loadedLevelName; } }
	protected bool Logged(string text) { return Log.Exists(l => l.Contains(text)); }

	// A private or protected field of the game's objects (a unit's life, a spawner's count).
	protected static T Field<T>(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null) return (T)f.GetValue(o);
		}
		throw new MissingFieldException(o.GetType().Name, name);
	}

	// A saved role as CreateRole leaves it (active slot, name, hero) at a level, and the player's gold and stones.
	protected static void Role(int hero, int level, int gold = 0, int stones = 0, int slot = 0)
	{
		SlotManage sm = new SlotManage();
		sm.SetSlotId(slot);
		sm.SetName("Role" + slot);
		sm.SetHeroId(hero);
		PlayerPrefs.SetInt("slot" + slot + "game_level", level);
		Unibiller.CreditBalance("gold", gold);
		foreach (string k in new[] { "IronStone", "SilverStone", "GoldStone" }) PlayerPrefs.SetInt(k, stones);
	}

	// The menu opened the way the game opens it, on the given screen.
	protected static void Menu(GotoType screen = GotoType.main)
	{
		TransformControl.Instance.TransformScene(screen, "Menu");
		Wait(1.5f);
	}

	// From the menu into the battle: below level 3 Play launches; from 3 on the ready pages, the allies, launch.
	protected static void ToBattle(params int[] allies)
	{
		Click("Button - Play");
		Wait(0.5f);
		if (Scene == "Menu")
		{
			Click("Panel - Ready/Button - Next");
			Wait(0.5f);
			foreach (int a in allies) Click("SelectAlly" + a + "/Icon");
			Click("Panel - Ready/Button - Next");
			Wait(4f);
		}
		Wait(0.5f);
	}

	// Battle helpers.
	protected static Level_logic LL { get { return Get<Level_logic>("Level_logic"); } }
	protected static PlayerController Hero { get { return Get<RTSController>("_Scripts").GetPlayer(); } }
	protected static float Life(UnitController u) { return Field<float>(u, "currentLife"); }

	protected static List<EnemyController> Units(bool allies = false)
	{
		return Object.FindObjectsOfType(typeof(EnemyController)).Cast<EnemyController>()
			.Where(e => e.gameObject.activeInHierarchy && e.enabled && !e.IsDead() && e.isAlly == allies).ToList();
	}

	protected static ItemCollider[] Pickups(ItemsKind kind)
	{
		return Object.FindObjectsOfType(typeof(ItemCollider)).Cast<ItemCollider>().Where(i => i.item.kind == kind).ToArray();
	}

	protected static bool WaitUntil(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds && !done(); t += 0.25f) Wait(0.25f);
		return done();
	}

	protected static void TapAt(GameObject go)
	{
		FingerGestures.Tap(Host.ScreenPoint(go));
		Host.Frames(1);
	}

	protected static void TapGround(float x, float z)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, 0f, z));
		FingerGestures.Tap(new Vector2(p.x, p.y));
		Host.Frames(1);
	}

	// A hit from outside, as another unit's attack lands on the unit.
	protected static void Hit(UnitController u, float damage, UnitController.AttackType type, float freeze = 0f, float stun = 0f, int bounty = 0)
	{
		DamageEffect d = new DamageEffect(damage, type);
		d.freezeTime = freeze;
		d.stunTime = stun;
		d.bounty = bounty;
		u.ApplyDamage(d);
	}
}

// The host's scenes, built in code and registered by name and index: the logo, the story (expansion file check),
// the intro, the Menu, the battle map and the level scenes "Level1".."Level6" that the Menu loads additively.
using UnityEngine;

public static class Scenes
{
	// Index: 0 Movie1 (logo), 1 Menu (UIControl.Clear_Data reloads 1), 2 StoryOfLegend, 3 Movie (intro),
	// 4 Demo1 (battle map of levels 1-10), 5.. Level1..Level6 (UIControl's test flag loads 5, Level1), 11 Effects.
	public const int LevelCount = 7;

	public static void Register()
	{
		Assets.Build();
		Engine.RegisterScene("Movie1", 0, () => Make.Go("Movie1").AddComponent<Movie1>());
		Engine.RegisterScene("Menu", 1, MenuScene.Build);
		Engine.RegisterScene("StoryOfLegend", 2, Story);
		Engine.RegisterScene("Movie", 3, () => Make.Go("Movie").AddComponent<Movie>());
		Engine.RegisterScene("Demo1", 4, BattleScene.Build);
		for (int n = 1; n < LevelCount; n++)
		{
			int level = n;
			Engine.RegisterScene("Level" + n, 4 + n, () => Level(level));
		}
		Engine.RegisterScene("Effects", 4 + LevelCount, Effects);
	}

	// Small parts in one view: the free camera (CameraFly), a shield that ripples where it is clicked (ForceField),
	// the enemy kinds laid out from the "Enemy" pool (ShowEnemiesKind) and a bomb thrown at the ground
	// (BombProjectile; the blast sounds from the thrower, tagged Player).
	static void Effects()
	{
		GameObject cam = Make.Go("Main Camera", null, 0f, 1f, -10f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFly>();
		GameObject shield = Make.Go("Shield", null, 0f, 1f, 5f);
		Make.Box(shield, 0, new Vector3(6f, 4f, 0.2f), false);
		shield.AddComponent<Renderer>();
		shield.AddComponent<ForceField>();
		Make.Go("EnemiesKind", null, -2f, 0f, 15f);
		SpawnPool pool = Make.Go("_EnemyPool").AddComponent<SpawnPool>();
		pool.poolName = "Enemy";
		foreach (Transform t in new Transform[] { Assets.Goblin, Assets.Archer, Assets.Ogre })
		{
			PrefabPool pp = new PrefabPool(t);
			pp.preloadAmount = 0;
			pool._perPrefabPoolOptions.Add(pp);
		}
		Make.Go("ShowEnemiesKind").AddComponent<ShowEnemiesKind>();
		GameObject thrower = Make.Go("Thrower", null, 6f, 3f, 6f);
		thrower.tag = "Player";
		thrower.AddComponent<AudioSource>();
		Make.Box(Make.Go("Ground", null, 6f, -0.5f, 10f), Assets.Ground, new Vector3(6f, 1f, 8f), false);
		GameObject bomb = Make.Go("Bomb", null, 6f, 3f, 6.5f);
		bomb.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		Make.Box(bomb, Assets.Bomb, new Vector3(0.3f, 0.3f, 0.3f), false);
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<ParticleSystem>().Play();
		BombProjectile bp = bomb.AddComponent<BombProjectile>();
		bp.flame = Make.Prefab("Flame");
		bp.expClip = Make.Clip("blast");
	}

	static void Story()
	{
		Transform ui = UIRoot("UI Root (2D)");
		StoryOfLegend s = Make.Go("StoryOfLegend", ui).AddComponent<StoryOfLegend>();
		Make.Fill(s);
		s.progressBar.sliderValue = 0f;
		s.downloadButton.SetActive(false);
		Assets.Button(s.downloadButton, s.gameObject, "DownLoad");
	}

	// A UI root on layer 8 with its camera ("Camera", UICamera), far from the 3D world.
	public static Transform UIRoot(string name)
	{
		GameObject root = Make.Go(name, null, 0f, 500f, 0f);
		root.layer = Assets.UI;
		root.AddComponent<UIRoot>();
		root.AddComponent<SetScreenSize>();
		GameObject cam = Make.Go("Camera", root.transform, 0f, 0f, -10f);
		cam.AddComponent<Camera>().orthographic = true;
		cam.AddComponent<UICamera>().eventReceiverMask = 1 << Assets.UI;
		return root.transform;
	}

	// The level data: kind, starting gold, seconds between timed waves (0: none), waves, loot.
	static void Level(int n)
	{
		Level_Type[] kind = { Level_Type.DestroyBase, Level_Type.DestroyBase, Level_Type.DestroyBase, Level_Type.KillBoss, Level_Type.KillBoss, Level_Type.SaveAlly, Level_Type.DestroyBase };
		int[] gold = { 0, 0, 0, 40, 0, 0, 0 };
		float[] interval = { 0f, 0f, 0f, 0f, 60f, 60f, 45f };
		EnemyWave[][] waves = {
			null,
			new EnemyWave[] { W(Assets.Goblin, 2) },
			new EnemyWave[] { W(Assets.Goblin, 2), W(Assets.Goblin, 1, Assets.Archer, 1) },
			new EnemyWave[] { W(Assets.Goblin, 2), W(Assets.Ogre, 1) },
			new EnemyWave[] { W(Assets.Goblin, 3), W(Assets.Goblin, 1, Assets.Archer, 2), W(Assets.Ogre, 1) },
			new EnemyWave[] { W(Assets.Goblin, 3), W(Assets.Crossbowman, 1), W(Assets.Rifleman, 1), W(Assets.Shaman, 1), W(Assets.FireImp, 1), W(Assets.FrostTroll, 1), W(Assets.Brute, 1) },
			new EnemyWave[] { W(Assets.Goblin, 4), W(Assets.Goblin, 2, Assets.Archer, 2) },
		};
		Item[][] loot = {
			null,
			new Item[] { I(ItemsKind.gold, 150), I(ItemsKind.iron_stone, 2) },
			new Item[] { I(ItemsKind.gold, 120), I(ItemsKind.silver_stone, 1) },
			new Item[] { I(ItemsKind.gold, 100), I(ItemsKind.silver_stone, 2) },
			new Item[] { I(ItemsKind.gold, 15), I(ItemsKind.gold, 15), I(ItemsKind.gold, 15), I(ItemsKind.gold, 15), I(ItemsKind.gold, 15), I(ItemsKind.iron_stone, 3), I(ItemsKind.hero_piece, 1) },
			new Item[] { I(ItemsKind.gold, 100), I(ItemsKind.gold_stone, 1) },
			new Item[] { I(ItemsKind.gold, 120), I(ItemsKind.gem, 5) },
		};
		bool tutorial = n <= 3;

		GameObject go = Make.Go("Level_logic");
		Level_logic ll = go.AddComponent<Level_logic>();
		go.AddComponent<Stone>();
		DropItemManager dim = go.AddComponent<DropItemManager>();
		dim.loot = loot[n];
		dim.prefabs = Assets.Pickups;
		ll.level = n;
		ll.isTutorial = tutorial;
		ll.level_type = kind[n];
		ll.win_money = gold[n];
		ll.audio_won = Make.Clip("won");
		if (tutorial)
		{
			GameObject panel = Make.Go("Panel - Tutorial", go.transform, Assets.UI);
			panel.transform.localPosition = new Vector3(2000f, 0f, 0f);
			ll.tutorialPanel = panel;
			Make.Go("Label - prompt", panel.transform).AddComponent<UILabel>();
			GameObject ok = Make.Go("Button - OK", panel.transform);
			ok.AddComponent<Tutorial_sort>().ll = ll;
			Assets.Button(ok, null, "Tutorial_Order");
			ll.pl = Make.Go("Pointer", go.transform, Assets.UI).AddComponent<UI_Prompt_l>();
			GameObject mark = Make.Go("Tutorial_Mark", go.transform, 0f, -50f, 0f);
			ll.Tutorial_Mark = mark;
			Make.Box(mark, Assets.Trigger, new Vector3(4f, 3f, 4f), true, 1f);
			Make.Fill(mark.AddComponent<Tutorial_point>());
		}
		if (n == 1)
		{
			for (int i = 1; i <= 3; i++)
			{
				GameObject point = Make.Go("Tutorial_Point" + i, go.transform, 8f * i, 0f, 0f);
				Make.Box(point, Assets.Trigger, new Vector3(3f, 3f, 3f), true);
				Make.Fill(point.AddComponent<Tutorial_point>());
			}
			Make.Go("Tutorial_Line", go.transform).AddComponent<LineRenderer>().enabled = false;
		}
		Make.Fill(ll, "lr", "wait_save_ally", "tutorialPanel", "Tutorial_Mark");

		EnemySpawner es = Make.Go("_EnemySpawn").AddComponent<EnemySpawner>();
		es.waves = waves[n];
		es.interval = interval[n];
		es.mark_first = tutorial;
		Make.Go("_EnemyPool").AddComponent<SpawnPool>().poolName = "Enemy";
	}

	// A wave: prefab, number, prefab, number...
	static EnemyWave W(params object[] a)
	{
		EnemyWave w = new EnemyWave();
		w.enemies = new EnemyLevelAndPrefab[a.Length / 2];
		for (int i = 0; i < w.enemies.Length; i++)
		{
			w.enemies[i] = new EnemyLevelAndPrefab();
			w.enemies[i].tran = (Transform)a[2 * i];
			w.enemies[i].number = (int)a[2 * i + 1];
		}
		return w;
	}

	static Item I(ItemsKind kind, int value)
	{
		Item item = new Item();
		item.kind = kind;
		item.Item_value = value;
		return item;
	}
}

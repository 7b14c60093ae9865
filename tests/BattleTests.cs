// The battle, entered from the menu as the player enters it, played by taps, clicks and time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests : GameTest
{
	// Level 4 (kill the boss) with a ranger in top gear, after a minute in the menu (its level scene's timed waves wait for the battle),
	// with any loot added to the level's.
	static void StrongRangerAtLevel4(params Item[] loot)
	{
		Role(1, 4);
		PlayerPrefs.SetInt("slot0Hero1PrimaryWeapon_Level", 5);
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("slot0Hero1Armor" + i + "_Level", 5);
		Menu();
		DropItemManager dim = LL.GetComponent<DropItemManager>();
		dim.loot = dim.loot.Concat(loot).ToArray();
		Wait(70f);
		ToBattle(0);
	}

	[Fact] // The chosen hero with its gear's life, damage and shield, its skill buttons, bar, map icon, the caged ally
	public void BattleStartsWithTheChosenHeroItsGearAndTheCagedAlly()
	{
		Role(2, 5);
		PlayerPrefs.SetInt("slot0Hero2Armor0_Level", 3);
		PlayerPrefs.SetInt("slot0Hero2SecondWeapon_Level", 2);
		Menu();
		ToBattle(0);
		Assert.Equal("Demo1", Scene);
		PlayerController p = Hero;
		Assert.IsType<RTSPaladin>(p);
		Assert.Equal(470f, p.maxLife);
		Assert.Equal(25f, p.baseDamage);
		Assert.Equal(6f, p.baseShield);
		ModelControl m = p.GetComponent<ModelControl>();
		Assert.True(m.heads[2].activeSelf && m.bodies[0].activeSelf && m.primaryWeapons[1].activeSelf && m.secondWeapons[2].activeSelf);
		Assert.Equal(1f, p.lifeBarRoot.transform.Find("Foreground").GetComponent<UIFilledSprite>().fillAmount);
		Assert.NotNull(Go("Panel - MapIcon/MapIcon(Clone)"));
		Assert.Equal("Knight(Clone)", LL.wait_save_ally.name);
		Assert.Equal(Go("Cage").transform.position, LL.wait_save_ally.position);
		Assert.Equal("Swordsman_running", Get<UITexture>("Ally1/Icon").mainTexture.name);
		Assert.Null(Go("Ally2"));
		Assert.True(WaitUntil(() => Units().Count > 0, 3f));
		Assert.NotNull(Go("Progress Bar-Skill3"));
		Assert.Null(Go("Progress Bar-Skill4"));
	}

	[Theory] // Waves come from the pool in order, the next when one is killed; the boss's death wins the level;
	// a timed wave shorter than a wave's spawning waits for it
	[InlineData(60f)]
	[InlineData(2f)]
	public void KillTheBossLevelRunsItsWavesAndEndsWithTheWin(float interval)
	{
		StrongRangerAtLevel4();
		Get<EnemySpawner>("_EnemySpawn").interval = interval;
		List<string> spawned = new List<string>();
		HashSet<EnemyController> alive = new HashSet<EnemyController>();
		for (float t = 0f; t < 120f && Time.timeScale != 0f; t += 0.5f)
		{
			List<EnemyController> now = Units();
			spawned.AddRange(now.Where(e => !alive.Contains(e)).Select(e => e.name));
			alive = new HashSet<EnemyController>(now);
			Wait(0.5f);
		}
		Assert.Equal(new[] { "Goblin", "Goblin", "Goblin", "Goblin", "Orc Archer", "Orc Archer", "Ogre" }, spawned);
		Assert.Equal(5, Int("slot0game_level"));
		Assert.Equal(0f, Go("Panel - Win").transform.localPosition.x);
		Assert.True(LL.win_money > 0);
		Assert.Equal(LL.win_money, (int)Gold);
	}

	[Fact] // Units walk, sense and attack; hits cost the table's damage less the shield; the dead return to the pool;
	// level 5's kinds each hit the hero: crossbow, rifle, wand, fire, ice (freeze) and bash (stun, its mark shown)
	public void UnitsFightAndTheDeadReturnToThePool()
	{
		Role(1, 5);
		Menu();
		ToBattle(0);
		EnemyController first = null;
		List<float> lives = new List<float>();
		Assert.True(WaitUntil(() => (first = Units().FirstOrDefault()) != null, 4f));
		float x0 = first.transform.position.x, xMin = x0;
		PlayerController hero = Hero;
		Assert.False(first.stunObj.activeSelf || hero.stunObj.activeSelf);
		float heroLow = hero.maxLife;
		WaitUntil(() =>
		{
			if (!first.IsDead())
			{
				lives.Add(Life(first));
				xMin = Mathf.Min(xMin, first.transform.position.x);
			}
			heroLow = Mathf.Min(heroLow, Life(hero));
			return first.IsDead();
		}, 40f);
		Assert.True(first.IsDead());
		Assert.True(x0 - xMin > 20f);
		Assert.All(lives.Distinct(), l => Assert.Equal(0f, (first.maxLife - l) % Field<float>(hero, "currentDamage")));
		Assert.True(lives.Distinct().Count() > 2);
		Assert.True(WaitUntil(() => !first.gameObject.activeInHierarchy, 6f));
		Assert.True(heroLow < hero.maxLife);
		HashSet<string> seen = new HashSet<string>();
		float life = Life(hero);
		string[] all = { "Orc Crossbowman", "Goblin Rifleman", "Orc Shaman", "Fire Imp", "Frost Troll", "Orc Brute", "EnemyArrow(Clone)", "EnemyBolt(Clone)", "flash", "flame", "frozen", "stunned" };
		Assert.True(WaitUntil(() =>
		{
			List<EnemyController> now = Units();
			if (Life(hero) < life && now.Count == 1) seen.Add(now[0].name); // hurt by the one unit fighting
			life = Life(hero);
			if (now.Exists(e => e.muzzleFlash.isPlaying)) seen.Add("flash");
			if (now.Exists(e => e.fireParticle.isPlaying)) seen.Add("flame");
			if (Field<bool>(hero, "isFreezed")) seen.Add("frozen");
			if (Field<bool>(hero, "isStuned") && hero.stunObj.activeSelf) seen.Add("stunned");
			foreach (SpearProjectile s in Object.FindObjectsOfType(typeof(SpearProjectile))) if (!Field<bool>(s, "isMoving")) seen.Add(s.name); // stopped on a hit
			return seen.IsSupersetOf(all);
		}, 240f), string.Join(",", all.Except(seen)));
	}

	[Fact] // An ally costs its slot's gold, fights at its barracks level and waits its cooldown; short of gold nothing spawns; deaths are counted
	public void AllyIsDeployedForItsGoldAfterItsCooldown()
	{
		Role(1, 4);
		PlayerPrefs.SetInt("slot0Ally0_Level", 2);
		Menu();
		ToBattle(0);
		AllySpawner sp = Get<AllySpawner>("_PlayerSpawn");
		Click("Ally1");
		Assert.Equal(0, sp.unitCount);
		// The gold pickups are tapped while no enemy stands in the way.
		Assert.True(WaitUntil(() =>
		{
			if (Units().Count == 0) foreach (ItemCollider g in Pickups(ItemsKind.gold)) TapAt(g.gameObject);
			return LL.win_money >= 20;
		}, 90f));
		int gold = LL.win_money;
		Click("Ally1");
		Assert.Equal(1, sp.unitCount);
		Assert.Equal(gold - 10, LL.win_money);
		EnemyController ally = Units(true).Single();
		Assert.Equal("Swordsman", ally.name);
		Assert.Equal(160f, ally.maxLife);
		Assert.Equal(20f, ally.baseDamage);
		Assert.True(Vector3.Distance(Go("_PlayerSpawnPoint").transform.position, ally.transform.position) < 3f);
		Wait(0.5f);
		Assert.True(Get<UIFilledSprite>("Ally1").fillAmount > 0f);
		Click("Ally1");
		Assert.Equal(1, sp.unitCount);
		Wait(5f);
		Click("Ally1");
		Assert.Equal(2, sp.unitCount);
		Assert.Equal(gold - 20, LL.win_money);
		Hit(Units(true)[0], 1000f, UnitController.AttackType.Normal);
		Assert.Equal(1, sp.unitCount);
	}

	[Fact] // A tap moves the hero, a tap on an enemy targets it; skill 1 enters its cast mode, a tap casts it, then it cools down
	public void TapsMoveAndTargetAndASkillIsCastOnATappedEnemy()
	{
		Role(3, 6);
		// Goblins the ice spear cannot kill, so its freeze is seen.
		Assets.Goblin.GetComponent<EnemyController>().maxLife = 1000f;
		Menu();
		ToBattle(0);
		PlayerController p = Hero;
		TapGround(6f, 6f);
		Wait(3f);
		Assert.True(Vector3.Distance(new Vector3(6f, 0f, 6f), p.transform.position) < 1f);
		EnemyController enemy = null;
		Assert.True(WaitUntil(() => (enemy = Units().FirstOrDefault(e => e.transform.position.x < 30f)) != null, 20f));
		TapAt(enemy.gameObject);
		Assert.Same(enemy.transform, Field<Transform>(p, "attackTarget"));
		Assert.True(WaitUntil(() => Get<UIFilledSprite>("Progress Bar-Skill1").fillAmount == 0f, 20f));
		Click("Progress Bar-Skill1");
		Assert.Equal(RTSController.ControlState.Cast, Field<RTSController.ControlState>(Get<RTSController>("_Scripts"), "state"));
		TapAt(enemy.gameObject);
		Assert.Equal(RTSController.ControlState.Normal, Field<RTSController.ControlState>(Get<RTSController>("_Scripts"), "state"));
		Assert.True(WaitUntil(() => Field<bool>(enemy, "isFreezed"), 3f));
		Assert.True(WaitUntil(() => Get<UIFilledSprite>("Progress Bar-Skill1").fillAmount > 0.9f, 1f));
		for (int i = 0; i < 4; i++, Host.Frames(1)) Assert.False(((RTSSorceress)p).f1Color.enabled); // no ready flash while cooling down
		Click("Progress Bar-Skill1");
		Assert.Equal(RTSController.ControlState.Normal, Field<RTSController.ControlState>(Get<RTSController>("_Scripts"), "state"));
	}

	[Theory] // Area cast (arrow rain: stars fall, turn, vanish), the ranger's Cast1 clip (slow motion, camera, rapid fire,
	// the cast's arrow), instant nova (freezes around), heal mode, angel (invincible), the barbarian's storm (its only cast button)
	[InlineData(1, 3)]
	[InlineData(1, 2)]
	[InlineData(0, 1)]
	[InlineData(3, 2)]
	[InlineData(2, 1)]
	[InlineData(2, 3)]
	public void HeroSkillsTakeEffect(int hero, int skill)
	{
		Role(hero, 6);
		// For the nova, goblins it cannot kill, so its freeze is seen.
		if (hero == 3) Assets.Goblin.GetComponent<EnemyController>().maxLife = 1000f;
		Menu();
		ToBattle(0);
		PlayerController p = Hero;
		string button = "Progress Bar-Skill" + skill;
		Assert.True(WaitUntil(() => Get<UIFilledSprite>(button).fillAmount == 0f, 60f));
		EnemyController e = null;
		if (hero == 1 && skill == 2)
		{
			// The mirror plays the ranger's Cast1 clip; rapid fire brings the 0.6 s attack interval down to 0.4.
			Assert.Equal(0.6f, p.acd);
			Assert.True(WaitUntil(() => Field<Transform>(p, "attackTarget") != null, 30f));
			Vector3 cam = Camera.main.transform.position;
			Click(button);
			Assert.True(WaitUntil(() => Time.timeScale == 0.4f && Camera.main.transform.position != cam, 1f));
			Assert.True(WaitUntil(() => p.acd == 0.4f && Object.FindObjectsOfType(typeof(SpearProjectile)).Any(s => Field<DamageEffect>(s, "damage").bounty == 3), 3f));
		}
		else if (hero == 1)
		{
			Assert.True(WaitUntil(() => (e = Units().FirstOrDefault(u => u.transform.position.x < 25f)) != null, 30f));
			Click(button);
			TapAt(e.gameObject);
			RotateStar star = null;
			Assert.True(WaitUntil(() => (star = (RotateStar)Object.FindObjectOfType(typeof(RotateStar))) != null, 2f));
			float y = star.transform.eulerAngles.y;
			Wait(0.2f);
			Assert.NotEqual(y, star.transform.eulerAngles.y);
			Assert.True(WaitUntil(() => e.IsDead(), 4f));
			Assert.True(WaitUntil(() => Object.FindObjectOfType(typeof(RotateStar)) == null, 3f));
		}
		else if (hero == 3)
		{
			TapGround(30f, 0f);
			Assert.True(WaitUntil(() => (e = Units().FirstOrDefault(u => Vector3.Distance(u.transform.position, p.transform.position) < 2.5f)) != null, 30f));
			Click(button);
			Assert.True(WaitUntil(() => Field<bool>(e, "isFreezed"), 1.5f));
		}
		else if (hero == 0)
		{
			Assert.Null(Go("Progress Bar-Skill2") ?? Go("Progress Bar-Skill3"));
			Click(button);
			Assert.True(Get<UIFilledSprite>(button).fillAmount > 0.9f);
		}
		else if (skill == 1)
		{
			Hit(p, 200f, UnitController.AttackType.Normal);
			float life = Life(p);
			Click(button);
			TapAt(p.gameObject);
			Wait(1f);
			Assert.True(Life(p) > life + 60f);
		}
		else
		{
			Click(button);
			Wait(2f);
			Assert.True(Field<bool>(p, "invincible"));
			Transform shield = ((RotateParticle)Object.FindObjectOfType(typeof(RotateParticle))).transform;
			float z = shield.eulerAngles.z;
			Wait(0.2f);
			Assert.NotEqual(z, shield.eulerAngles.z);
			Hit(p, 100000f, UnitController.AttackType.Normal);
			Assert.Equal(p.maxLife, Life(p), 0);
		}
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact] // A tap collects a pickup and the popup counts it; at the end all but the hero piece are collected and credited;
	// the panel shows iron over silver with its icon, and both are credited
	public void LootIsCollectedByTapAndAtTheEnd()
	{
		Item silver = new Item();
		silver.kind = ItemsKind.silver_stone;
		silver.Item_value = 2;
		StrongRangerAtLevel4(silver);
		Assert.True(WaitUntil(() => Units().Count == 0 && Pickups(ItemsKind.gold).Length > 0, 60f));
		ItemCollider first = Pickups(ItemsKind.gold)[0];
		int value = first.item.Item_value;
		TapAt(first.gameObject);
		Assert.Equal(value, LL.win_money);
		Assert.Equal("x" + value, Get<UILabel>("Collect  Gold Panel/Label").text);
		Assert.DoesNotContain(first, Pickups(ItemsKind.gold));
		int gold = LL.GetComponent<DropItemManager>().loot.Where(i => i.kind == ItemsKind.gold).Sum(i => i.Item_value);
		int iron = LL.GetComponent<DropItemManager>().loot.Where(i => i.kind == ItemsKind.iron_stone).Sum(i => i.Item_value);
		Assert.True(WaitUntil(() => Time.timeScale == 0f, 120f));
		Assert.Equal(gold, LL.win_money);
		Assert.Equal(gold.ToString(), Get<UILabel>("Panel - Win/Gold - Panel/Label").text);
		Assert.Equal(iron.ToString(), Get<UILabel>("Panel - Win/Stone - Panel/Label").text);
		Assert.Equal(iron, Int("IronStone"));
		Assert.Equal(2, Int("SilverStone"));
		Assert.Same(Assets.Pickups.Single(i => i.item.kind == ItemsKind.iron_stone).item.Icon, Get<UITexture>("Panel - Win/Stone - Panel/Icon").mainTexture);
		Assert.Single(Pickups(ItemsKind.hero_piece));
		Assert.Empty(Pickups(ItemsKind.gold));
	}

	[Fact] // The hero's death fails the level: the failure panel, half the gold rounded up, no level gained
	public void HeroDeathFailsTheLevelWithHalfTheGold()
	{
		Role(1, 4);
		Menu();
		ToBattle(0);
		Assert.True(WaitUntil(() => Units().Count == 0 && Pickups(ItemsKind.gold).Length > 0, 60f));
		TapAt(Pickups(ItemsKind.gold)[0].gameObject);
		Hit(Hero, 100000f, UnitController.AttackType.Normal);
		Assert.True(Hero.IsDead());
		Wait(10f);
		Assert.Equal(0f, Go("Panel - Failure").transform.localPosition.x);
		Assert.Equal("8", Get<UILabel>("Panel - Failure/Gold - Panel/Label").text);
		Assert.Equal(8m, Gold);
		Assert.Equal(4, Int("slot0game_level"));
		Assert.Equal(0f, Time.timeScale);
		Click("Button - Retry");
		Wait(2f);
		Assert.Equal("Menu", Scene);
		Assert.Single(Object.FindObjectsOfType(typeof(Level_logic)));
	}

	[Fact] // The level 1 tutorial's steps to its win, its pointer, then the menu guide on the hero screen
	public void Level1TutorialLeadsToTheWinAndTheMenuGuide()
	{
		Role(0, 1);
		Menu();
		ToBattle();
		int gold = LL.GetComponent<DropItemManager>().loot.Where(i => i.kind == ItemsKind.gold).Sum(i => i.Item_value);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Get<TouchFliter>("_TouchFliter").canTouch);
		Assert.Equal("Button - Hero", LL.pl.transform.parent.name);
		Run("send \"Button - OK\" Sort");
		Assert.True(Time.timeScale == 1f && Get<TouchFliter>("_TouchFliter").canTouch);
		Click("Button - OK");
		for (int i = 1; i <= 3; i++)
		{
			Run("tapat Tutorial_Point" + i);
			Assert.True(WaitUntil(() => LL.currentStep == i + 2, 6f));
		}
		Assert.True(WaitUntil(() => Time.timeScale == 0f, 30f));
		Assert.Equal(6, LL.currentStep);
		Click("Button - OK");
		Assert.True(WaitUntil(() => Int("slot0game_level") == 2, 60f));
		Assert.Equal(0f, Go("Panel - Win").transform.localPosition.x);
		Assert.Equal(gold, (int)Gold);
		Assert.Equal(29, Go("Button - Hero").layer);
		Click("Button - Hero");
		Wait(3f);
		Assert.Equal(29, Go("Equip0").layer);
		Click("Equip1");
		Assert.False(UI.equipUpgradePanel.gameObject.activeSelf);
		Click("Equip0");
		Click("Panel - EquipUpgrade/Button - Upgrade");
		Assert.Equal(1, Int("slot0Hero0Armor0_Level"));
		Assert.Equal(256, Get<UICamera>("UI Root (2D)/Camera").eventReceiverMask.value);
	}

	[Theory] // Levels 2 (skill 1 steps) and 3 (ally steps) play through OK clicks and the pointed buttons to the win and its button to the menu
	[InlineData(0, 2, "Button - Barrack")]
	[InlineData(3, 3, "Button - Hero")]
	public void Level2And3TutorialsLeadToTheWin(int hero, int level, string next)
	{
		Role(hero, level);
		Menu();
		ToBattle(0);
		for (int t = 0; t < 120 && Int("slot0game_level") == level; t++)
		{
			Transform pointed = LL.pl.transform.parent;
			if (pointed && !pointed.name.StartsWith("Button")) Click(pointed.name);
			if (Go("Panel - Tutorial").transform.localPosition.x == 0f) Click("Button - OK");
			Wait(1f);
		}
		Assert.Equal(level + 1, Int("slot0game_level"));
		Assert.True(LL.currentStep > 2);
		Assert.True(WaitUntil(() => Go("Panel - Win").transform.localPosition.x == 0f, 7f));
		Click(next);
		Wait(3f);
		Assert.Equal("Menu", Scene);
	}

	[Fact] // Pause stops time and resume runs it; sound and music settings are kept; return goes to the menu
	public void PauseStopsTimeAndTheSoundSettingsAreKept()
	{
		Role(0, 6);
		Menu();
		ToBattle(0);
		PauseGame pg = Get<PauseGame>("Panel - Pause");
		Click("Panel - Pause/btn_pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.zero, pg.panel_pause.transform.localPosition);
		float t = Time.time;
		Wait(1f);
		Assert.Equal(t, Time.time);
		Click("Panel - Pause/btn_play");
		Assert.Equal(1f, Time.timeScale);
		Click("Panel - Pause/panel_pause/Button - Vol");
		Click("Panel - Pause/panel_pause/Button - Music");
		Assert.Equal(-1, Int("Play_audio"));
		Assert.Equal(-1, Int("Play_Sound"));
		Assert.True(pg.mute_vol.activeSelf && pg.mute_music.activeSelf);
		Assert.True(Camera.main.GetComponent<AudioSource>().mute);
		Run("pause true");
		Assert.Equal(0f, Time.timeScale);
		Click("Panel - Pause/panel_pause/Button - Return");
		Wait(2f);
		Assert.Equal("Menu", Scene);
		Assert.Equal(1f, Time.timeScale);
		Assert.Single(Object.FindObjectsOfType(typeof(Level_logic)));
		Assert.True(Camera.main.GetComponent<AudioSource>().mute);
		Assert.Equal(1f, UI.playButton.tweenFactor);
	}
}

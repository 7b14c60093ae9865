// The rules the battle and the menu rest on: waves, damage, freeze and stun, auras and buffs, level storage, the dialog mask.
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	static int Count(string name) { return Units().Count(e => e.name == name); }

	[Fact] // timed waves come while fewer than five enemies live; a killed wave brings the next; waves loop
	public void WavesComeTimedAndOnKillsAndLoop()
	{
		Role(0, 6);
		Menu();
		ToBattle(0);
		TapGround(4f, 25f);
		Wait(6f);
		Assert.Equal(4, Count("Goblin"));
		Wait(45f);
		Assert.Equal(6, Count("Goblin"));
		Assert.Equal(2, Count("Orc Archer"));
		Wait(46f);
		Assert.Equal(8, Units().Count);
		foreach (EnemyController e in Units()) Hit(e, 1000f, UnitController.AttackType.Hero, bounty: 2);
		Assert.Equal(16, LL.win_money);
		Wait(6f);
		Assert.Equal(4, Count("Goblin"));
		Assert.Equal(0, Count("Orc Archer"));
	}

	[Theory] // a hit costs damage times the table's factor (attack type by armour type) less the shield, never below 0
	[InlineData(false, UnitController.AttackType.Piercing, 20f, 28f)]
	[InlineData(true, UnitController.AttackType.Piercing, 20f, 4f)]
	[InlineData(true, UnitController.AttackType.Normal, 5f, 0f)]
	public void HitsCostTheTablesDamageLessTheShield(bool hero, UnitController.AttackType type, float damage, float loss)
	{
		Role(2, 4);
		PlayerPrefs.SetInt("slot0Hero2SecondWeapon_Level", 2);
		Menu();
		ToBattle(0);
		LL.win_money = 10;
		Click("Ally1");
		UnitController u = hero ? Hero : Units(true)[0];
		float life = Life(u);
		Hit(u, damage, type);
		Assert.Equal(loss, life - Life(u), 3);
	}

	[Theory] // freeze and stun exclude each other, the newest wins; a frozen unit stands still; both wear off
	[InlineData(false)]
	[InlineData(true)]
	public void FreezeAndStunExcludeEachOther(bool hero)
	{
		Role(0, 4);
		Menu();
		ToBattle(0);
		Assert.True(WaitUntil(() => Units().Count > 0, 3f));
		UnitController u = hero ? Hero : Units()[0];
		if (hero) TapGround(30f, 0f);
		Hit(u, 1f, UnitController.AttackType.Hero, freeze: 3f);
		Vector3 at = u.transform.position;
		Wait(0.5f);
		Assert.True(Field<bool>(u, "isFreezed") && !Field<bool>(u, "isStuned"));
		Assert.Equal(at, u.transform.position);
		Hit(u, 1f, UnitController.AttackType.Hero, stun: 3f);
		Assert.True(Field<bool>(u, "isStuned") && !Field<bool>(u, "isFreezed"));
		Wait(0.5f);
		Assert.Equal(at, u.transform.position);
		Hit(u, 1f, UnitController.AttackType.Hero, freeze: 1f);
		Assert.True(Field<bool>(u, "isFreezed") && !Field<bool>(u, "isStuned"));
		Wait(0.5f);
		Assert.Equal(at, u.transform.position);
		Wait(1f);
		Assert.False(Field<bool>(u, "isFreezed") || Field<bool>(u, "isStuned"));
	}

	[Theory] // auras: the ranger's raises a ranged ally's damage by 30%, the paladin's an ally's shield by 5
	[InlineData(1, 1)]
	[InlineData(2, 0)]
	public void HeroAurasRaiseAlliesDamageOrArmour(int hero, int ally)
	{
		Role(hero, 6);
		Menu();
		ToBattle(ally);
		LL.win_money = 100;
		Click("Ally1");
		Wait(1f);
		EnemyController a = Units(true).Single();
		if (hero == 1) Assert.Equal(a.baseDamage * 1.3f, Field<float>(a, "currentDamage"), 3);
		else Assert.Equal(a.baseShield + 5f, Field<float>(a, "currentShield"), 3);
	}

	[Theory] // an ally meeting foes near a hero asks it: the sorceress grants ice shield, the barbarian bloodlust, the paladin revives
	[InlineData(3)]
	[InlineData(0)]
	[InlineData(2)]
	public void AlliesNearAHeroGetItsHelp(int hero)
	{
		Role(hero, 6);
		Menu();
		ToBattle(0);
		LL.win_money = 100;
		Wait(20f);
		Click("Ally1");
		TapGround(18f, 0f);
		EnemyController a = Units(true).Single();
		if (hero == 2)
		{
			Wait(6f);
			Hit(a, 10000f, UnitController.AttackType.Hero);
			Assert.True(a.IsDead());
			Assert.True(WaitUntil(() => !a.IsDead(), 5f));
			Assert.Equal(1, Get<AllySpawner>("_PlayerSpawn").unitCount);
		}
		else
		{
			if (hero == 3) Assert.True(WaitUntil(() => Field<float>(a, "currentShield") == a.baseShield + 20f, 20f));
			else Assert.True(WaitUntil(() => Mathf.Abs(Field<float>(a, "currentDamage") - a.baseDamage * 1.3f) < 0.01f, 20f));
		}
	}

	[Theory] // a saved level past the last is clamped to it; a missing one starts at 1 and is saved
	[InlineData(99, 6)]
	[InlineData(0, 1)]
	public void SavedLevelIsClampedAndDefaultsTo1(int saved, int level)
	{
		Role(0, saved);
		Menu();
		Assert.Equal(level, LL.level);
		Assert.Equal("Level" + level + "_desc", UI.ready_desc.text);
		Assert.Equal(saved == 0 ? 1 : saved, Int("slot0game_level"));
	}

	[Fact] // a slot with no saved level starts at 1 there, not in the active slot; with no active slot, slot 0 is read
	public void EachSlotKeepsItsOwnLevel()
	{
		Role(1, 5, slot: 1);
		Menu();
		Assert.Equal(5, LL.level);
		Assert.Equal(5, Int("slot1game_level"));
		Assert.Equal(1, Int("slot0game_level"));
		PlayerPrefs.SetInt("slot0game_level", 3);
		PlayerPrefs.DeleteKey("slot");
		Assert.Equal(3, UI.levelManager.GetCurrentLevel());
		Assert.Equal(3, Int("slot0game_level"));
	}

	[Fact] // an untargeted spear hits the first unit it touches, once: spent, or on a collider outside a unit, it hits nothing
	public void ASpearHitsOneUnitOnce()
	{
		Role(0, 6);
		Menu();
		ToBattle(0);
		Assert.True(WaitUntil(() => Units().Count >= 2, 10f));
		EnemyController a = Units()[0], b = Units()[1];
		float lifeA = Life(a), lifeB = Life(b);
		GameObject wall = Make.Go("Wall", null, 50f, 0f, 50f);
		Make.Box(wall, Assets.FoeHit, Vector3.one, false);
		SpearProjectile stray = PoolManager.Pools["Magic"].Spawn(Assets.ArrowF, wall.transform.position, Quaternion.identity).GetComponent<SpearProjectile>();
		stray.SetDamage(new DamageEffect(10f, UnitController.AttackType.Normal));
		Host.Frames(2);
		Assert.False(Logged("Exception"));
		Assert.True(Field<bool>(stray, "isMoving"));
		SpearProjectile sp = PoolManager.Pools["Magic"].Spawn(Assets.ArrowF, a.transform.position + new Vector3(0f, 1f, 0f), Quaternion.identity).GetComponent<SpearProjectile>();
		sp.SetDamage(new DamageEffect(10f, UnitController.AttackType.Normal));
		Host.Frames(2);
		Assert.True(Life(a) < lifeA);
		Assert.False(Field<bool>(sp, "isMoving"));
		b.transform.position = sp.transform.position - new Vector3(0f, 1f, 0f);
		Host.Frames(2);
		Assert.Equal(lifeB, Life(b));
	}

	[Fact] // the mask counts stacked dialogs: the second moves it forward, closing it steps back, the last hides it
	public void MaskCountsStackedDialogs()
	{
		Role(0, 5);
		Menu(GotoType.hero);
		Click("Equip0");
		Assert.True(UI.maskLayer.activeSelf);
		Assert.Equal(-5f, UI.maskLayer.transform.localPosition.z);
		Click("Panel - EquipUpgrade/Button - Upgrade");
		Assert.Equal(-7f, UI.maskLayer.transform.localPosition.z);
		Click("Button - No");
		Assert.Equal(-5f, UI.maskLayer.transform.localPosition.z);
		Assert.True(UI.maskLayer.activeSelf);
		Click("Panel - EquipUpgrade/Button - Close");
		Assert.False(UI.maskLayer.activeSelf);
	}
}

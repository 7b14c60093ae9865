// The menu (UIControl and its helpers), driven by the clicks its buttons send.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact] // A new player picks a hero, names the role; the slot, name and hero are saved, the level loads and the
	// return tweens take the picker out and bring the login panels in
	public void FirstRoleIsSavedAndItsLevelLoads()
	{
		Menu();
		Assert.Null(Go("Hero2") ?? Go("Hero3"));
		Click("Hero0");
		Wait(1f);
		HeroIntroduce hi = UI.hero_introduce;
		Assert.True(hi.btn_select.activeSelf);
		Assert.False(hi.btn_unlock.activeSelf);
		Assert.Same(UI.heroesData.heroes[0].skills[4].icon, hi.skill4_icon.mainTexture);
		Click("Button - Select");
		Assert.Equal(0f, UI.RoleNamePanel.transform.localPosition.x);
		Run("type \"Input - Name\" Arthur");
		Click("Button - Create");
		Wait(1f);
		Assert.Equal(1, Int("slot"));
		Assert.Equal("Arthur", PlayerPrefs.GetString("slot0name"));
		Assert.Equal(1, Int("slot0hero"));
		Assert.Equal(1, Get<Level_logic>("Level_logic").level);
		Assert.Equal(1024f, UI.RoleNamePanel.transform.localPosition.x);
		Assert.Equal(1f, UI.lLogin.tweenFactor);
		Assert.Equal(2000f, Go("Panel - SelectHero").transform.localPosition.x);
	}

	[Fact] // CreateRole refuses an empty name: nothing saved, the name panel stays
	public void EmptyRoleNameSavesNothing()
	{
		Menu();
		Click("Hero1");
		Wait(1f);
		Click("Button - Select");
		Click("Button - Create");
		Wait(1f);
		Assert.False(PlayerPrefs.HasKey("slot"));
		Assert.False(PlayerPrefs.HasKey("slot0hero"));
		Assert.Equal(0f, UI.RoleNamePanel.transform.localPosition.x);
		Assert.Null(Go("Level_logic"));
	}

	[Fact] // Another slot is previewed, CR_return goes back, delete with confirm clears it
	public void AnotherSlotIsPreviewedAndDeletedAfterConfirm()
	{
		Role(1, 3, slot: 1);
		Role(0, 2);
		Menu();
		ChoiceSlot s1 = Get<ChoiceSlot>("Slot1");
		Assert.Equal("Role1", s1.name.text);
		Assert.True(Get<UICheckbox>("Slot0").isChecked);
		Click("Slot1");
		Assert.True(UI.delete_slot.activeSelf);
		Assert.Equal("3", UI.level_select_role.text);
		Assert.True(Go("Model - Ranger").activeSelf);
		Click("Button - CR_Return");
		Assert.True(Go("Model - Barbarian").activeSelf);
		Assert.Null(Go("Model - Ranger"));
		Click("Button - Delete");
		Assert.True(UI.confirm_panel.activeSelf);
		Click("Button - Yes");
		Assert.False(UI.confirm_panel.activeSelf);
		Assert.False(PlayerPrefs.HasKey("slot1hero"));
		Assert.False(PlayerPrefs.HasKey("slot1game_level"));
		Assert.True(s1.null_img.activeSelf);
		Assert.Equal(1, Int("slot0hero"));
	}

	[Fact] // DeleteSlotData keeps the active slot; No deletes nothing
	public void ActiveSlotAndACancelledDeleteKeepTheirData()
	{
		Role(1, 3, slot: 1);
		Role(0, 2);
		Menu();
		Click("Slot1");
		Click("Button - Delete");
		Click("Button - No");
		Assert.Equal(2, Int("slot1hero"));
		Assert.False(UI.maskLayer.activeSelf);
		Click("Slot0");
		Assert.False(UI.delete_slot.activeSelf);
		Send("ReadyDeleteSlotData");
		Click("Button - Yes");
		Assert.Equal(1, Int("slot0hero"));
		Assert.Equal("Role0", PlayerPrefs.GetString("slot0name"));
	}

	[Fact] // an empty slot opens the hero picker; a role made while one is active starts at level 4
	public void EmptySlotMakesASecondRoleAtLevel4()
	{
		Role(0, 2);
		Menu();
		Click("Slot2");
		Click("Hero1");
		Wait(1f);
		Click("Button - Select");
		Run("type \"Input - Name\" Robin");
		Click("Button - Create");
		Wait(1f);
		Assert.Equal(3, Int("slot"));
		Assert.Equal(2, Int("slot2hero"));
		Assert.Equal(4, Int("slot2game_level"));
		Assert.Equal(2, Int("slot0game_level"));
		Assert.Equal(4, Get<Level_logic>("Level_logic").level);
	}

	[Fact] // EquipUpgrade shows the price, pays gold and stones, raises the level, redraws the item and model; the
	// next level's two stone kinds fill both boxes, iron first
	public void EquipUpgradePaysGoldAndStonesAndRaisesTheArmour()
	{
		Role(0, 5, gold: 500, stones: 5);
		Menu(GotoType.hero);
		Assert.Null(Go("Equip5"));
		Click("Equip0");
		EquipUpgrade p = UI.equipUpgradePanel;
		Assert.True(p.gameObject.activeSelf);
		Assert.Equal("100", p.money.text);
		Assert.Equal("120", p.n_value.text);
		Assert.Equal("1", p.stone_num.text);
		Assert.True(p.icon_iron.activeSelf);
		Assert.False(p.stone_box_2.activeSelf);
		Click("Panel - EquipUpgrade/Button - Upgrade");
		Assert.Equal(1, Int("slot0Hero0Armor0_Level"));
		Assert.Equal(400m, Gold);
		Assert.Equal(4, Int("IronStone"));
		Assert.Equal("400", UI.gold.text);
		Wait(6f);
		Assert.False(p.gameObject.activeSelf);
		EquipUIItem e = Get<EquipUIItem>("Equip0");
		Assert.True(e.levelIcon[0].isChecked);
		Assert.Equal("120", e.value.text);
		Assert.Equal("420", UI.health_num.text);
		ModelControl m = UI.heroesData.heroes[0].model;
		Assert.True(m.heads[1].activeSelf);
		Assert.False(m.heads[0].activeSelf);
		Click("Equip0");
		Assert.Equal("2", p.stone_num.text);
		Assert.True(p.icon_silver_2.activeSelf);
		Assert.Equal("1", p.stone_num_2.text);
		Assert.False(p.icon_gold.activeSelf || p.icon_gold_2.activeSelf || p.icon_silver.activeSelf);
	}

	[Fact] // without the menu guide started (level 4 after a level 4 start), a dialog's click moves no guide and the dialog opens
	public void MenuGuideNotStartedLeavesTheDialogsAlone()
	{
		Role(0, 4, gold: 500, stones: 5);
		PlayerPrefs.SetInt("slot0game_prelevel", 4);
		Menu(GotoType.hero);
		Click("Equip0");
		Assert.True(UI.equipUpgradePanel.gameObject.activeSelf);
		Assert.False(Logged("Exception"));
	}

	[Fact] // EquipUpgrade short of one stone kind: the level, the gold and the other stones stay and the message says so
	public void UpgradeShortOfStonesKeepsTheLevelAndSaysSo()
	{
		Role(0, 5, gold: 500);
		PlayerPrefs.SetInt("slot0Hero0Armor1_Level", 1);
		PlayerPrefs.SetInt("IronStone", 5);
		Menu(GotoType.hero);
		Click("Equip1");
		Click("Panel - EquipUpgrade/Button - Upgrade");
		Wait(1f);
		Assert.Equal(1, Int("slot0Hero0Armor1_Level"));
		Assert.Equal(500m, Gold);
		Assert.Equal(5, Int("IronStone"));
		Assert.True(UI.message_panel.activeSelf);
		Assert.Equal("NoStone", UI.message_panel.transform.Find("Label - title").GetComponent<UILabel>().text);
		Click("Button - OK");
		Assert.False(UI.message_panel.activeSelf);
		Assert.True(UI.equipUpgradePanel.gameObject.activeSelf);
	}

	[Fact] // EquipUpgrade short of gold offers the store; yes closes the dialog and opens the store
	public void UpgradeShortOfGoldOffersTheStore()
	{
		Role(0, 5, stones: 5);
		Menu(GotoType.hero);
		Click("Equip4");
		Assert.Equal("32", UI.equipUpgradePanel.n_value.text);
		Click("Panel - EquipUpgrade/Button - Upgrade");
		Assert.True(UI.confirm_panel.activeSelf);
		Assert.Equal("NoGold", UI.confirm_panel.transform.Find("Label - title").GetComponent<UILabel>().text);
		Assert.False(PlayerPrefs.HasKey("slot0Hero0PrimaryWeapon_Level"));
		Assert.Equal(5, Int("IronStone"));
		Click("Button - Yes");
		Assert.False(UI.equipUpgradePanel.gameObject.activeSelf);
		Assert.True(UI.btn_store.GetComponent<UICheckbox>().isChecked);
		Assert.False(UI.maskLayer.activeSelf);
		Wait(1.5f);
		Assert.Equal(Vector3.zero, UI.shop.transform.localPosition);
	}

	[Fact] // at the top level the upgrade button is off and no dialog opens
	public void TopLevelArmourCannotBeUpgraded()
	{
		Role(0, 5, gold: 5000, stones: 10);
		PlayerPrefs.SetInt("slot0Hero0Armor2_Level", 5);
		Menu(GotoType.hero);
		Assert.True(Get<EquipUIItem>("Equip2").levelIcon.All(c => c.isChecked));
		Click("Equip2");
		Assert.False(UI.equipUpgradePanel.btn_upgrade.GetComponent<UIButton>().isEnabled);
		Assert.False(UI.equipUpgradePanel.gameObject.activeSelf);
		Assert.False(UI.maskLayer.activeSelf);
	}

	[Fact] // A skill's click shows it, SkillUpgrade raises it; a locked skill is shown locked and stays
	public void SkillUpgradeRaisesAnUnlockedSkillOnly()
	{
		Role(1, 5);
		Menu(GotoType.hero);
		Click("Tab - Skill");
		Click("Skill1");
		SkillUpgradePanel p = UI.skillUpgradePanel;
		Assert.True(p.gameObject.activeSelf);
		Assert.False(p.lock_icon.gameObject.activeSelf);
		Click("Panel - SkillUpgrade/Button - Upgrade");
		Assert.Equal(1, Int("slot0Hero1Skill1_Level"));
		Assert.Equal("2", Get<SkillItem>("Skill1").level.text);
		Click("Panel - SkillUpgrade/Button - Close");
		Assert.False(UI.maskLayer.activeSelf);
		Click("Skill5");
		Assert.True(p.lock_icon.gameObject.activeSelf);
		Click("Panel - SkillUpgrade/Button - Upgrade");
		Assert.Equal(0, Int("slot0Hero1Skill5_Level"));
	}

	[Theory] // skills unlock at their unlock level (none in the level 1 tutorial), allies only once past it
	[InlineData(1, "000000", "000")]
	[InlineData(3, "110000", "100")]
	public void SkillsAndAlliesUnlockByLevel(int level, string skills, string allies)
	{
		Role(0, level);
		Menu();
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(skills[i] == '1', Get<SkillItem>("Skill" + i).status1.activeSelf);
		}
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(allies[i] == '1', Get<AllyItem>("Ally" + i).status1.activeSelf);
			Assert.Equal(allies[i] == '1', Go("SelectAlly" + i) != null);
		}
		Click("Ally2/Icon");
		Assert.Equal(allies[2] == '1', UI.allyUpgradePanel.gameObject.activeSelf);
	}

	[Fact] // An ally is shown and upgraded for its gold
	public void AllyUpgradePaysGoldAndRaisesTheAlly()
	{
		Role(0, 5, gold: 150);
		Menu(GotoType.barrack);
		Click("Ally0/Icon");
		AllyUpgrade p = UI.allyUpgradePanel;
		Assert.True(p.gameObject.activeSelf);
		Assert.Equal("120", p.current1.text);
		Assert.Equal("140", p.next1.text);
		Click("Panel - AllyUpgrade/Button - Upgrade");
		Assert.Equal(1, Int("slot0Ally0_Level"));
		Assert.Equal(50m, Gold);
		Assert.Equal("50", UI.gold.text);
		Assert.False(p.gameObject.activeSelf);
		Assert.Equal("Level 3", Get<AllyItem>("Ally0").level.GetComponent<UILabel>().text);
	}

	[Fact] // AllyUpgrade short of gold changes nothing; at the top level the button is off
	public void AllyUpgradeShortOfGoldOrAtTheTopChangesNothing()
	{
		Role(0, 5, gold: 50);
		PlayerPrefs.SetInt("slot0Ally1_Level", 2);
		Menu(GotoType.barrack);
		Click("Ally0/Icon");
		Click("Panel - AllyUpgrade/Button - Upgrade");
		Assert.Equal(0, Int("slot0Ally0_Level"));
		Assert.Equal(50m, Gold);
		Assert.True(UI.allyUpgradePanel.gameObject.activeSelf);
		Click("Panel - AllyUpgrade/Button - Close");
		Click("Ally1/Icon");
		Assert.False(UI.allyUpgradePanel.upgradeBtn.isEnabled);
		Assert.Equal("Level full", Get<AllyItem>("Ally1").level.GetComponent<UILabel>().text);
	}

	[Fact] // The hero screen opens as remembered, its three tabs switch, the camera slides, credits show and hide
	public void HeroScreenTabsCameraAndCredits()
	{
		Role(0, 5);
		Menu(GotoType.hero);
		Assert.True(UI.btn_hero.isChecked);
		Assert.Equal(1f, UI.heroPanel.tweenFactor);
		Assert.Equal(4f, Go("Camera_3D").transform.position.x, 2);
		Click("Tab - Skill");
		Assert.Equal(0f, UI.skillPanel.transform.localPosition.x);
		Click("Tab - Attribute");
		Assert.Equal(0f, UI.attributePanel.transform.localPosition.x);
		Assert.Equal(1000f, UI.skillPanel.transform.localPosition.x);
		Click("Tab - Equip");
		Assert.Equal(0f, UI.equipPanel.transform.localPosition.x);
		Assert.Equal(1000f, UI.attributePanel.transform.localPosition.x);
		Click("Button - Credits");
		Assert.True(UI.credites_panel.activeSelf && UI.maskLayer.activeSelf);
		Click("Panel - Credits/Button - Close");
		Assert.False(UI.credites_panel.activeSelf || UI.maskLayer.activeSelf);
	}

	[Fact] // A tab's click opens its screen, slides the 3D camera (CameraControl) and checks it; a drag spins the model;
	// the store button stays checked when clicked again (CheckedButton)
	public void TabsSlideTheCameraAndADragSpinsTheModel()
	{
		Role(0, 5);
		Menu();
		Click("Tab - Barrack");
		Wait(1.5f);
		Assert.Equal(8f, Go("Camera_3D").transform.position.x, 2);
		Assert.True(UI.btn_barrack.isChecked);
		Assert.Equal(1f, UI.barrackPanel.tweenFactor);
		Click("Tab - Main"); // ShowMain leaves the camera: only the tab's CameraControl slides it back
		Wait(1.5f);
		Assert.Equal(0f, Go("Camera_3D").transform.position.x, 2);
		Run("drag \"Panel - Spin\" -10");
		Assert.Equal(5f, Go("Heroes").transform.localEulerAngles.y, 2);
		Click("Button - Store");
		Click("Button - Store");
		Assert.True(UI.btn_store.GetComponent<UICheckbox>().isChecked);
	}

	[Theory] // initUI opens the screen TransformControl remembers
	[InlineData(GotoType.main)]
	[InlineData(GotoType.shop)]
	[InlineData(GotoType.nextSet)]
	public void MenuOpensTheRememberedScreen(GotoType screen)
	{
		Role(0, 5);
		Menu(screen);
		float camX = Go("Camera_3D").transform.position.x;
		switch (screen)
		{
		case GotoType.main:
			Assert.Equal(1f, UI.playButton.tweenFactor);
			Assert.Equal(0f, camX);
			break;
		case GotoType.shop:
			Assert.True(UI.btn_store.GetComponent<UICheckbox>().isChecked);
			Assert.Equal(Vector3.zero, UI.shop.transform.localPosition);
			break;
		case GotoType.nextSet:
			Assert.Equal(Vector3.zero, UI.ready.transform.localPosition);
			Assert.Equal(Vector3.zero, UI.ready_titilePanel.transform.localPosition);
			break;
		}
	}

	[Fact] // The briefing and enemy gallery, no launch without an ally, then launch with the chosen ally
	public void ReadyPagesBriefAndLaunchWithTheChosenAlly()
	{
		Role(1, 4);
		Menu();
		Click("Button - Play");
		Wait(0.5f);
		Assert.Equal(Vector3.zero, UI.ready_titilePanel.transform.localPosition);
		Assert.Equal("Level_Objective_KillBoss", UI.ready_objective.text);
		Assert.Equal("Level4_desc", UI.ready_desc.text);
		string[] kinds = Go("Gallery").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
		Assert.Equal(new[] { "Goblin", "Orc Archer", "BOSS" }, kinds);
		Click("Panel - Ready/Button - Next");
		Wait(0.5f);
		Click("Panel - Ready/Button - Next");
		Wait(4f);
		Assert.Equal("Menu", Scene);
		Click("SelectAlly1/Icon");
		Assert.True(UI.selectedAllyPanel.items[0].used);
		Click("Panel - Ready/Button - Next");
		Wait(4f);
		Assert.Equal("Demo1", Scene);
		Assert.Equal("1,-1,-1,-1", PlayerPrefs.GetString("Ready_Selected_Ally"));
		AllySpawner sp = Get<AllySpawner>("_PlayerSpawn");
		Assert.Equal("Bowman", sp.ally1.name);
		Assert.Equal(15, sp.gold1);
		Assert.Null(sp.ally2);
		Assert.Equal(4, Get<Level_logic>("Level_logic").level);
		Assert.NotNull(Go("_EnemySpawn"));
	}

	[Fact] // Ready_SelectAlly refuses unknown, duplicate and over-full picks; InitReady restores; removal packs slots
	public void AllyChoiceRefusesBadPicksAndPacksOnRemove()
	{
		Role(0, 6);
		PlayerPrefs.SetString("Ready_Selected_Ally", "2,-1,0,-1");
		Menu();
		Ready_SelectedAllyPanel p = UI.selectedAllyPanel;
		Assert.Equal(new[] { 2, 0, -1, -1 }, p.selectedAlly);
		Assert.Equal(Color.gray, Get<AllyItem>("SelectAlly2").icon.color);
		Send("Ready_SelectAlly", "0");
		Send("Ready_SelectAlly", "7");
		Assert.Equal(new[] { 2, 0, -1, -1 }, p.selectedAlly);
		Send("Ready_SelectAlly", "1"); // the panel's two slots are full
		Assert.Equal(new[] { 2, 0, -1, -1 }, p.selectedAlly);
		Click("Chosen0/btn_remove");
		Assert.Equal(new[] { 0, -1, -1, -1 }, p.selectedAlly);
		Send("Ready_SelectAlly", "1");
		Assert.Equal(new[] { 0, 1, -1, -1 }, p.selectedAlly);
		Assert.Equal(new[] { true, true, false, false }, p.items.Select(i => i.used));
		Assert.Equal(new[] { true, true, false, false }, p.items.Select(i => i.btn_remove.activeSelf));
		Assert.Equal(new[] { 0, 1 }, UI.selected_Allies.Cast<Ally>().Select(a => a.id));
		Assert.Equal(Color.white, Get<AllyItem>("SelectAlly2").icon.color);
	}

	[Fact] // The store lists the coin packs and hero prices; purchases end unpaid; restore finds nothing
	public void StoreListsPacksAndPurchasesEndUnpaid()
	{
		Role(0, 4);
		Money.Gem = 7;
		Menu(GotoType.shop);
		Assert.Equal("7", UI.gem.text);
		GoldItem[] packs = UI.gold_parent.GetComponentsInChildren<GoldItem>();
		Assert.Equal(new[] { "Gold 1000", "Gold 6000", "Gold 15000" }, packs.Select(g => g.title.text));
		Assert.Equal("$0.99", packs[0].price.text);
		Click(packs[0].name);
		Assert.Equal(0m, Gold);
		Assert.False(UI.waiting_shopping_panel.activeSelf || UI.maskLayer.activeSelf);
		Assert.True(Logged("Purchase failed: gold_pack_1"));
		Click("Hero2");
		Wait(1f);
		Assert.True(UI.hero_introduce.btn_unlock.activeSelf);
		Assert.False(UI.hero_introduce.btn_select.activeSelf);
		Assert.Equal("$1.99", UI.hero_introduce.price.text);
		Click("Button - Unlock");
		Assert.Equal(0, Int("Hero2_Status"));
		Assert.False(UI.waiting_shopping_panel.activeSelf || UI.maskLayer.activeSelf);
		Click("Button - Restore");
		Assert.True(Logged("Transactions restored."));
		Assert.Equal(0, Int("Hero2_Status"));
	}

	[Fact] // a purchase that pays (the test's own switch): coins credited, the store hero unlocked
	public void PaidPurchasesCreditCoinsAndUnlockTheHero()
	{
		Unibiller.SetPaysForTest(true);
		Role(0, 4);
		Menu(GotoType.shop);
		Click(UI.gold_parent.GetComponentsInChildren<GoldItem>()[1].name);
		Assert.Equal(6000m, Gold);
		Assert.Equal("6000", UI.gold.text);
		Click("Hero3");
		Wait(1f);
		Click("Button - Unlock");
		Assert.Equal(1, Int("Hero3_Status"));
		Assert.Equal(0f, UI.RoleNamePanel.transform.localPosition.x);
		Assert.False(UI.waiting_shopping_panel.activeSelf);
	}

	[Theory] // SetScreenSize: a screen narrower than 3:2 gets the taller UI height
	[InlineData(1024, 768, 768)]
	[InlineData(960, 640, 640)]
	public void UiHeightFollowsTheScreenShape(int w, int h, int height)
	{
		Run("screen " + w + " " + h);
		Menu();
		Assert.Equal(height, Get<UIRoot>("UI Root (2D)").manualHeight);
	}

	[Fact] // L grants 1000 gold and 10 of each stone, K wipes the data and reloads; only in a debug build
	public void DebugKeysGrantAndWipeOnlyInADebugBuild()
	{
		Role(0, 5);
		Menu();
		Run("key L");
		Assert.Equal(1000m, Gold);
		Assert.Equal(new[] { 10, 10, 10 }, new[] { Int("IronStone"), Int("SilverStone"), Int("GoldStone") });
		UnityEngine.Debug.isDebugBuild = false;
		Run("key L");
		Run("key K");
		Wait(0.5f);
		Assert.Equal(1000m, Gold);
		Assert.Equal(1, Int("slot"));
		UnityEngine.Debug.isDebugBuild = true;
		Run("key K");
		Wait(1f);
		Assert.Equal("Menu", Scene);
		Assert.False(PlayerPrefs.HasKey("slot") || PlayerPrefs.HasKey("slot0name"));
		Assert.Equal(0m, Gold);
		Assert.Null(Go("Level_logic"));
	}

	[Theory] // The menu requests and shows the ad, starts Chartboost, and logs UniRate from level 5
	[InlineData(4, false)]
	[InlineData(5, true)]
	public void MenuShowsTheAdAndLogsRatingFromLevel5(int level, bool rated)
	{
		Role(0, level);
		Menu();
		Assert.True(OpenClikManager.instance.showing);
		Assert.True(Logged("OpenClik: request tablet"));
		Assert.True(Logged("Chartboost: init"));
		Assert.Equal(rated, Logged("UniRate"));
	}
}

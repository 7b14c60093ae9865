// The Menu scene: UIControl on "UI Root (2D)" with its panels and helpers, the game data (heroes, allies, levels),
// the 3D hero models, the enemy gallery, the ally pool and spawner that the battle keeps.
using UnityEngine;

public static class MenuScene
{
	/// <summary>
	/// Indexed by hero id; these names prefix every hero texture, e.g. "Ranger_skill2".
	/// </summary>
	static readonly string[] heroNames = { "Barbarian", "Ranger", "Paladin", "Sorceress" };
	/// <summary>
	/// Assigned at the start of Build and read by Btn and the other helpers, so none of them may
	/// run before it is set.
	/// </summary>
	static UIControl ui;

	public static void Build()
	{
		// Both cameras slide 8 along x between their start and end; the enemy camera runs the same
		// path 50 higher, where the Gallery stands.
		GameObject cam3d = Make.Go("Camera_3D", null, 0f, 1.5f, -6f);
		cam3d.tag = "MainCamera";
		cam3d.AddComponent<Camera>();
		cam3d.AddComponent<AudioSource>();
		CameraController cc = cam3d.AddComponent<CameraController>();
		cc.startPosition = cam3d.transform.position;
		cc.endPosition = new Vector3(8f, 1.5f, -6f);
		GameObject ecam = Make.Go("Camera - Enemies", null, 0f, 51.5f, -6f);
		ecam.AddComponent<Camera>();
		CameraController ecc = ecam.AddComponent<CameraController>();
		ecc.startPosition = ecam.transform.position;
		ecc.endPosition = new Vector3(8f, 51.5f, -6f);
		Make.Go("Gallery", null, 6f, 50f, 0f);
		Make.Go("InitUnibill").AddComponent<InitUnibill>();
		// The ally pool and spawner are built in the menu; BattleScene looks _PlayerSpawn up by
		// name.
		Make.Go("_PlayerPool").AddComponent<SpawnPool>().poolName = "Ally";
		AllySpawner spawner = Make.Go("_PlayerSpawn").AddComponent<AllySpawner>();

		Transform root = Scenes.UIRoot("UI Root (2D)");
		ui = root.gameObject.AddComponent<UIControl>();
		// GameData holds the managers, and each one is reached through a field of UIControl.
		GameObject data = Make.Go("GameData");
		ui.heroesData = data.AddComponent<HeroesManager>();
		ui.allyData = data.AddComponent<AllysManager>();
		ui.levelManager = data.AddComponent<LevelManager>();
		ui.enemyManager = data.AddComponent<EnemyManager>();
		ui.ready_data = data.AddComponent<Ready>();
		ui.stone = data.AddComponent<Stone>();
		ui.ally_spawner = spawner;
		ui.cameraController = cc;
		ui.camera_enemies_kind = ecc;
		ui.enemyNamePrefab = Assets.EnemyName;
		ui.prefab_gold = Assets.GoldItemPrefab;
		// One empty Level per scene level.
		ui.levelManager.levels = new Level[Scenes.LevelCount];
		for (int i = 0; i < Scenes.LevelCount; i++)
		{
			ui.levelManager.levels[i] = new Level();
		}
		// Heroes must run before the picker below reads heroesData.heroes, and Allies must run
		// before the barracks loop reads allyData.allies.
		GameObject models = Make.Go("Heroes");
		Heroes(models);
		Allies();

		// Main screen and the ready pages.
		GameObject play = Btn("Button - Play", root, "Next");
		// Play, Next and Back each get a collider, kept by UIControl, beside their position tween.
		ui.btn_play_coll = play.AddComponent<BoxCollider>();
		ui.playButton = Make.Tween<TweenPosition>(play);
		// The ready page and its title panel are built at x 2000, away from the centre.
		ui.ready = Make.Go("Panel - Ready", root, 2000f, 0f, 0f);
		GameObject next = Btn("Button - Next", ui.ready.transform, "Next");
		ui.btn_next_coll = next.AddComponent<BoxCollider>();
		ui.nextButton = Make.Tween<TweenPosition>(next);
		GameObject back = Btn("Button - Back", ui.ready.transform, "Back");
		ui.btn_back_coll = back.AddComponent<BoxCollider>();
		ui.backButton = Make.Tween<TweenPosition>(back);
		ui.ready_titilePanel = Make.Go("Panel - ReadyTitle", root, 2000f, 0f, 0f);
		ui.ready_titile = Make.Add<UILabel>("Label - title", ui.ready_titilePanel.transform);
		ui.ready_objective = Make.Add<UILabel>("Label - objective", ui.ready_titilePanel.transform);
		ui.ready_desc = Make.Add<UILabel>("Label - desc", ui.ready_titilePanel.transform);

		// Ally choice for the battle: the list of allies and the chosen slots.
		GameObject select = Make.Go("Panel - SelectAlly", root);
		ui.selectAllyPanel = select;
		Make.Tween<TweenPosition>(select);
		Transform grid = Make.Go("Grid", select.transform).AddComponent<UIGrid>().transform;
		Ready_SelectedAllyPanel chosen = Make.Go("Panel - SelectedAllies", select.transform).AddComponent<Ready_SelectedAllyPanel>();
		ui.selectedAllyPanel = chosen;
		// Four chosen slots are built while slotNum is 2. Each slot's remove button starts hidden
		// and sends OnClickRemove to its own slot.
		chosen.slotNum = 2;
		chosen.border = Make.Tex("border");
		chosen.items = new Ready_SelectedAllyItem[4];
		for (int i = 0; i < 4; i++)
		{
			Ready_SelectedAllyItem item = Make.Add<Ready_SelectedAllyItem>("Chosen" + i, chosen.transform);
			item.id = i;
			item.manager = ui;
			item.btn_remove.SetActive(false);
			Assets.Button(item.btn_remove, item.gameObject, "OnClickRemove");
			chosen.items[i] = item;
		}

		// Barracks: the allies' grid and the ally upgrade dialog.
		ui.barrackPanel = Make.Tween<TweenPosition>(Make.Go("Panel - Barrack", root));
		ui.grids = Make.Go("Grid", ui.barrackPanel.transform);
		// Each ally appears twice: in the barracks grid as Ally i with OnClickAlly, and in the
		// selection grid as SelectAlly i with OnSelectAlly.
		for (int i = 0; i < ui.allyData.allies.Length; i++)
		{
			AllyItems("Ally" + i, ui.grids.transform, i, "OnClickAlly");
			AllyItems("SelectAlly" + i, grid, i, "OnSelectAlly");
		}
		// The upgrade button messages AllyUpgrade and also carries a UIButton; the dialog starts
		// inactive.
		ui.allyUpgradePanel = Make.Add<AllyUpgrade>("Panel - AllyUpgrade", root, "upgradeBtn");
		ui.allyUpgradePanel.upgradeBtn = Btn("Button - Upgrade", ui.allyUpgradePanel.transform, "AllyUpgrade").AddComponent<UIButton>();
		Btn("Button - Close", ui.allyUpgradePanel.transform, "CloseAllyUpgradePanel");
		ui.allyUpgradePanel.gameObject.SetActive(false);

		// The bottom tabs slide the 3D camera (main, hero, barracks) and open their screens.
		GameObject tabs = Make.Go("Panel - Tabs", root);
		string[] screens = { "ShowMain", "ShowHero", "ShowBarrack" };
		for (int i = 0; i < 3; i++)
		{
			// Substring(4) drops "Show", so the tabs are "Tab - Main", "Tab - Hero" and "Tab -
			// Barrack", and the two Finds below rely on these names. Percentage runs 0, 0.5 and 1,
			// and the shared radio root keeps one tab checked at a time.
			GameObject tab = Btn("Tab - " + screens[i].Substring(4), tabs.transform, screens[i]);
			tab.AddComponent<CameraControl>().percentage = i * 0.5f;
			tab.AddComponent<UICheckbox>().radioButtonRoot = tabs.transform;
		}
		ui.btn_hero = tabs.transform.Find("Tab - Hero").GetComponent<UICheckbox>();
		ui.btn_barrack = tabs.transform.Find("Tab - Barrack").GetComponent<UICheckbox>();
		SpinWithMouse spin = Make.Go("Panel - Spin", root).AddComponent<SpinWithMouse>();
		// The spin panel turns the hero models and uses the UI root's child named "Camera".
		spin.camera = root.Find("Camera").GetComponent<UICamera>();
		spin.target = models.transform;
		Make.Go("RunChartBoost").AddComponent<RunChartBoost>();

		// Hero screen: equipment, skills and their upgrade dialogs.
		ui.heroPanel = Make.Tween<TweenPosition>(Make.Go("Panel - Hero", root));
		Transform hp = ui.heroPanel.transform;
		string[] heroTabs = { "Tab - Equip", "Tab - Skill", "Tab - Attribute" };
		for (int i = 0; i < 3; i++)
		{
			// Every hero tab sends ShowHeroPanel, and the argument 0, 1 or 2 tells equip, skill
			// and attribute apart.
			GameObject tab = Btn(heroTabs[i], hp, "ShowHeroPanel");
			tab.GetComponent<UIButtonMessage>().argument = i;
			tab.AddComponent<UICheckbox>().radioButtonRoot = hp;
		}
		ui.initCheckbox = hp.Find("Tab - Equip").GetComponent<UICheckbox>();
		ui.equipPanel = Make.Go("Panel - Equip", hp);
		EquipUIPanel equips = ui.equipPanel.AddComponent<EquipUIPanel>();
		equips.equipUIItems = new EquipUIItem[6];
		// Six equip items with five level checkboxes each; clicking an item sends OnClickEquip to
		// the item itself.
		for (int i = 0; i < 6; i++)
		{
			EquipUIItem e = Make.Add<EquipUIItem>("Equip" + i, ui.equipPanel.transform, "levelIcon");
			e.id = i;
			e.manager = ui;
			e.levelIcon = new UICheckbox[5];
			for (int j = 0; j < 5; j++)
			{
				e.levelIcon[j] = Make.Go("Level" + j, e.transform).AddComponent<UICheckbox>();
			}
			Assets.Button(e.gameObject, null, "OnClickEquip");
			equips.equipUIItems[i] = e;
		}
		// The skill and attribute panels start at x 1000, beside the equip panel.
		ui.skillPanel = Make.Go("Panel - Skill", hp, 1000f, 0f, 0f);
		for (int i = 0; i < 6; i++)
		{
			SkillItem s = Make.Add<SkillItem>("Skill" + i, ui.skillPanel.transform, "manager");
			s.id = i;
			s.manager = ui;
			Assets.Button(s.gameObject, null, "OnClickSkill");
		}
		ui.attributePanel = Make.Go("Panel - Attribute", hp, 1000f, 0f, 0f);
		// anim_object and next_level are used right after Make.Add. The upgrade button carries a
		// UIButton and a collider that UIControl keeps.
		ui.equipUpgradePanel = Make.Add<EquipUpgrade>("Panel - EquipUpgrade", root, "btn_upgrade");
		Transform eup = ui.equipUpgradePanel.transform;
		ui.equipUpgradePanel.btn_upgrade = Btn("Button - Upgrade", eup, "EquipUpgrade");
		ui.equipUpgradePanel.btn_upgrade.AddComponent<UIButton>();
		ui.btn_equip_upgrade = ui.equipUpgradePanel.btn_upgrade.AddComponent<BoxCollider>();
		Make.Tween<TweenAlpha>(ui.equipUpgradePanel.anim_object);
		Make.Tween<TweenPosition>(ui.equipUpgradePanel.next_level);
		Btn("Button - Close", eup, "ClickClose");
		ui.equipUpgradePanel.gameObject.SetActive(false);
		ui.skillUpgradePanel = Make.Add<SkillUpgradePanel>("Panel - SkillUpgrade", root, "uiButton");
		ui.skillUpgradePanel.uiButton = Btn("Button - Upgrade", ui.skillUpgradePanel.transform, "SkillUpgrade").AddComponent<UIButton>();
		Btn("Button - Close", ui.skillUpgradePanel.transform, "CloseUpgradeSkillPanel");
		ui.skillUpgradePanel.gameObject.SetActive(false);
		ui.upgrade_anim = Make.Go("Upgrade - Anim", root);
		Make.Tween<TweenScale>(ui.upgrade_anim);
		ui.upgrade_anim.SetActive(false);

		// Hero picker and role name: the cards, the introduction, the name panel.
		TweenPosition picker = Slide(Make.Go("Panel - SelectHero", root, 2000f, 0f, 0f));
		ui.heroUiPanel = Make.Go("Panel - Heroes", picker.transform);
		Make.Tween<TweenAlpha>(ui.heroUiPanel);
		// One picker card per hero, named by id, e.g. "Hero2".
		foreach (Hero hero in ui.heroesData.heroes)
		{
			HeroUIItem card = Make.Add<HeroUIItem>("Hero" + hero.id, ui.heroUiPanel.transform, "manager");
			card.id = hero.id;
			card.manager = ui;
			Assets.Button(card.gameObject, null, "OnClickHero");
		}
		ui.hero_introduce = Make.Add<HeroIntroduce>("Panel - HeroIntroduce", picker.transform, "btn_select", "btn_unlock");
		// Both Select and Unlock send UnlockOrInputRoleName.
		ui.hero_introduce.btn_select = Btn("Button - Select", ui.hero_introduce.transform, "UnlockOrInputRoleName");
		ui.hero_introduce.btn_unlock = Btn("Button - Unlock", ui.hero_introduce.transform, "UnlockOrInputRoleName");
		ui.hero_introduce_tween = Make.Tween<TweenScale>(ui.hero_introduce.gameObject);
		ui.hero_icon = Make.Add<UITexture>("Texture - Hero", picker.transform);
		Make.Tween<TweenAlpha>(ui.hero_icon.gameObject);
		Make.Tween<TweenPosition>(ui.hero_icon.gameObject);
		ui.hero_icon.gameObject.SetActive(false);
		// The role name panel is built at x 1024.
		ui.RoleNamePanel = Make.Go("Panel - RoleName", root, 1024f, 0f, 0f);
		ui.roleName = Make.Go("Input - Name", ui.RoleNamePanel.transform).AddComponent<UIInput>();
		Btn("Button - Create", ui.RoleNamePanel.transform, "CreateRole");
		Btn("Button - Cancel", ui.RoleNamePanel.transform, "InputRoleNameClose");
		Btn("Button - SH_Return", root, "SelectHero_Close");

		// Save slots.
		ui.SlotPanel = Make.Go("Panel - Slots", root);
		// The three save slots share one radio root, so only one is checked at a time.
		for (int i = 0; i < 3; i++)
		{
			ChoiceSlot slot = Make.Add<ChoiceSlot>("Slot" + i, ui.SlotPanel.transform, "uiControl");
			slot.id = i;
			slot.uiControl = ui;
			slot.gameObject.AddComponent<UICheckbox>().radioButtonRoot = ui.SlotPanel.transform;
		}
		ui.delete_slot = Btn("Button - Delete", ui.SlotPanel.transform, "ReadyDeleteSlotData");
		Btn("Button - CR_Return", ui.SlotPanel.transform, "CR_return");

		// Dialogs, store, credits, the menu guide.
		ui.maskLayer = Make.Go("Panel - Mask", root, 0f, 0f, -5f);
		ui.maskLayer.AddComponent<BoxCollider>();
		ui.maskLayer.SetActive(false);
		// Dialogs stand at z -6, one past the mask's -5. The mask, dialogs, waiting and credits
		// panels all start inactive, and the message dialog has only OK because no is null.
		ui.confirm_panel = Dialog("Panel - Confirm", root, "Button - Yes", "Command_YES", "Button - No", "Command_No");
		ui.message_panel = Dialog("Panel - Message", root, "Button - OK", "Command_OK", null, null);
		ui.waiting_shopping_panel = Make.Go("Panel - Waiting", root);
		ui.waiting_shopping_panel.SetActive(false);
		ui.credites_panel = Make.Go("Panel - Credits", root);
		Make.Tween<TweenAlpha>(Make.Go("Sprite - Credits", ui.credites_panel.transform));
		Btn("Button - Close", ui.credites_panel.transform, "HideCreadits");
		ui.credites_panel.SetActive(false);
		Btn("Button - Credits", root, "ShowCredits");
		ui.shop = Slide(Make.Go("Panel - Store", root, 2000f, 0f, 0f));
		ui.gold_parent = Make.Go("Grid", ui.shop.transform).AddComponent<UIGrid>().transform;
		ui.btn_store = Btn("Button - Store", root, "ShowShop");
		// The store button's checkbox stays checked when clicked again (CheckedButton after the checkbox's own toggle).
		UICheckbox storeBox = ui.btn_store.AddComponent<UICheckbox>();
		ui.btn_store.AddComponent<CheckedButton>().checkbox = storeBox;
		Btn("Button - Restore", ui.shop.transform, "Restore");
		ui.prompt = Make.Add<UI_prompt>("Panel - prompt", root, "myLevel", "camera");
		ui.prompt.camera = root.Find("Camera").GetComponent<UICamera>();
		// Three guides, each an item to click and then a dialog button: Equip0 then Upgrade,
		// Ally0's Icon (the child AllyItems names) then Close, and Skill1 then Close. Each Find
		// depends on a name set above.
		ui.prompt.myLevel = new MyLevel[] {
			Guide(ui.equipPanel.transform.Find("Equip0"), eup.Find("Button - Upgrade")),
			Guide(ui.grids.transform.Find("Ally0/Icon"), ui.allyUpgradePanel.transform.Find("Button - Close")),
			Guide(ui.skillPanel.transform.Find("Skill1"), ui.skillUpgradePanel.transform.Find("Button - Close")) };
		ui.transfer_gate = Make.Clip("transfer_gate");
		ui.upgrade_audio = Make.Clip("upgrade");
		ui.upgrade_completed_audio = Make.Clip("upgrade_completed");
		ui.audio_source = root.gameObject.AddComponent<AudioSource>();
		// Make.Fill runs before the tween fields read below, such as SelectRole_L, lLogin, topBar
		// and the return buttons.
		Make.Fill(ui);

		// The return and store buttons' tweens that ShowStore and CreateRole play: the hero picker's return takes the
		// picker out and the role screen in, the role screen's return takes it out and the login panels in, the
		// bars' return takes the screens and bars out and the login panels in, the login's store button the reverse.
		UITweener[] roles = { ui.SelectRole_L, ui.SelectRole_R, ui.SelectRole, ui.CR_Return }, login = { ui.lLogin, ui.rLogin, ui.login_SelectRole, ui.playButton };
		UITweener[] bars = { ui.shop, ui.topBar, ui.returnButton, ui.moneyAndGem, ui.bottomButton };
		// sh_return gets six tweens: the picker and SH_Return reversed, then the four role tweens
		// forward.
		Moves(ui.sh_return, new UITweener[] { picker, ui.SH_Return }, roles);
		Moves(ui.CR_Return.gameObject, roles, login);
		Moves(ui.btn_return, bars, login);
		// btn_return also reverses the hero and barracks panels, so it carries nine tweens plus
		// these two.
		Moves(ui.btn_return, new UITweener[] { ui.heroPanel, ui.barrackPanel });
		Moves(ui.login_store, login, bars);
	}

	// A button whose click sends message to UIControl.
	static GameObject Btn(string name, Transform parent, string message)
	{
		GameObject go = Make.Go(name, parent);
		// Every button made here targets UIControl's object, which is why ui must already be set.
		Assets.Button(go, ui.gameObject, message);
		return go;
	}

	// A panel that its TweenPosition slides from where it is built to the centre.
	static TweenPosition Slide(GameObject go)
	{
		// from takes the build position, e.g. x 2000 for the store and the hero picker.
		TweenPosition t = Make.Tween<TweenPosition>(go);
		t.from = go.transform.localPosition;
		return t;
	}

	// A button's tweens (UIButtonTween), one for each panel it moves: back, then forth.
	static void Moves(GameObject button, UITweener[] back, params UITweener[] forth)
	{
		// i walks back first and then forth. With two back and four forth, i 0 and 1 reverse
		// back[0] and back[1], and i 2 to 5 play forth[0] to forth[3] forward.
		for (int i = 0; i < back.Length + forth.Length; i++)
		{
			UIButtonTween bt = button.AddComponent<UIButtonTween>();
			bt.tweenTarget = (i < back.Length ? back[i] : forth[i - back.Length]).gameObject;
			bt.playDirection = i < back.Length ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward;
		}
	}

	static GameObject Dialog(string name, Transform parent, string yes, string yesMsg, string no, string noMsg)
	{
		GameObject d = Make.Go(name, parent, 0f, 0f, -6f);
		Make.Go("Label - title", d.transform).AddComponent<UILabel>();
		Btn(yes, d.transform, yesMsg);
		if (no != null)
		{
			Btn(no, d.transform, noMsg);
		}
		d.SetActive(false);
		return d;
	}

	/// <summary>
	/// One guide step per transform, kept in the order given.
	/// </summary>
	static MyLevel Guide(params Transform[] steps)
	{
		MyLevel l = new MyLevel();
		l.obj = new GameObject[steps.Length];
		for (int i = 0; i < steps.Length; i++)
		{
			l.obj[i] = steps[i].gameObject;
		}
		return l;
	}

	static void AllyItems(string name, Transform parent, int id, string message)
	{
		// The icon carries the collider and the button, so a click on the icon sends message to
		// the AllyItem object.
		AllyItem item = Make.Add<AllyItem>(name, parent, "icon", "level", "manager");
		item.id = id;
		item.manager = ui;
		item.icon = Make.Go("Icon", item.transform).AddComponent<UITexture>();
		item.icon.gameObject.AddComponent<BoxCollider>();
		item.level = Make.Go("Level", item.transform);
		item.level.AddComponent<UILabel>();
		Assets.Button(item.icon.gameObject, item.gameObject, message);
	}

	// Heroes 0 and 1 are free, 2 (paladin) and 3 (sorceress) sold in the store; six skills each, four armour
	// pieces (levels 0-5), a main weapon (levels 1-5) and, for the paladin, a shield.
	static void Heroes(GameObject models)
	{
		Hero[] heroes = new Hero[4];
		for (int id = 0; id < 4; id++)
		{
			Hero h = new Hero();
			h.id = id;
			h.name = "Hero" + id + "_name";
			h.desc = "Hero" + id + "_desc";
			h.icon = Make.Tex(heroNames[id]);
			h.headIcon = Make.Tex(heroNames[id] + "_head");
			// Skill i unlocks at unlock[i]: skill 0 at level 1, skills 2 and 3 both at 4, and
			// skill 5 at 6. Each skill gets three empty levels.
			int[] unlock = { 1, 3, 4, 4, 5, 6 };
			h.skills = new Skill[6];
			for (int i = 0; i < 6; i++)
			{
				Skill s = new Skill();
				s.id = i;
				s.heroId = id;
				s.unlock_level = unlock[i];
				s.icon = Make.Tex(heroNames[id] + "_skill" + i);
				s.skillLevels = new SkillLevel[] { new SkillLevel(), new SkillLevel(), new SkillLevel() };
				h.skills[i] = s;
			}
			h.armors = new Armor[4];
			for (int i = 0; i < 4; i++)
			{
				h.armors[i] = new Armor();
				h.armors[i].id = i;
				// Armour values run 100 to 240, the weapon's 0 to 62 and the shield's 0 to 14;
				// only hero 2 gets shield levels, the others an empty array.
				h.armors[i].armorLevels = Levels(heroNames[id] + "_armor" + i, 100, 120, 140, 170, 200, 240);
			}
			h.primaryWeapon = new PrimaryWeapon();
			h.primaryWeapon.weaponLevels = Levels(heroNames[id] + "_weapon", 0, 25, 32, 40, 50, 62);
			h.secondWeapon = new SecondWeapon();
			h.secondWeapon.weaponLevels = id == 2 ? Levels("Paladin_shield", 0, 4, 6, 8, 11, 14) : new EquipLevel[0];
			// The menu model wears the same Gear as the battle body and starts hidden.
			GameObject model = Make.Go("Model - " + heroNames[id], models.transform);
			h.model = Assets.Gear(model, id, id == 2);
			model.SetActive(false);
			heroes[id] = h;
		}
		ui.heroesData.heroes = heroes;
	}

	// Six levels of a piece: its values, the prices and stone costs that rise with the level, at most two stone kinds a
	// level (the upgrade dialog has two stone boxes).
	static EquipLevel[] Levels(string icon, params int[] value)
	{
		// The tables cover six levels, so value may have at most six entries. Level 3 costs 500
		// gold, 3 iron and 2 silver, while level 4 costs 900, 3 silver and 1 gold, never more than
		// two stone kinds.
		int[] price = { 0, 100, 250, 500, 900, 1500 }, iron = { 0, 1, 2, 3, 0, 0 }, silver = { 0, 0, 1, 2, 3, 4 }, gold = { 0, 0, 0, 0, 1, 2 };
		EquipLevel[] levels = new EquipLevel[value.Length];
		for (int i = 0; i < value.Length; i++)
		{
			levels[i] = new EquipLevel();
			levels[i].value = value[i];
			levels[i].price = price[i];
			levels[i].iron = iron[i];
			levels[i].silver = silver[i];
			levels[i].gold = gold[i];
			// Textures are named icon plus level, e.g. "Paladin_shield_2".
			levels[i].texture = Make.Tex(icon + "_" + i);
		}
		return levels;
	}

	// Allies: prefab, unlock level (unlocked once past it), battle cost and cooldown, the first level's life and damage.
	static void Allies()
	{
		Transform[] prefabs = { Assets.Swordsman, Assets.Bowman, Assets.Knight };
		// Allies follow the prefab order Swordsman, Bowman, Knight: unlocked at levels 1, 3 and 5,
		// costing 10, 15 and 25.
		int[] unlock = { 1, 3, 5 }, cost = { 10, 15, 25 }, health = { 120, 80, 200 }, damage = { 14, 12, 20 };
		ui.allyData.allies = new Ally[prefabs.Length];
		for (int id = 0; id < prefabs.Length; id++)
		{
			Ally a = new Ally();
			a.id = id;
			a.icon = Make.Tex(prefabs[id].name);
			a.unlock_level = unlock[id];
			a.moviePath = prefabs[id].name + ".mp4";
			a.prefab_name = prefabs[id].name;
			a.gold = cost[id];
			a.cd = 5f;
			a.runing_icon = Make.Tex(prefabs[id].name + "_running");
			a.allyLevels = new AllyLevel[3];
			// Each level adds 20 life, 3 damage and 100 price. The Swordsman goes 120/14 at level
			// 1, which matches its prefab, then 140/17 and 160/20, priced 0, 100 and 200.
			for (int l = 0; l < 3; l++)
			{
				a.allyLevels[l] = new AllyLevel();
				a.allyLevels[l].level = l + 1;
				a.allyLevels[l].health = health[id] + 20 * l;
				a.allyLevels[l].damage = damage[id] + 3 * l;
				a.allyLevels[l].price = 100 * l;
			}
			ui.allyData.allies[id] = a;
		}
	}
}

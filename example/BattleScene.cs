// The battle map "Demo1": a lane from the player's spawn (x 0) to the enemies' (x 40), the four heroes (inactive,
// RTSController wakes the chosen one), the battle UI (skill and ally buttons, life bars, minimap, win, failure and
// pause panels) and the "Magic" pool of effects.
using System.Reflection;
using UnityEngine;

public static class BattleScene
{
	/// <summary>
	/// Indexed by hero id 0 to 3, in the same order as the controller types in Hero and the ids
	/// passed to Assets.Gear.
	/// </summary>
	static readonly string[] names = { "Barbarian", "Ranger", "Paladin", "Sorceress" };

	public static void Build()
	{
		// The camera sits above x 20, the middle of the lane between the spawns at 0 and 40, and
		// looks down at it.
		GameObject cam = Make.Go("Main Camera", null, 20f, 24f, -22f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.transform.LookAt(new Vector3(20f, 0f, 2f));
		// The 120 by 60 ground is centred at x 20, y -0.5, so its top is at y 0 and it spans x -40
		// to 80, covering both spawns and both bases.
		Make.Box(Make.Go("Ground", null, 20f, -0.5f, 0f), Assets.Ground, new Vector3(120f, 1f, 60f), false);
		Make.Go("_PlayerSpawnPoint").AddComponent<SpawnPointDirection>();
		Make.Go("_PlayerBase", null, -4f, 0f, 0f);
		Make.Go("_EnemySpawnPoint", null, 40f, 0f, 0f);
		Make.Go("_EnemyBase", null, 44f, 0f, 0f);
		Make.Go("Cage", null, 30f, 0f, 4f);
		// The move trigger starts 50 below the ground; its Trigger layer meets only friendly
		// roots.
		GameObject move = Make.Go("_MoveCollider", null, 0f, -50f, 0f);
		Make.Box(move, Assets.Trigger, new Vector3(0.6f, 2f, 0.6f), true, 1f);
		PlayerMove pm = move.AddComponent<PlayerMove>();
		Make.Go("_MagicPool").AddComponent<SpawnPool>().poolName = "Magic";
		Make.Go("_TouchFliter").AddComponent<TouchFliter>().canTouch = true;

		RTSController rts = Make.Go("_Scripts").AddComponent<RTSController>();
		Transform root = Scenes.UIRoot("UI Root (2D)");
		Make.Go("Anchor-Center", root);
		Make.Go("Anchor-BottomRight", root, 400f, -300f, 0f);
		Transform hud = Make.Go("Panel-HUD", root).transform;
		Make.Go("mapBar", Make.Go("Panel - MapIcon", root, -200f, 280f, 0f).transform).transform.localScale = new Vector3(400f, 1f, 1f);
		// The win, failure, mask and win-text parts are built at x 2000, away from the centre of
		// the UI.
		GameObject win = Make.Go("Panel - Win", root, 2000f, 0f, 0f);
		Make.Tween<TweenAlpha>(win);
		// The win panel shows stones with an icon and gold without one; the failure panel shows
		// gold only.
		Widgets("Stone - Panel", win.transform, true);
		Widgets("Gold - Panel", win.transform, false);
		// The end panels' buttons go back to the menu: hero screen, barracks, the next battle's ready pages.
		Assets.Button(Make.Go("Button - Hero", win.transform), rts.gameObject, "ToHero");
		Assets.Button(Make.Go("Button - Barrack", win.transform), rts.gameObject, "ToBarrack");
		Assets.Button(Make.Go("Button - Next", win.transform), rts.gameObject, "ToNextSet");
		GameObject fail = Make.Go("Panel - Failure", root, 2000f, 0f, 0f);
		Make.Tween<TweenPosition>(fail);
		Widgets("Gold - Panel", fail.transform, false);
		Assets.Button(Make.Go("Button - Retry", fail.transform), rts.gameObject, "ToNextSet");
		Make.Go("Panel - mask", root, 2000f, 0f, 0f);
		Make.Tween<TweenScale>(Make.Go("Sprite  - winFont", root, 2000f, 0f, 0f));
		Make.Go("shengli-particle", root).AddComponent<ParticleSystem>();
		GameObject collect = Widgets("Collect  Gold Panel", root, true);
		Make.Tween<TweenPosition>(collect);
		Make.Tween<TweenAlpha>(collect);

		// _PlayerSpawn is the AllySpawner that MenuScene builds. Find returns null when no such
		// object exists, and a null target makes the ally buttons message themselves. Level_logic
		// may be missing too, which the check below guards.
		GameObject spawn = GameObject.Find("_PlayerSpawn");
		GameObject ll = GameObject.Find("Level_logic");
		GameObject allies = Make.Go("Panel-AllyInfo", root, -400f, -300f, 0f);
		for (int i = 1; i <= 4; i++)
		{
			// Buttons Ally1 to Ally4 start with an empty fill and send Spawn1 to Spawn4 to the
			// spawner.
			GameObject b = Widgets("Ally" + i, allies.transform, true);
			b.AddComponent<UIFilledSprite>().fillAmount = 0f;
			Assets.Button(b, spawn, "Spawn" + i);
			// Level 3's tutorial steps on with the ally button.
			if (ll != null && ll.GetComponent<Level_logic>().isTutorial)
			{
				b.AddComponent<Tutorial_sort>().ll = ll.GetComponent<Level_logic>();
				Assets.Button(b, null, "Tutorial_Order");
			}
		}

		// Make.Fill runs before btn_pause, btn_play and panel_pause are read below. The play
		// button starts hidden, and the pause panel is moved to x 2000.
		PauseGame pause = Make.Go("Panel - Pause", root, 400f, 300f, 0f).AddComponent<PauseGame>();
		Make.Tween<TweenPosition>(pause.gameObject);
		Make.Fill(pause);
		Assets.Button(pause.btn_pause, pause.gameObject, "Pause");
		Assets.Button(pause.btn_play, pause.gameObject, "Resume");
		pause.btn_play.SetActive(false);
		pause.panel_pause.transform.localPosition = new Vector3(2000f, 0f, 0f);
		Assets.Button(Make.Go("Button - Return", pause.panel_pause.transform), pause.gameObject, "ReturnGame");
		Assets.Button(Make.Go("Button - Vol", pause.panel_pause.transform), pause.gameObject, "Vol");
		Assets.Button(Make.Go("Button - Music", pause.panel_pause.transform), pause.gameObject, "Music");

		rts.tint = Make.Go("Texture - Tint", root).AddComponent<UITexture>();
		// All three blood effects share the one Blood prefab.
		rts.blood1 = rts.blood2 = rts.blood3 = Assets.Blood;
		rts.bossMusic = Make.Clip("boss");
		rts.heroes = new PlayerController[4];
		// All four heroes are always built, each inactive, so the scene holds one per id.
		for (int id = 0; id < 4; id++)
		{
			rts.heroes[id] = Hero(id, pm, hud);
		}
	}

	// The chosen hero is woken by RTSController; each carries its animations, sensors, gear and UI parts.
	static PlayerController Hero(int id, PlayerMove pm, Transform hud)
	{
		// Ids 1 (Ranger) and 3 (Sorceress) are ranged, which gives them a 7 attack range instead
		// of 2.
		bool ranged = id == 1 || id == 3;
		GameObject go = Make.Go(names[id]);
		go.SetActive(false);
		go.tag = "Player";
		// The controller type is picked by id from this array, and it must match the cast in the
		// switch below.
		PlayerController pc = Unit(go, new System.Type[] { typeof(RTSBarbarian), typeof(RTSRanger), typeof(RTSPaladin), typeof(RTSSorceress) }[id], pm, ranged);
		Assets.Gear(go, id, id == 2);
		pc.miniMap = Assets.MapIcon;
		// Each hero gets its own copy of the LifeBar prefab under the HUD, and that copy follows
		// the hero's transform.
		pc.lifeBarRoot = (GameObject)Object.Instantiate(Assets.LifeBar);
		pc.lifeBarRoot.transform.parent = hud;
		pc.lifeBarRoot.GetComponent<UIFollowTarget>().target = go.transform;

		// Skill buttons: "Progress Bar-SkillN" carries skill N's cooldown fill, flash and highlight; the first
		// three cast by click, the fourth is the skill an ally asks for.
		GameObject sb = Make.Go("Skills - " + names[id], go.transform, Assets.UI);
		TweenPosition slide = Make.Tween<TweenPosition>(sb);
		// The skill bar's slide starts from x 1000.
		slide.from = new Vector3(1000f, 0f, 0f);
		pc.skillButton = sb.transform;
		GameObject[] buttons = new GameObject[4];
		for (int k = 1; k <= 4; k++)
		{
			// The barbarian has skill 1 and bloodlust only.
			if (id == 0 && (k == 2 || k == 3))
			{
				continue;
			}
			// Buttons sit at 100*k-400, so skills 1 to 4 land at x -300, -200, -100 and 0; the
			// barbarian's bar keeps the gaps where 2 and 3 would be.
			GameObject b = buttons[k - 1] = Make.Go("Progress Bar-Skill" + k, sb.transform, 100f * k - 400f, 0f, 0f);
			// Fields f1slider, f1Color, f1Tweener and so on are set by name; a controller without
			// a matching field simply keeps nothing.
			Set(pc, "f" + k + "slider", b.AddComponent<UIFilledSprite>());
			Set(pc, "f" + k + "Color", Make.Tween<TweenColor>(b));
			Set(pc, "f" + k + "Tweener", Make.Tween<TweenScale>(b));
			if (k < 4)
			{
				Assets.Button(b, go, "Cast" + k);
			}
		}
		// skills_ui has six slots: the three cast buttons, two empty slots, and the fourth button
		// in slot 5. For the barbarian, slots 1 and 2 are null as well.
		sb.AddComponent<SkillIconIndex>().skills_ui = new GameObject[] { buttons[0], buttons[1], buttons[2], null, null, buttons[3] };

		Animator an = pc.avatar;
		AudioClip clip = Make.Clip(names[id] + "_attack");
		switch (id)
		{
		case 0:
			RTSBarbarian barbarian = (RTSBarbarian)pc;
			barbarian.bloodlust = Assets.Bloodlust;
			barbarian.attackVocals = new AudioClip[] { clip };
			// AttackHit is raised at 0.4 in a 0.8-long clip; Storm and Roar both play the Cast
			// clip, for 3 and 1.
			an.AddState("Attack", "Attack", 0.8f, (0.4f, "AttackHit"));
			an.AddState("Storm", "Cast", 3f);
			an.AddState("Roar", "Cast", 1f);
			break;
		case 1:
			RTSRanger ranger = (RTSRanger)pc;
			Bow(ranger, an);
			ranger.arrowRain = Assets.ArrowRain;
			ranger.aura = Aura(go, AuraCollider.AuraType.Trueshot);
			// The mirror is an inactive child built as a full ranged unit, with its own collider,
			// hit box, sensor and bow; its Perform state raises Perform at 0.1.
			GameObject mirror = Make.Go("Mirror", go.transform);
			mirror.SetActive(false);
			RTSRangerMirror m = (RTSRangerMirror)Unit(mirror, typeof(RTSRangerMirror), pm, true);
			m.isMirror = true;
			Bow(m, m.avatar);
			m.avatar.AddState("Perform", "", 1f, (0.1f, "Perform"));
			Make.Fill(m, "attackTrans", "mirrorObj", "skillButton", "lifeBarRoot", "miniMap");
			ranger.mirrorObj = mirror;
			break;
		case 2:
			RTSPaladin paladin = (RTSPaladin)pc;
			paladin.attackClips = new AudioClip[] { clip };
			paladin.healParticle = Assets.Heal;
			paladin.reviveParticle = Assets.Revive;
			paladin.angelShield = Assets.AngelShield;
			paladin.aura = Aura(go, AuraCollider.AuraType.Armor);
			an.AddState("Attack", "Attack", 0.8f, (0.4f, "AttackRight"));
			// The jump attack raises AttackJump at 0.5 of a clip 1 long, beside the 0.8 normal
			// attack that raises AttackRight.
			an.AddState("Attack_jump", "Attack", 1f, (0.5f, "AttackJump"));
			an.AddState("Ulti", "Cast", 1.2f);
			an.AddState("Heal", "Cast", 0.8f);
			an.AddState("Shield", "Cast", 0.6f);
			break;
		case 3:
			RTSSorceress sorceress = (RTSSorceress)pc;
			// Wand shots use Spear, a friendly shot, and the three spells use IceSpear, Nova and
			// Starfall.
			sorceress.wandTransform = Make.Go("Wand", go.transform, 0.3f, 1.5f, 0.5f).transform;
			sorceress.castTransform = Make.Go("Cast", go.transform, 0f, 1.5f, 0.8f).transform;
			sorceress.wandProjectile = Assets.Spear;
			sorceress.projectile1 = Assets.IceSpear;
			sorceress.projectile2 = Assets.Nova;
			sorceress.projectile3 = Assets.Starfall;
			sorceress.iceShield = Assets.IceShield;
			an.AddState("Attack", "Attack", 0.7f, (0.4f, "OnWandAttack"));
			an.AddState("Cast1", "Cast", 0.8f);
			an.AddState("Cast4", "Cast", 1.2f);
			an.AddState("Cast5", "Cast", 1f);
			break;
		}
		// Stun and Die are added for every hero; the switch above only adds attack and cast
		// states.
		an.AddState("Stun", "", 1f);
		an.AddState("Die", "Die", 2f);
		Make.Fill(pc, "attackTrans", "mirrorObj");
		return pc;
	}

	// A hero-like unit (a hero or the ranger's mirror): body on layer 10, hit collider, sensor, animator.
	static PlayerController Unit(GameObject go, System.Type type, PlayerMove pm, bool ranged)
	{
		// Heroes move at 4, faster than enemies at 3 and the boss at 2. Their root sits on Friend,
		// so enemy sensors can find them.
		Make.Box(go, Assets.Friend, new Vector3(1f, 2f, 1f), false, 1f);
		go.AddComponent<NavMeshAgent>().speed = 4f;
		go.AddComponent<AudioSource>();
		Animator an = go.AddComponent<Animator>();
		PlayerController pc = (PlayerController)go.AddComponent(type);
		pc.avatar = an;
		pc.playerMove = pm;
		pc.rangeUnit = ranged;
		pc.attackRange = ranged ? 7f : 2f;
		pc.attackType = UnitController.AttackType.Hero;
		pc.armorType = UnitController.ArmorType.Hero;
		Make.Go("Root", go.transform);
		Make.Box(Make.Go("HitBox", go.transform), Assets.FriendHit, new Vector3(1f, 2f, 1f), false, 1f);
		// Unlike Assets.Unit, a hero's AttackRange box is always 16 wide, whatever attackRange
		// says.
		pc.attackRangeMethod = Assets.Sensor<AttackRange>("AttackRange", go.transform, Assets.FriendSensor, 16f);
		pc.neckTransform = Make.Go("Neck", go.transform, 0f, 1.6f, 0f).transform;
		pc.stunObj = Make.Go("Stun", go.transform, 0f, 2.4f, 0f);
		pc.stunObj.SetActive(false);
		return pc;
	}

	// The ranger's bow (and its mirror's): arrows every 0.6 s (the interval rapid fire restores), and the Cast1 clip's
	// events (slow motion and camera, rapid fire, the cast's arrow).
	static void Bow(PlayerController pc, Animator an)
	{
		// Both fields are set by name, so the same helper serves the ranger and its mirror.
		Set(pc, "arrowTransform", Make.Go("Bow", pc.transform, 0f, 1.4f, 0.5f).transform);
		Set(pc, "arrowProjectile", Assets.ArrowF);
		pc.acd = 0.6f;
		// The attack draws at 0.1 and looses at 0.4 of a 0.7 clip; Cast1 raises three events,
		// while Cast2 and Cast3 raise none.
		an.AddState("Attack", "Attack", 0.7f, (0.1f, "PullArrow"), (0.4f, "ReleaseArrow"));
		an.AddState("Cast1", "Cast", 1f, (0.1f, "Cast1Prepare"), (0.5f, "Cast1Start"), (0.8f, "Cast1End"));
		an.AddState("Cast2", "Cast", 1f);
		an.AddState("Cast3", "Cast", 1f);
	}

	static GameObject Aura(GameObject hero, AuraCollider.AuraType type)
	{
		// The aura is a 12-wide box on Aura, which meets only friendly roots, and it starts
		// inactive.
		AuraCollider a = Assets.Sensor<AuraCollider>("Aura", hero.transform, Assets.Aura, 12f);
		a.auraType = type;
		a.gameObject.SetActive(false);
		return a.gameObject;
	}

	// A UI part with an icon and a label under it.
	static GameObject Widgets(string name, Transform parent, bool icon)
	{
		GameObject go = Make.Go(name, parent);
		if (icon)
		{
			Make.Go("Icon", go.transform).AddComponent<UITexture>();
		}
		Make.Go("Label", go.transform).AddComponent<UILabel>();
		return go;
	}

	/// <summary>
	/// Sets a public field by name only when it exists and its type accepts value; a null value or
	/// a missing field is skipped without an error.
	/// </summary>
	static void Set(object o, string field, object value)
	{
		FieldInfo f = o.GetType().GetField(field);
		if (f != null && f.FieldType.IsInstanceOfType(value))
		{
			f.SetValue(o, value);
		}
	}
}

// The host's prefabs (assets made in code): units, effects, projectiles, pickups and small UI parts.
using UnityEngine;

public static class Assets
{
	// Layers: 8 UI, 9 ground, 10/11 friendly/enemy unit roots, 12/13 their sensors, 14 pickups, 15/16 hit
	// colliders, 17 auras, 18 move and tutorial triggers, 19/20 friendly/enemy shots, 21 bombs, 29 tutorial highlight.
	public const int UI = 8, Ground = 9, Friend = 10, Foe = 11, FriendSensor = 12, FoeSensor = 13, Loot = 14,
		FriendHit = 15, FoeHit = 16, Aura = 17, Trigger = 18, FriendShot = 19, FoeShot = 20, Bomb = 21;

	/// <summary>
	/// Unit prefabs built by Unit; Swordsman, Bowman and Knight are the allies, and Build registers
	/// them as resources too.
	/// </summary>
	public static Transform Goblin, Archer, Ogre, Crossbowman, Rifleman, Shaman, FireImp, FrostTroll, Brute, Swordsman, Bowman, Knight;
	public static Transform Blood, ArrowF, ArrowE, Bolt, Spear, IceSpear, Nova, ArrowRain, Starfall;
	public static Transform IceShield, Bloodlust, Heal, Revive, AngelShield;
	/// <summary>
	/// One pickup per kind in the order Build lists them: gold, gem, iron, silver and gold stone,
	/// hero piece.
	/// </summary>
	public static ItemCollider[] Pickups;
	public static GameObject LifeBar, MapIcon, GoldItemPrefab;
	public static Transform EnemyName;

	/// <summary>
	/// Fills every static field below and sets the layer matrix; it must run before MenuScene.Build
	/// and BattleScene.Build, which read EnemyName, GoldItemPrefab, LifeBar, MapIcon, the effects,
	/// the shots and the ally prefabs from here.
	/// </summary>
	public static void Build()
	{
		// Which layers meet in trigger tests: sensors, auras, triggers and shots each meet one layer; bombs hit the ground.
		int[,] meet = { { FriendSensor, Foe }, { FoeSensor, Friend }, { Aura, Friend }, { Trigger, Friend }, { FriendShot, FoeHit }, { FoeShot, FriendHit }, { Bomb, Ground } };
		// Every unordered pair of the 32 layers is visited once, since b starts at a. A pair keeps
		// its collisions only when it matches a row of meet in either order; every other pair is
		// switched off, a layer with itself included. For example a=11, b=12 matches the row
		// {FriendSensor, Foe} and stays on, while a=10, b=11 matches nothing, so friendly and
		// enemy roots never touch and only sensors, shots and hit boxes meet.
		for (int a = 0; a < 32; a++)
		{
			for (int b = a; b < 32; b++)
			{
				bool ok = false;
				for (int i = 0; i < meet.GetLength(0); i++)
				{
					ok |= (meet[i, 0] == a && meet[i, 1] == b) || (meet[i, 0] == b && meet[i, 1] == a);
				}
				Physics.IgnoreLayerCollision(a, b, !ok);
			}
		}

		// LifeBar and MapIcon must exist before the units below, because Unit copies both into
		// every EnemyController.
		LifeBar = Make.Prefab("LifeBar", UI);
		LifeBar.AddComponent<UIFollowTarget>();
		// Two filled sprites, Foreground and Foreground1; only the second also gets a colour
		// tween.
		Make.Go("Foreground", LifeBar.transform).AddComponent<UIFilledSprite>();
		GameObject fg1 = Make.Go("Foreground1", LifeBar.transform);
		fg1.AddComponent<UIFilledSprite>();
		Make.Tween<TweenColor>(fg1);
		MapIcon = Make.Prefab("MapIcon", UI);
		MapIcon.AddComponent<UISprite>();
		EnemyName = Make.Prefab("EnemyName", UI).transform;
		EnemyName.gameObject.AddComponent<UILabel>();
		GoldItemPrefab = Make.Prefab("GoldItem", UI);
		Make.Fill(GoldItemPrefab.AddComponent<GoldItem>());
		// The target is null, so a click on the gold item sends PurchaseItem to the gold item
		// itself.
		Button(GoldItemPrefab, null, "PurchaseItem");

		Blood = Fx("Blood");
		Nova = Fx("Nova");
		IceShield = Fx("IceShield", typeof(TransformConstraint));
		Bloodlust = Fx("Bloodlust", typeof(TransformConstraint));
		Heal = Fx("Heal", typeof(TransformConstraint));
		Revive = Fx("Revive", typeof(TransformConstraint));
		AngelShield = Fx("AngelShield", typeof(TransformConstraint), typeof(TweenScale), typeof(RotateParticle));
		// Fx adds the scale tween enabled, so it is switched off here and the shield does not
		// scale on its own.
		AngelShield.GetComponent<TweenScale>().enabled = false;
		// Shots meet only the opposite hit layer: friendly shots (ArrowF, Spear, IceSpear) hit
		// FoeHit boxes, enemy shots (ArrowE, Bolt) hit FriendHit boxes. These shots must exist
		// before the units below pick their projectiles.
		ArrowF = Shot("Arrow", FriendShot, 15f);
		ArrowE = Shot("EnemyArrow", FoeShot, 12f);
		Bolt = Shot("EnemyBolt", FoeShot, 10f);
		Spear = Shot("WandBolt", FriendShot, 12f);
		IceSpear = Shot("IceSpear", FriendShot, 15f);
		// One Star prefab, whose one-second TimedParticleEmitter drives the ParticleEmitter on the
		// same object, is shared by ArrowRain and Starfall.
		Transform star = Fx("Star", typeof(TimedParticleEmitter), typeof(RotateStar));
		TimedParticleEmitter tpe = star.GetComponent<TimedParticleEmitter>();
		tpe.lifeTime = 1f;
		tpe.ps = new ParticleEmitter[] { star.gameObject.AddComponent<ParticleEmitter>() };
		ArrowRain = Rain("ArrowRain", star);
		Starfall = Rain("Starfall", star);

		Pickups = new ItemCollider[] { Pickup("Gold", ItemsKind.gold), Pickup("Gem", ItemsKind.gem), Pickup("IronStone", ItemsKind.iron_stone),
			Pickup("SilverStone", ItemsKind.silver_stone), Pickup("GoldStone", ItemsKind.gold_stone), Pickup("HeroPiece", ItemsKind.hero_piece) };

		// name, ally, life, damage, shield, reach (over 3: a ranged unit), attack event, boss
		Goblin = Unit("Goblin", false, 90f, 12f, 0f, 1.5f, "Attack", false);
		Archer = Unit("Orc Archer", false, 70f, 10f, 0f, 7f, "ReleaseArrow", false);
		// Ogre is the only boss, so it alone gets the slower speed, wider radius, heavy armour and
		// area damage set in Unit.
		Ogre = Unit("Ogre", false, 400f, 25f, 3f, 2f, "Attack", true);
		Crossbowman = Unit("Orc Crossbowman", false, 220f, 14f, 0f, 7f, "CrossbowShoot", false);
		Rifleman = Unit("Goblin Rifleman", false, 200f, 12f, 0f, 7f, "RifleShoot", false);
		Shaman = Unit("Orc Shaman", false, 200f, 14f, 0f, 7f, "OnWandAttack", false);
		FireImp = Unit("Fire Imp", false, 220f, 6f, 0f, 2.5f, "FireStart", false);
		FrostTroll = Unit("Frost Troll", false, 400f, 14f, 0f, 1.5f, "Attack", false);
		// Frost Troll and Brute differ from a plain melee unit only by these flags on the
		// controller.
		FrostTroll.GetComponent<EnemyController>().iceAttack = true;
		Brute = Unit("Orc Brute", false, 400f, 16f, 0f, 1.5f, "Attack", false);
		Brute.GetComponent<EnemyController>().bashAttack = true;
		Swordsman = Unit("Swordsman", true, 120f, 14f, 2f, 1.5f, "Attack", false);
		Bowman = Unit("Bowman", true, 80f, 12f, 0f, 7f, "ReleaseArrow", false);
		Knight = Unit("Knight", true, 200f, 20f, 4f, 1.5f, "Attack", false);
		// The allies are registered under "Ally/" plus the prefab name, e.g. "Ally/Swordsman";
		// MenuScene's Allies stores the same prefab name as each ally's prefab_name.
		foreach (Transform t in new Transform[] { Swordsman, Bowman, Knight })
		{
			Engine.RegisterResource("Ally/" + t.name, t.gameObject);
		}
	}

	// A button's click sends message to target (its own object when null), as its inspector would say.
	public static UIButtonMessage Button(GameObject go, GameObject target, string message)
	{
		UIButtonMessage b = go.AddComponent<UIButtonMessage>();
		b.target = target;
		b.functionName = message;
		return b;
	}

	/// <summary>
	/// Builds a prefab and adds each given component type in order; with no types it stays bare, as
	/// Blood and Nova do.
	/// </summary>
	static Transform Fx(string name, params System.Type[] comps)
	{
		GameObject go = Make.Prefab(name);
		foreach (System.Type t in comps)
		{
			go.AddComponent(t);
		}
		return go.transform;
	}

	/// <summary>
	/// A projectile: a 0.3 box on the given shot layer, so the layer alone decides which hit boxes
	/// it meets, and a SpearProjectile with the given speed.
	/// </summary>
	static Transform Shot(string name, int layer, float speed)
	{
		GameObject go = Make.Prefab(name);
		go.AddComponent<AudioSource>();
		Make.Box(go, layer, new Vector3(0.3f, 0.3f, 0.3f), true);
		go.AddComponent<SpearProjectile>().speed = speed;
		return go.transform;
	}

	/// <summary>
	/// Both rains get the same star prefab, with xWidth and zWidth both 3.
	/// </summary>
	static Transform Rain(string name, Transform star)
	{
		GameObject go = Make.Prefab(name);
		go.AddComponent<AudioSource>();
		Starfall s = go.AddComponent<Starfall>();
		s.createThis = star;
		s.xWidth = 3f;
		s.zWidth = 3f;
		return go.transform;
	}

	/// <summary>
	/// A pickup: a 0.8 box on Loot and an ItemCollider holding a new Item of the given kind, whose
	/// icon is the texture named like the prefab.
	/// </summary>
	static ItemCollider Pickup(string name, ItemsKind kind)
	{
		GameObject go = Make.Prefab(name);
		Make.Box(go, Loot, new Vector3(0.8f, 0.8f, 0.8f), false, 0.4f);
		ItemCollider ic = go.AddComponent<ItemCollider>();
		ic.item = new Item();
		ic.item.kind = kind;
		ic.item.Icon = Make.Tex(name);
		return ic;
	}

	// An enemy or an ally: root collider, hit collider, sensor and range triggers, an animated body whose
	// events reach the controller through EventController; its attack clip fires the attack event, with the parts
	// that attack uses (bow or crossbow and arrow, rifle's muzzle flash, wand and bolt, flame and where it burns).
	static Transform Unit(string name, bool ally, float life, float damage, float shield, float reach, string attack, bool boss)
	{
		// Ranged is derived from reach. Archer's 7 is over 3, so it becomes a ranged unit with
		// Piercing attacks. Fire Imp's 2.5 keeps it melee with Normal attacks.
		bool ranged = reach > 3f;
		GameObject go = Make.Prefab(name);
		Make.Box(go, ally ? Friend : Foe, new Vector3(1f, 2f, 1f), false, 1f);
		NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
		// Bosses move at 2 instead of 3 and take a 0.8 radius instead of 0.5.
		agent.speed = boss ? 2f : 3f;
		agent.radius = boss ? 0.8f : 0.5f;
		go.AddComponent<MecanimEventEmitter>();
		EnemyController ec = go.AddComponent<EnemyController>();
		ec.aud = go.AddComponent<AudioSource>();
		ec.name = name;
		ec.isAlly = ally;
		ec.isBOSS = boss;
		ec.maxLife = life;
		ec.baseDamage = damage;
		ec.baseShield = shield;
		ec.damageRange = reach;
		ec.aoe = boss;
		ec.rangeUnit = ranged;
		ec.attackType = ranged ? UnitController.AttackType.Piercing : UnitController.AttackType.Normal;
		ec.armorType = boss ? UnitController.ArmorType.Heavy : UnitController.ArmorType.Light;
		ec.lifeBarRoot = LifeBar;
		ec.miniMap = MapIcon;
		GameObject body = Make.Go("EnemyBody", go.transform);
		body.AddComponent<EventController>().ec = ec;
		ec.avatar = body.AddComponent<Animator>();
		// The clip length stays 1 unless the attack is FireStart, which sets both it and acd to 3.
		float length = 1f;
		switch (attack)
		{
		case "ReleaseArrow":
		case "CrossbowShoot":
			ec.arrowTransform = Make.Go("Bow", go.transform, 0f, 1.4f, 0.5f).transform;
			// Friendly archers shoot ArrowF on FriendShot and enemy ones shoot ArrowE on FoeShot,
			// so an arrow only hits the other side.
			ec.arrowProjectile = ally ? ArrowF : ArrowE;
			break;
		case "RifleShoot":
			ec.muzzleFlash = Make.Go("Muzzle", go.transform, 0f, 1.4f, 0.8f).AddComponent<ParticleSystem>();
			break;
		case "OnWandAttack":
			ec.wandTransform = Make.Go("Wand", go.transform, 0.3f, 1.5f, 0.5f).transform;
			ec.wandProjectile = Bolt;
			break;
		case "FireStart":
			// The flame burns for about 2.75 s; the clip and the time between attacks last as long.
			ec.acd = length = 3f;
			ec.fireParticle = Make.Go("Flame", go.transform, 0f, 1.2f, 0.6f).AddComponent<ParticleSystem>();
			ec.firePos = Make.Go("FirePos", go.transform, 0f, 1f, 1.5f).transform;
			break;
		}
		// ReleaseArrow clips raise PullArrow at 0.2 and then the release at 0.5. Every other
		// attack raises its own name once at 0.5, e.g. Goblin raises "Attack".
		ec.avatar.AddState("Attack", "Attack", length, attack == "ReleaseArrow" ? new[] { (0.2f, "PullArrow"), (0.5f, attack) } : new[] { (0.5f, attack) });
		ec.avatar.AddState("Die", "Die", 1.5f);
		Make.Box(Make.Go("HitBox", go.transform), ally ? FriendHit : FoeHit, new Vector3(1f, 2f, 1f), false, 1f);
		// The sensor is 16 wide whatever the reach, while the range box is reach*2+1 wide, so a
		// reach of 7 gives 15 and 1.5 gives 4. Both boxes sit on the side's sensor layer, which
		// meets only the other side's roots.
		ec.attackSensorMethod = Sensor<AttackSensor>("Sensor", go.transform, ally ? FriendSensor : FoeSensor, 16f);
		ec.attackRangeMethod = Sensor<AttackRange>("Range", go.transform, ally ? FriendSensor : FoeSensor, reach * 2f + 1f);
		Make.Go("HUDPivot", go.transform, 0f, 2.5f, 0f);
		ec.neckTransform = Make.Go("Neck", go.transform, 0f, 1.6f, 0f).transform;
		ec.stunObj = Make.Go("Stun", go.transform, 0f, 2.4f, 0f);
		// The stun marker is built hidden.
		ec.stunObj.SetActive(false);
		Make.Fill(ec, "attackTrans");
		return go.transform;
	}

	// The hero's gear on its model (menu) or its body (battle): four armour pieces by level band, the main weapon
	// and the shield by level (entry 0 unused).
	public static ModelControl Gear(GameObject go, int heroId, bool shield)
	{
		ModelControl m = go.AddComponent<ModelControl>();
		m.heroId = heroId;
		m.secondWeapon = shield;
		// Each list is n inactive children named by index (Head0 to Head3, Weapon0 to Weapon5), so
		// no piece shows until one is switched on. Without a shield, secondWeapons is an empty
		// array.
		m.heads = Parts(go, "Head", 4);
		m.bodies = Parts(go, "Body", 4);
		m.hands = Parts(go, "Hand", 4);
		m.legs = Parts(go, "Leg", 4);
		m.primaryWeapons = Parts(go, "Weapon", 6);
		m.secondWeapons = Parts(go, "Shield", shield ? 6 : 0);
		return m;
	}

	static GameObject[] Parts(GameObject go, string name, int n)
	{
		GameObject[] parts = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			parts[i] = Make.Go(name + i, go.transform);
			parts[i].SetActive(false);
		}
		return parts;
	}

	/// <summary>
	/// Makes a child box that is size wide, 4 high and size deep on layer, and returns the new T on
	/// it; the layer alone decides what the box meets.
	/// </summary>
	public static T Sensor<T>(string name, Transform parent, int layer, float size) where T : Component
	{
		GameObject s = Make.Go(name, parent);
		Make.Box(s, layer, new Vector3(size, 4f, size), true, 1f);
		return s.AddComponent<T>();
	}
}

/*
 * Runs one pooled combat unit for either side: on its first spawn it looks up scene objects,
 * builds a floating life bar and a minimap icon, then each frame steers a NavMeshAgent toward a
 * waypoint or its current attack target and starts attack animations on a cooldown. Two trigger
 * components raise events that fill a target list sorted by distance. Public attack methods deal
 * the damage. ApplyDamage lowers life after armor and shield, starts freeze or stun coroutines,
 * and on death plays effects, hides the body and returns it to its pool after a delay. OnSpawned
 * must run before Update, because Begin fills the scene references Update reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyController : UnitController {
	public string name;
	public bool isAlly;
	public bool isBOSS;
	public bool isSpider;
	public int id ;
	/// <summary>
	/// Destination while there is no attack target; Begin picks it by side and level.
	/// </summary>
	protected Transform wayPoint;
	private RTSController rts;

	public AttackRange attackRangeMethod;
	public AttackSensor attackSensorMethod;
	protected Transform attackTarget;
	/// <summary>
	/// Cached controller of attackTarget, so UpdateMovement can check IsDead and single-target
	/// attacks can damage it directly.
	/// </summary>
	protected UnitController targetController;
	public AudioSource aud;
	private AnimatorStateInfo state;
	private AnimatorStateInfo nextState;
	public AudioClip spawnClip;
	public Transform attackTrans;
	/// <summary>
	/// Minimum seconds between NormalAttack triggers; acdPlus holds the next allowed time.
	/// </summary>
	public float acd = 1f;
	public bool aoe;
	public AudioClip attackClip;
	public Transform arrowTransform;
	public Transform arrowProjectile;
	public ParticleSystem muzzleFlash;
	public Transform wandTransform;
	public Transform wandProjectile;
	public ParticleSystem fireParticle;
	public Transform firePos;
	/// <summary>
	/// Transforms reported by the sensor, kept nearest first by SortTargetList; index 0 is taken
	/// whenever the unit retargets.
	/// </summary>
	protected List<Transform> targetList = new List<Transform>();

	protected bool isFreezed;
	protected bool isStuned;
	public GameObject stunObj;
	public UIButtonPlayAnimation iceAppear;
	public UIButtonPlayAnimation iceDisappear;
	public Transform iceBaseTrans;
	public Transform iceExp;
	public ParticleSystem iceParticle;

	public bool immuneToMagic;
	public bool iceResistance;
	public bool bloodAbsorb;
	public bool bashAttack;
	public bool iceAttack;
	private GameObject lifeBarObj;
	private float lifeBarValue;
	public GameObject lifeBarRoot;
	private UITweener lifeBarColorTween;
	private UIFilledSprite lifeBarBack;
	private UIFilledSprite lifeBarFront;
	private float lifeBarVelocity;
	
	private EnemySpawner enemySpawner;
	private AllySpawner allySpawner;
	private GameObject enemyBody;

	public AudioClip dieAudio;

	/// <summary>
	/// Layer mask for the damage overlap queries, set in Begin according to side.
	/// </summary>
	int eMask;
	private float baseAgentRadius;
	/// <summary>
	/// Starts at -1, so Time.time always passes the first cooldown check.
	/// </summary>
	private float acdPlus = -1f;
	public float damageRange = 1f;
	private int baseAvoidancePriority = 40;
	/// <summary>
	/// The life bar stays visible for this many seconds after MakeHUDVisible; hudTimePlus holds the
	/// hide time.
	/// </summary>
	private float hudTime = 10f;
	private float hudTimePlus = -1f;
	private float lifeBarSmoothTime = 0.5f;

	/// <summary>
	/// While set, SetAttackTarget and RemoveAttackTarget leave attackTarget alone; only OnSpawned
	/// clears it.
	/// </summary>
	private bool hasSiegeTarget;
	
	public GameObject miniMap;
	protected GameObject map;
	private Transform mapParent;
	protected bool isBegan;
	/// <summary>
	/// Spawn-to-spawn distance that Update divides by to place the minimap icon.
	/// </summary>
	protected float pointDistance;
	private GameObject endPoint;
	private GameObject startPoint;
	private bool startPointDir;
	private GameObject mapBar;
	private int slotId;
	private SlotManage sm;
	private Level_logic ll;
	
	/// <summary>
	/// The agent neither moves nor rotates the transform until Begin turns these updates back on.
	/// </summary>
	void Awake() {
		agent = GetComponent<NavMeshAgent>();
		agent.updatePosition = false;
		agent.updateRotation = false;
	}
	
	/// <summary>
	/// Setup done on the first spawn. Each GameObject.Find result is used directly, so every named
	/// scene object must exist.
	/// </summary>
	void Begin() {
		sm = new SlotManage ();
		// slotId becomes part of the PlayerPrefs key read below.
		slotId = sm.GetSlotId ();
		ll = GameObject.Find ("Level_logic").GetComponent<Level_logic> ();
		rts = GameObject.Find ("_Scripts").GetComponent<RTSController> ();
		agent.updatePosition = true;
		agent.updateRotation = true;
		myT = transform;
		mapParent = GameObject.Find ("Panel - MapIcon").transform;
		endPoint = GameObject.Find ("_EnemySpawnPoint");
		startPoint = GameObject.Find ("_PlayerSpawnPoint");
		pointDistance = Vector3.Distance (startPoint.transform.position, endPoint.transform.position);
		mapBar = GameObject.Find ("mapBar");
		// Attack distances are measured from attackTrans, which falls back to the unit's own
		// transform.
		if (!attackTrans) {
			attackTrans = myT;
		}
		Transform enemyBodyT = myT.Find("EnemyBody"); // Find child by name
		
		enemyBody = enemyBodyT.gameObject;
		
		currentDamage = baseDamage;

		if (isBOSS) {
			rts.PlayBossMusic();
		}
		
		// Allies head for the enemy base, or the enemy spawn point on KillBoss levels. Enemies
		// chase the player while the saved game_level is under 3, otherwise the player base.
		if (isAlly) {
			if(ll.level_type != Level_Type.KillBoss)
				wayPoint = GameObject.Find("_EnemyBase").transform;
			else{
				wayPoint = GameObject.Find("_EnemySpawnPoint").transform;
			}
			eMask = 65536;
			allySpawner = GameObject.Find("_PlayerSpawn").GetComponent<AllySpawner>();
		}else{
			if(PlayerPrefs.GetInt("slot"+slotId+"game_level") < 3)
				wayPoint = rts.GetPlayer().transform;
			else
				wayPoint = GameObject.Find("_PlayerBase").transform;
			enemySpawner = GameObject.Find("_EnemySpawn").GetComponent<EnemySpawner>();
			allySpawner = GameObject.Find ("_PlayerSpawn").GetComponent<AllySpawner> ();
			eMask = 32768;
		}
		
		// Stored so death, which sets the radius to 0, and freeze, which sets priority 10, can be
		// undone.
		baseAgentRadius = agent.radius;
		baseAvoidancePriority = agent.avoidancePriority;
		
		AttachLifeBar();
		ShowMap ();
	}

	/// <summary>
	/// The icon starts at the x given by mapBar's x scale, or at 0 for allies when the start point
	/// is not marked right. The y of 10, 0 or 50 separates allies, the boss and other units. It
	/// stays hidden until OnSpawned.
	/// </summary>
	void ShowMap() {
		Debug.Log("showmap" + gameObject.name);
		map = Instantiate(miniMap, Vector3.zero, Quaternion.identity) as GameObject;
		map.transform.parent = mapParent;
		startPointDir = startPoint.GetComponent<SpawnPointDirection>().right;
		if (isAlly && !startPointDir) {
			map.transform.localPosition = new Vector3(0, 10, 0);
		}else
		if (isBOSS) {
			map.transform.localPosition = new Vector3(mapBar.transform.localScale.x, 0, 0);
		}else{
			map.transform.localPosition = new Vector3(mapBar.transform.localScale.x, 50, 0);
		}
		map.GetComponent<UISprite>().MakePixelPerfect();
		map.SetActive(false);
	}
	
	/// <summary>
	/// Pool spawn hook that resets per-life state, since a pooled instance keeps its fields between
	/// lives. Begin runs on the first spawn or whenever map is null.
	/// </summary>
	public void OnSpawned() {
		if (!isBegan|| map == null) {
			isBegan = true;
			Begin ();
		}
		targetList.Clear();
		map.SetActive (true);

		if (isAlly && AudioController.GetAudio()) {
			aud.PlayOneShot(spawnClip);
		}

		if (avatar.layerCount >= 2) // enable secondary body layer
		{
			avatar.SetLayerWeight(1,1);
		}

		if (isAlly) {
			transform.LookAt (endPoint.transform);
		}
		else
			transform.LookAt (startPoint.transform);
		// Dropping the siege lock lets normal sensor targeting work again.
		hasSiegeTarget = false;

		// Undoes the death settings made in ApplyDamage.
		agent.radius = baseAgentRadius;
		agent.updatePosition = true;
		
		isDead = false;
		avatar.SetInteger("Die", 0);
		avatar.transform.localPosition = Vector3.zero;
		
		baseLifeRecovery = 0;
		lifeRecovery = baseLifeRecovery;
		currentShield = baseShield;
		currentDamage = baseDamage;
		
		StartLifeBar();
		
		agent.SetDestination(wayPoint.position);
	}

	/// <summary>
	/// Revive path. Stopping HideEnemy cancels the pending despawn. The transform is then moved
	/// back under the neck bone, because HideEnemy lowered it by 100 while the avatar stayed in
	/// place.
	/// </summary>
	public override void ResetFromDead() {
		avatar.SetInteger("Die", 0);
		StopCoroutine("HideEnemy");
		OnSpawned();
		myT.position = new Vector3(neckTransform.position.x, myT.position.y, neckTransform.position.z);
		map.SetActive (true);
		allySpawner.AddUnit ();
	}
	
	/// <summary>
	/// Creates the HUD bar that follows the HUDPivot child. Foreground1 carries the hit colour
	/// tween and the front fill; Foreground is the back fill that trails behind. The bar starts at
	/// scale zero, so it is hidden.
	/// </summary>
	void AttachLifeBar() {
		Transform hudT = GameObject.Find("Panel-HUD").transform; // HUD parent
		GameObject hudLifeBarRoot = Instantiate(lifeBarRoot) as GameObject; // life bar
		Transform HUDPivotT = myT.Find("HUDPivot");
		
		UIFollowTarget HUDLifeBarfollowScr = hudLifeBarRoot.GetComponent<UIFollowTarget>(); // this follow's this actors position
		HUDLifeBarfollowScr.target = HUDPivotT;
		hudLifeBarRoot.transform.parent = hudT;
		hudLifeBarRoot.transform.localScale = Vector3.one;
		hudLifeBarRoot.transform.localEulerAngles = Vector3.zero;
		hudLifeBarRoot.transform.localPosition = Vector3.zero;
		
		Transform lifeBarT = hudLifeBarRoot.transform.Find("Foreground1"); // Find child by name
		lifeBarColorTween = lifeBarT.GetComponent<UITweener>();
		lifeBarT = hudLifeBarRoot.transform.Find("Foreground");
		lifeBarBack = lifeBarT.GetComponent<UIFilledSprite>();
		
		lifeBarT = hudLifeBarRoot.transform.Find("Foreground1");
		lifeBarFront = lifeBarT.GetComponent<UIFilledSprite>();
		
		lifeBarObj = lifeBarBack.transform.parent.gameObject;
		lifeBarObj.transform.localScale = Vector3.zero;
	}
	
	public void StartLifeBar() {
		currentLife = maxLife;
		// After currentLife is set to maxLife this ratio is 1, so both fills start full.
		lifeBarValue = currentLife/maxLife;
		lifeBarBack.fillAmount = lifeBarValue;
		lifeBarFront.fillAmount = lifeBarValue;
	}
	
	void OnEnable() {
		attackRangeMethod.Enter += AttackRangeEnter;
		attackRangeMethod.Exit += AttackRangeExit;
		attackSensorMethod.Enter += AttackSensorEnter;
		attackSensorMethod.Exit += AttackSensorExit;
	}
	
	/// <summary>
	/// Unsubscribing keeps a despawned pooled unit from reacting to sensor events.
	/// </summary>
	void OnDisable() {
		attackRangeMethod.Enter -= AttackRangeEnter;
		attackRangeMethod.Exit -= AttackRangeExit;
		attackSensorMethod.Enter -= AttackSensorEnter;
		attackSensorMethod.Exit -= AttackSensorExit;
	}
	
	void SortTargetList() {
		if (targetList.Count > 1) {
			targetList.Sort(this.CompareByDistance);
		}
	}
	
	/// <summary>
	/// Compares squared distances, which gives the same order without a square root; targets 3 and
	/// 4 units away compare as 9 against 16, so the first sorts ahead.
	/// </summary>
	int CompareByDistance(Transform t1, Transform t2) {
		Vector3 myP = myT.position;
		Vector3 dist1 = t1.position - myP;
		var sqrDistance1 = dist1.sqrMagnitude;
		Vector3 dist2 = t2.position - myP;
		var sqrDistance2 = dist2.sqrMagnitude;
		return sqrDistance1.CompareTo(sqrDistance2);
	}
	
	void AttackSensorEnter(Collider other) {
		Transform enemyT = other.transform;
		targetList.Add(enemyT);
		SortTargetList();
		
		// A newcomer only becomes the target when none is held, even if it is closer.
		if (!attackTarget) { // take nearest
			SetAttackTarget(enemyT);

			TestRequestBuff();
		}
	}
	
	void AttackSensorExit(Collider other) {
		Transform enemyT = other.transform;
		targetList.Remove(enemyT);
		
		// Any exit, not just the current target's, switches to the nearest remaining entry.
		if (targetList.Count > 0) { // retarget
			SortTargetList();
			SetAttackTarget(targetList[0]);
		}else{
			RemoveAttackTarget();
		}
	}

	void AttackRangeEnter(Collider other) {
		TestRequestBuff();
	}

	void AttackRangeExit(Collider other) {
		// If the target only left attack range but is still in the sensor, it is probably nearest
		// and gets chosen again.
		if (attackTarget && other.transform == attackTarget && targetList.Count > 0) { // retarget
			SortTargetList();
			SetAttackTarget(targetList[0]);
		}
	}
	
	/// <summary>
	/// Life regenerates by lifeRecovery per second, clamped to maxLife. When the bar is visible,
	/// the front fill jumps to the new ratio and the back fill eases down over about 0.5 s. At 100
	/// to 60 of 100, the front shows 0.6 while the back slides from 1.0 toward 0.6. On a gain, the
	/// back snaps.
	/// </summary>
	protected void UpdateLifeBar() {
		if (lifeRecovery > 0) {
			currentLife = Mathf.Clamp(currentLife + lifeRecovery * Time.deltaTime, 0, maxLife);
		}
		if (Time.time >= hudTimePlus) {
			lifeBarObj.transform.localScale = Vector3.zero;
		}else{
			lifeBarValue = currentLife/maxLife;
			lifeBarFront.fillAmount = lifeBarValue;
			float currentScale = lifeBarBack.fillAmount;

			if (currentScale > lifeBarValue) { // hp decrease
				lifeBarBack.fillAmount = Mathf.SmoothDamp(currentScale, lifeBarValue, ref lifeBarVelocity, lifeBarSmoothTime);
			}else{ // hp recovery
				lifeBarBack.fillAmount = lifeBarValue;
			}
		}
	}

	/// <summary>
	/// Allies only: each UnitController on colliders within 8 units on mask 1024 is asked for an
	/// ice shield and bloodlust, unless those are already on.
	/// </summary>
	void TestRequestBuff() {
		if (isAlly && !isDead) {
			Collider[] cs = Physics.OverlapSphere(myT.position, 8f, 1024);
			if (cs.Length > 0) { // has a friend
				foreach (var c in cs) {
					UnitController uc = c.gameObject.GetComponent<UnitController>();
					if (!iceShieldOn) {
						uc.RequestIceShield(this);
					}
					if (!bloodlustOn) {
						uc.RequestBloodlust(this);
					}
				}
			}
		}
	}
	
	void Update() {	
		if (!isDead) {
			UpdateLifeBar();
			// A frozen or stunned live unit returns here, skipping the animation reset, movement
			// and minimap update for the frame.
			if (isFreezed || isStuned) {
				agent.Stop();
				return;
			}
		}
		ResetAnimState();

		if (!isDead && !isStuned && !isFreezed) {
			UpdateMovement();
		}

		if(map.activeSelf)
		{
			// Icon progress is the distance from the player spawn over pointDistance, flipped when
			// the start point faces right, then scaled by the bar width. At 15 of 60 with scale
			// 400, x is 100, or 300 when flipped.
			float distRatio = Vector3.Distance(this.transform.position,startPoint.transform.position)/pointDistance;
			if(startPointDir)
				distRatio = 1-distRatio;
			float moveMapDistance = mapBar.transform.localScale.x*distRatio;

			map.transform.localPosition = new Vector3 (moveMapDistance, map.transform.localPosition.y, 0);
		}
	}
	
	void UpdateMovement() {
		if (attackTarget) { // attack cahrged or siege target
			// Squared comparison avoids a square root; damageRange 1 compares against 1.
			if ((attackTarget.position - attackTrans.position).sqrMagnitude < damageRange * damageRange) { // in attack range
				AttackTrigger();
				agent.Stop();
			}else
			if (!targetController.IsDead()) { // move to target
				agent.SetDestination(attackTarget.position);
				agent.Resume();
			}else{
				// A dead target is replaced from the list, or cleared when the list is empty.
				SelectAttackTarget();
			}
		}else{ // move to base
			agent.SetDestination(wayPoint.position);
			agent.Resume();
		}
		// The agent stays put while an attack or cast animation plays, even if it was resumed
		// above.
		if (state.IsTag("Attack") || state.IsTag("Cast")) {
			agent.Stop();
		}
	}

	/// <summary>
	/// Nothing starts while a cast is current or queued. With acd 1 and an attack at time 5.2, the
	/// next can start at 6.2.
	/// </summary>
	void AttackTrigger() {
		if (!state.IsTag("Cast") && !nextState.IsTag("Cast")) {
			if (Time.time >= acdPlus) {
				NormalAttack();
				acdPlus = Time.time + acd;
			}
		}
	}
	
	void LateUpdate() {
		// Hit stays true for a single frame. Speed is the agent velocity divided by 3.
		avatar.SetBool("Hit", false);
		avatar.SetFloat("Speed", agent.velocity.magnitude/3f);
	}
	
	/// <summary>
	/// Caches the state for UpdateMovement and AttackTrigger. Each flag is cleared once the
	/// animator has entered its state, so it does not fire again.
	/// </summary>
	void ResetAnimState() {
		state = avatar.GetCurrentAnimatorStateInfo(0);
		nextState = avatar.GetNextAnimatorStateInfo(0);
		if (state.IsName("Base Layer.Attack")) {
			avatar.SetBool("Attack", false);
		}else 
		if (state.IsName("Base Layer.Revive")) {
			avatar.SetBool("Revive", false);
		}else 
		if (state.IsTag("Die")) {
			avatar.SetInteger("Die", 0);
		}
	}
	
	/// <summary>
	/// Only turns the unit and starts the animation. No damage is dealt here; Attack, the shooting
	/// methods and FireStart do that, and this class never calls them.
	/// </summary>
	void NormalAttack() {
		if (attackTarget) {
			myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
			avatar.SetBool("Attack", true);
		}
	}
	
	public void SetAttackTarget(Transform target) {
		if (hasSiegeTarget) return; // has a siege target
		targetController = target.GetComponent<UnitController>();
		// A dead target is dropped and SelectAttackTarget tries the next one, repeating until a
		// live one is found or the list is empty.
		if (targetController.IsDead()) { // skip dead target
			targetList.Remove(target);
			SelectAttackTarget();
		}else{
			attackTarget = target;
		}
	}
	
	/// <summary>
	/// Locks the target until the next OnSpawned, overriding sensor choices.
	/// </summary>
	public void SetSiegeTarget(Transform target) {
		hasSiegeTarget = true;
		attackTarget = target;
		targetController = target.GetComponent<UnitController>();
	}
	
	public void SelectAttackTarget() {
		if (targetList.Count > 0) {
			SetAttackTarget(targetList[0]);
		}else{
			RemoveAttackTarget();
		}
	}
	
	public void RemoveAttackTarget() {
		if (hasSiegeTarget) return; // don't remove siege target
		attackTarget = null;
		targetController = null;
	}
	
	public override void ApplyDamage(DamageEffect d) { // from other Units AOE
		if (invincible) {
			return;
		}
		
		if (isDead) {
			return;
		}
		
		// Raw damage is scaled by the type/armor table, then the flat shield is subtracted: 20
		// damage, factor 1.5 and shield 5 cost 25 life. A zero or negative result costs nothing.
		float hpLoss = d.damage * DamageTable.Convert((int)d.type, (int)armorType);
		hpLoss -= currentShield;
		
		if (hpLoss > 0) { // enough damage
			currentLife = Mathf.Clamp(currentLife - hpLoss, 0, maxLife);
			lifeBarColorTween.Reset();
			lifeBarColorTween.Play(true);
		}
		
		if (currentLife <= 0) { // dying
			// The matching spawner is told of the death, and a bounty pays out gold only when an
			// enemy dies.
			if (isAlly) { // enemy got this ally
				allySpawner.AllyDie();
			}else{ // ally got this enemy
				enemySpawner.EnemyDie(transform);
				if(d.bounty > 0)
					allySpawner.AddGold(d.bounty);
			}
			agent.radius = 0;
			agent.updatePosition = false;
			isDead = true;
			// Random.Range with ints excludes the upper bound, so the death animation is 1 or 2.
			avatar.SetInteger("Die", Random.Range(1, 3));
			agent.Stop();

			RemoveAttackTarget();
			if (AudioController.GetAudio()) {
				aud.PlayOneShot(dieAudio);
			}
			// Status coroutines stop first so they cannot restart effects on the corpse.
			StopCoroutine("FreezeRoutine");
			StopCoroutine("StunRoutine");
			StopCoroutine("BloodlustRoutine");
			if (isFreezed) {
				StopFreeze();
				Transform tran = PoolManager.Pools["Magic"].Spawn(iceExp, myT.position + new Vector3(0, 1f, 0), Quaternion.identity);
				PoolManager.Pools["Magic"].Despawn(tran,2f);
			}else{
				if (isSpider) {
					Transform tran = PoolManager.Pools["Magic"].Spawn(rts.greenBlood3, myT.position + new Vector3(0,Random.Range(1.2f,1.8f),0), myT.rotation);
					PoolManager.Pools["Magic"].Despawn(tran,6f);
				}else{
					Transform tran = PoolManager.Pools["Magic"].Spawn(rts.blood3, myT.position + new Vector3(0,Random.Range(1.2f,1.8f),0), myT.rotation);
					PoolManager.Pools["Magic"].Despawn(tran,6f);
				}
			}
			if (isStuned) {
				StopStun();
			}
			// Shield and regeneration return to their base values, and the buff visual goes back
			// to its pool.
			if (iceShieldOn) {
				currentShield = baseShield;
				lifeRecovery = baseLifeRecovery;
				iceShieldOn = false;
				StopCoroutine("IceShieldRoutine");
				PoolManager.Pools["Magic"].Despawn(iceShieldInstance);
			}
			if (bloodlustOn) {
				currentDamage = baseDamage;
				bloodlustOn = false;
				PoolManager.Pools["Magic"].Despawn(bloodlustInstance);
			}
			StartCoroutine("HideEnemy");
			return;
		}else{

			if (d.shake && !isFreezed) { // allow shake
				avatar.SetBool("Hit", true);
			}
			
			// immuneToMagic blocks both freeze and stun. iceResistance halves the time, so 2 s
			// becomes 1 s. Restarting the routine replaces any remaining freeze time.
			if (d.freezeTime > 0 && !immuneToMagic) {
				if (iceResistance) {
					d.freezeTime /= 2f;
				}
				StopCoroutine("FreezeRoutine");
				StartCoroutine("FreezeRoutine", d.freezeTime);
			}else{
				if (!isFreezed) {
					// A non-aoe unit shows the small splash 60% of the time, otherwise the larger,
					// longer-lasting one.
					if (Random.value < 0.6f && !aoe)
					{
						if (isSpider) {
							Transform tran = PoolManager.Pools["Magic"].Spawn(rts.greenBlood1, myT.position + new Vector3(0,Random.Range(1f,2f),0), myT.rotation);
							PoolManager.Pools["Magic"].Despawn(tran,2f);
						}else{
							Transform tran = PoolManager.Pools["Magic"].Spawn(rts.blood1, myT.position + new Vector3(0,Random.Range(1f,2f),0), myT.rotation);
							PoolManager.Pools["Magic"].Despawn(tran,2f);
						}
					}else{
						if (isSpider) {
							Transform tran = PoolManager.Pools["Magic"].Spawn(rts.greenBlood2, myT.position + new Vector3(0,Random.Range(1f,2f),0), myT.rotation);
							PoolManager.Pools["Magic"].Despawn(tran,4f);
						}else{
							Transform tran = PoolManager.Pools["Magic"].Spawn(rts.blood2, myT.position + new Vector3(0,Random.Range(1f,2f),0), myT.rotation);
							PoolManager.Pools["Magic"].Despawn(tran,4f);
						}
					}
				}
			}
			if (d.stunTime > 0 && !immuneToMagic) {
				StopCoroutine("StunRoutine");
				StartCoroutine("StunRoutine", d.stunTime);
			}
			// The attacker becomes the target when none is held.
			if (d.target && !attackTarget) {
				SetAttackTarget(d.target);
			}
		}
		// Reached only while alive, including hits fully absorbed by the shield.
		MakeHUDVisible();
	}
	
	public override void MakeHUDVisible() {
		lifeBarObj.transform.localScale = Vector3.one;
		hudTimePlus = Time.time + hudTime;
	}
	
	void TestRequestRevive() {
		if (isAlly) {
			// The query is raised by 100 because HideEnemy lowered the transform by that much.
			// Each UnitController found within 8 units on mask 1024 is asked to revive this unit.
			Collider[] cs = Physics.OverlapSphere(myT.position + new Vector3(0,100,0), 8f, 1024);
			if (cs.Length > 0) { // has friend
				foreach (var c in cs) {
					UnitController uc = c.gameObject.GetComponent<UnitController>();
					uc.RequestRevive(this);
				}
			}
		}
	}
	
	/// <summary>
	/// The transform drops 100 units while the avatar keeps its world position, so the body stays
	/// visible. The unit asks for a revive after 1.5 s and despawns 3 s later, or 8 s later for a
	/// boss, unless ResetFromDead stops this first.
	/// </summary>
	IEnumerator HideEnemy() {
		map.active = false;
		lifeBarObj.transform.localScale = Vector3.zero; // hide HUD life
		
		Vector3 p = myT.position;
		myT.position -= new Vector3(0,100f, 0); // hide away
		avatar.transform.position = p;
		yield return new WaitForSeconds(1.5f);
		
		TestRequestRevive(); // call friend to ressrect
		
		yield return new WaitForSeconds(3f); // free body counter
		
		if (isBOSS) {
			yield return new WaitForSeconds(5f); // free body counter
		}
		if (isAlly) {
			PoolManager.Pools["Ally"].Despawn(myT);
		}else{
			PoolManager.Pools["Enemy"].Despawn(myT);
		}
	}
	
	/// <summary>
	/// Stun cancels freeze here and FreezeRoutine cancels stun, so only one of them runs at a time.
	/// </summary>
	IEnumerator StunRoutine(float stunTime) {
		StartStun();
		if (isFreezed) {
			StopCoroutine("FreezeRoutine");
			StopFreeze();
		}
		yield return new WaitForSeconds(stunTime);
		StopStun();
	}
	
	void StartStun() {
		isStuned = true;
		avatar.SetBool("Attack", false);
		avatar.SetBool("Stun", true);
		
		stunObj.active = true;
	}
	
	void StopStun() {
		isStuned = false;
		avatar.SetBool("Stun", false);
		
		stunObj.active = false;
	}
	
	IEnumerator FreezeRoutine(float freezeTime) {
		iceParticle.Play();
		// The ice-appear animation and its random yaw of 0 to 179 degrees only happen when the
		// unit was not already frozen.
		if (!isFreezed) {
			iceBaseTrans.localEulerAngles = new Vector3(0, Random.Range(0,180), 0); // random ice direction
			iceAppear.Play(true);
		}
		StartFreeze();
		
		if (isStuned) {
			StopCoroutine("StunRoutine");
			StopStun();
		}
		yield return new WaitForSeconds(freezeTime);
		StopFreeze();
	}
	
	void StartFreeze() {
		isFreezed = true;
		// Animator speed 0 pauses the animation, and the lower avoidance priority lets other
		// agents push past.
		avatar.speed = 0; // slow motion 0f
		agent.avoidancePriority = 10; // move pass me
	}
	
	void StopFreeze() {
		iceDisappear.Play(true);
		isFreezed = false;
		avatar.speed = 1; // normal speed 1f
		agent.avoidancePriority = baseAvoidancePriority;
	}
	
	/// <summary>
	/// The effect names this unit as its target, so a living victim fights back. Each swing has a
	/// 35% chance of a 1 s stun and a separate 35% chance of a 1 s freeze. bloodAbsorb heals half
	/// of currentDamage once per swing if anything was hit: 30 damage gives 15.
	/// </summary>
	public void Attack() {
		if (attackTarget) {
			myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
		}
		if (AudioController.GetAudio()) {
			aud.PlayOneShot(attackClip);
		}
		DamageEffect d = new DamageEffect(currentDamage, attackType);
		d.target = myT;

		if (bashAttack && Random.value < 0.35f) {
			d.stunTime = 1f;
		}
		if (iceAttack && Random.value < 0.35f) {
			d.freezeTime = 1f;
		}

		if (aoe) { // in range
			Collider[] cs = Physics.OverlapSphere(attackTrans.position, damageRange, eMask);

			if (cs.Length > 0) { // enemy found
				if (bloodAbsorb) {
					currentLife = Mathf.Clamp(currentLife + currentDamage * 0.5f,0,maxLife);
				}
				foreach (var c in cs) {
					// Colliders sit on child objects; the controller lives on their parent.
					UnitController uc = c.transform.parent.GetComponent<UnitController>(); // children has parent, parent has controller
					print("Error Obj:" + gameObject.name);
					uc.ApplyDamage(d);
				}
			}
		}else{ // single target
			if (attackTarget) {
				Collider[] cs = Physics.OverlapSphere(attackTrans.position, damageRange, eMask);
				
				if (cs.Length > 0) { // enemy found
					if (bloodAbsorb) {
						currentLife = Mathf.Clamp(currentLife + currentDamage * 0.5f,0,maxLife);
					}
					foreach (var c in cs) {
						// Only colliders whose parent is the current target take the hit.
						if (c.transform.parent == attackTarget) { // main target found
							targetController.ApplyDamage(d);
						}
					}
				}
			}
		}
	}

	public void PullArrow() {
		arrowTransform.gameObject.active = true;
	}

	/// <summary>
	/// The projectile always spawns but only gets a target and damage while attackTarget is set.
	/// </summary>
	public void ReleaseArrow() {
		arrowTransform.gameObject.active = false;
		if (AudioController.GetAudio()) {
			aud.PlayOneShot(attackClip);
		}
		Transform tran = PoolManager.Pools["Magic"].Spawn(arrowProjectile, arrowTransform.position, myT.rotation);
		if (attackTarget) {
			myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
			SpearProjectile spear = tran.GetComponent<SpearProjectile>();
			spear.SetTarget(attackTarget);
			DamageEffect d = new DamageEffect(currentDamage, attackType);
			d.target = myT;
			spear.SetDamage(d);
		}
	}
	
	public void CrossbowShoot() {
		if (AudioController.GetAudio()) {
			aud.PlayOneShot(attackClip);
		}
		Transform tran = PoolManager.Pools["Magic"].Spawn(arrowProjectile, arrowTransform.position, myT.rotation);
		if (attackTarget) {
			myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
			SpearProjectile spear = tran.GetComponent<SpearProjectile>();
			spear.SetTarget(attackTarget);
			DamageEffect d = new DamageEffect(currentDamage, attackType);
			d.target = myT;
			spear.SetDamage(d);
		}
	}

	/// <summary>
	/// Instant hit on the cached target controller, with no range or collider check.
	/// </summary>
	public void RifleShoot() {
		if (AudioController.GetAudio()) {
			aud.PlayOneShot(attackClip);
		}
		muzzleFlash.Play();
		if (attackTarget) {
			DamageEffect d = new DamageEffect(currentDamage, attackType);
			d.target = myT;
			targetController.ApplyDamage(d);
		}
	}

	public void OnWandAttack() {
		if (AudioController.GetAudio()) {
			aud.PlayOneShot(attackClip);
		}
		Transform tran = PoolManager.Pools["Magic"].Spawn(wandProjectile, wandTransform.position, myT.rotation);
		if (attackTarget) {
			myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
			SpearProjectile spear = tran.GetComponent<SpearProjectile>();
			spear.SetTarget(attackTarget);
			DamageEffect d = new DamageEffect(currentDamage, attackType);
			d.target = myT;
			spear.SetDamage(d);
		}
	}

	public void FireStart() {
		StartCoroutine("FireRoutine");
	}
	
	/// <summary>
	/// After a 0.25 s delay there are 10 ticks, 0.25 s apart. Each tick hits every unit within 2.5
	/// of firePos for full currentDamage, about 2.75 s in all. These effects carry no target, so no
	/// victim retargets toward this unit.
	/// </summary>
	IEnumerator FireRoutine() {
		fireParticle.Play();
		aud.Play();
		yield return new WaitForSeconds(.25f);
		for (int i = 0; i < 10; i++) {
		   yield return new WaitForSeconds(.25f);
			Collider[] cs = Physics.OverlapSphere(firePos.position, 2.5f, eMask);
			if (cs.Length > 0) {
				foreach (var c in cs) {
					UnitController uc = c.transform.parent.GetComponent<UnitController>();
					uc.ApplyDamage(new DamageEffect(currentDamage, attackType));
				}
			}
		}
		fireParticle.Stop();
		aud.Stop();
	}
}

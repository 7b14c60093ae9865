/*
 * Drives a spellcasting hero with a wand attack and four cooldown-gated skills. Cast1 and Cast3
 * only switch the RTS controller into point or area targeting and record castIndex. The chosen
 * target comes back through SetCastTarget or SetCastArea, which start the skill's coroutine and
 * only then restart its cooldown, while Cast2 and RequestIceShield fire at once. Each frame Update
 * caches the animator state, refreshes the cooldown bars, moves the unit and places the map
 * marker. Every fXcdPlus is an absolute Time.time deadline that both the cast methods and the bars
 * read.
 */
using UnityEngine;
using System.Collections;
using ThinksquirrelSoftware.Utilities;

public class RTSSorceress : PlayerController {	
	
	public UIFilledSprite f1slider;
	public UIFilledSprite f2slider;
	public UIFilledSprite f3slider;
	public UIFilledSprite f4slider;
	public UITweener f1Tweener;
	public UITweener f2Tweener;
	public UITweener f3Tweener;
	public UITweener f4Tweener;
	/// <summary>
	/// Records which targeted skill is waiting for input. Cast1 sets 1 and Cast3 sets 3, and
	/// SetCastCancel uses it to stop that skill's button tween.
	/// </summary>
	int castIndex;
	float f1cd = 15;
	float f2cd = 20;
	float f3cd = 50;
	float f4cd = 10;
	/// <summary>
	/// Time.time at which each skill is usable again; these stay -1 until Start sets real
	/// deadlines.
	/// </summary>
	float f1cdPlus = -1;
	float f2cdPlus = -1;
	float f3cdPlus = -1;
	float f4cdPlus = -1;
	bool f1flash = true;
	bool f2flash = true;
	bool f3flash = true;
	bool f4flash = true;
	public TweenColor f1Color;
	public TweenColor f2Color;
	public TweenColor f3Color;
	public Transform wandTransform;
	public Transform wandProjectile;
	public Transform castTransform;
	public Transform projectile1;
	public Transform projectile2;
	public Transform projectile3;
	public Transform iceShield;
	public AudioClip skillClip1;
	public AudioClip skillClip2;
	public AudioClip skillClip3;
	public AudioClip iceShieldClip;
	public AudioClip attackClip;
	
	void Start() {
		
		// With skill4 the cooldowns drop from 15, 20, 50 and 10 to 10, 15, 40 and 7. This must
		// come before StartSkillCooldown so the first deadlines use the shorter values.
		if (skill4) {
			f1cd -= 5;
			f2cd -= 5;
			f3cd -= 10;
			f4cd -= 3;
		}
		
		base.Start();
		StartSkillCooldown();
		
	}
	
	/// <summary>
	/// Puts every skill on cooldown from the start; e.g. at Time.time 2, skill 1 unlocks at 17.
	/// </summary>
	void StartSkillCooldown() {
		f1cdPlus = Time.time + f1cd;
		f2cdPlus = Time.time + f2cd;
		f3cdPlus = Time.time + f3cd;
		f4cdPlus = Time.time + f4cd;
	}
	
	void Update() {
		UpdateLifeBar();
		ResetAnimState();
		UpdateSkillCooldown();
		
		UpdateMovement();
		
		// The marker sits at the fraction of the route covered, flipped when startPointDir is set,
		// times the bar's x scale: 30 of 120 units gives 0.25, flipped to 0.75, and with a scale
		// of 200 the marker lands at 150.
		float dist = Vector3.Distance(transform.position, startPoint.transform.position);
		float distRatio = dist / pointDistance;
		if (startPointDir) {
			distRatio = 1 - distRatio;
		}
		
		float newPosX = mapBar.transform.localScale.x * distRatio;
		map.transform.localPosition = new Vector3(newPosX,0f,0f);
		
		
	}
	
	void UpdateSkillCooldown() {
		// Fill is the remaining fraction of the cooldown: with deadline 20, f1cd 15 and Time.time
		// 14 it is 6/15 = 0.4. Skill 4 has no flash.
		if (Time.time < f1cdPlus) {
			f1slider.fillAmount = (f1cdPlus - Time.time) / f1cd;
		} else {
			f1slider.fillAmount = 0f;
		}
		
		// The flash plays once when the skill becomes ready, and is turned off once the fill
		// becomes nonzero after a cast.
		if (f1flash && f1slider.fillAmount == 0f) {
			f1Color.Play(true);
			f1flash = false;
		} else {
			if (f1slider.fillAmount != 0f) {
				f1Color.enabled = false;
				f1flash = true;
			}
		}
		
		if (Time.time < f2cdPlus) {
			f2slider.fillAmount = (f2cdPlus - Time.time) / f2cd;
		} else {
			f2slider.fillAmount = 0f;
		}
		
		if (f2flash && f2slider.fillAmount == 0f) {
			f2Color.Play(true);
			f2flash = false;
		} else {
			if (f2slider.fillAmount != 0f) {
				f2Color.enabled = false;
				f2flash = true;
			}
		}
		
		if (Time.time < f3cdPlus) {
			f3slider.fillAmount = (f3cdPlus - Time.time) / f3cd;
		} else {
			f3slider.fillAmount = 0f;
		}
		
		if (f3flash && f3slider.fillAmount == 0f) {
			f3Color.Play(true);
			f3flash = false;
		} else {
			if (f3slider.fillAmount != 0f) {
				f3Color.enabled = false;
				f3flash = true;
			}
		}
		
		if (Time.time < f4cdPlus) {
			f4slider.fillAmount = (f4cdPlus - Time.time) / f4cd;
		} else {
			f4slider.fillAmount = 0f;
		}
	}

	
	
	/// <summary>
	/// A basic attack only starts outside any Cast-tagged state, current or next, while the
	/// animator is not blending, and once the attack cooldown acdPlus has passed.
	/// </summary>
	protected override void AttackTrigger() {
		if (!state.IsTag("Cast") && !nextState.IsTag("Cast") 
			&& !avatar.IsInTransition(0) && Time.time >= acdPlus) {
			NormalAttack();
			acdPlus = Time.time + acd;
		}
	}
	
	/// <summary>
	/// Caches state and nextState for AttackTrigger, and clears each trigger bool as soon as its
	/// state is entered so the bool does not stay set after that state starts.
	/// </summary>
	void ResetAnimState() {
		state = avatar.GetCurrentAnimatorStateInfo(0);
		nextState = avatar.GetNextAnimatorStateInfo(0);
		
		if (state.IsName("Base Layer.Attack")) {
			avatar.SetBool("Attack",false);
		} else if (state.IsName("Base Layer.Cast1")) {
			avatar.SetBool("Cast1", false);
		} else if (state.IsName("Base Layer.Cast4")) {
			avatar.SetBool("Cast4", false);
		} else if (state.IsName("Base Layer.Cast5")) {
			avatar.SetBool("Cast5", false);
		} else if (state.IsName("Base Layer.Stun")) {
			avatar.SetBool("Stun",false);
		} else if (state.IsTag("Die")) {
			avatar.SetBool("Die", false);
		}
	}
	
	/// <summary>
	/// Called once a point target is picked. Skill 1's cooldown starts here, not in Cast1, so
	/// leaving targeting without confirming costs no cooldown.
	/// </summary>
	public override void SetCastTarget(Transform target, Vector3 pos) {
		if (target) {
			SetAttackTarget(target);
		}
		
		StartCoroutine(StartCast1(target, pos));
		f1slider.fillAmount = 0f;
		f1cdPlus = Time.time + f1cd;
	}
	
	public override void SetCastArea(Transform target, Vector3 pos) {
		if (target) {
			SetAttackTarget(target);
		}
		
		StartCoroutine(StartCast3(pos));
		f3slider.fillAmount = 0f;
		f3cdPlus = Time.time + f3cd;
	}
	
	public override void SetCastCancel() {
		switch (castIndex) {
			case 1:
				f1Tweener.enabled = false;
				f1Tweener.Reset();
				break;
			case 2:
				f2Tweener.enabled = false;
				f2Tweener.Reset();
				break;
			case 3:
				f3Tweener.enabled = false;
				f3Tweener.Reset();
				break;
		}
	}
	
	public override void Cast1() {
		if (!skill0 || isDead || isStuned || isFreezed) {
			return;
		}
		
		// ExitCastMode first drops any other pending targeting before Cast mode is entered.
		if (Time.time > f1cdPlus) {
			rts.ExitCastMode();
			rts.CastMode(RTSController.ControlState.Cast);
			castIndex = 1;
			f1Tweener.enabled = true;
		}
	}
	
	public override void Cast2() {
		if (!skill1 || isDead || isStuned || isFreezed) {
			return;
		}
		
		if (Time.time > f2cdPlus) {
			
			rts.ExitCastMode();
			
			f2slider.fillAmount = 0f;
			StartCoroutine("StartCast2");
			f2cdPlus = Time.time + f2cd;
		}
	}
	
	public override void Cast3() {
		if (!skill2 || isDead || isStuned || isFreezed) {
			return;
		}
		
		if (Time.time > f3cdPlus) {
			
			rts.ExitCastMode();
			rts.CastMode(RTSController.ControlState.AreaCast);
			castIndex = 3;
			f3Tweener.enabled = true;
		}
	}
	
	public override void RequestIceShield (UnitController uc) {
		if (!skill5 || isDead || isStuned || isFreezed) {
			return;
		}
		
		if (Time.time > f4cdPlus) {
			
			f4slider.fillAmount = 0f;
			StartCoroutine("StartCast4", uc);
			f4cdPlus = Time.time + f4cd;
		}
	}
	
	/// <summary>
	/// Faces the picked point, waits 0.6 s for the wind-up, re-aims at the target if it still
	/// exists, levels the rotation, and fires a spear worth six times current damage with a 6 s
	/// freeze. With no target the spear flies straight and hits the first unit it touches.
	/// </summary>
	[RPC]
	IEnumerator StartCast1 (Transform target, Vector3 pos) {
		myT.LookAt(new Vector3(pos.x, myT.position.y, pos.z));
		avatar.SetBool("Cast1", true);
		
		yield return new WaitForSeconds(0.6f);
		
		if (target) {
			myT.LookAt(new Vector3(target.position.x, myT.position.y, target.position.z));
		}
		myT.localEulerAngles = new Vector3(0, myT.localEulerAngles.y, 0);
		
		Transform spear = PoolManager.Pools["Magic"].Spawn(projectile1, castTransform.position, myT.rotation);
		SpearProjectile sp = spear.GetComponent<SpearProjectile>();
		sp.SetTarget(target);
		
		DamageEffect d = new DamageEffect(currentDamage * 6.0f, AttackType.Hero);
		d.freezeTime = 6.0f;
		sp.SetDamage(d);
	}
	
	/// <summary>
	/// After a 0.7 s wind-up, hits every collider within 3 units of a point 1 unit above the hero
	/// for double damage and a 5 s freeze, skipping units without an animator. Each collider's
	/// parent must carry a UnitController.
	/// </summary>
	[RPC]
	IEnumerator StartCast2 () {
		
		avatar.SetBool("Cast5", true);

		yield return new WaitForSeconds(0.7f);
		
		CameraShake.Shake();
		
		if (AudioController.GetAudio()) {
			aud.PlayOneShot(skillClip2);
		}
		
		Transform instance = PoolManager.Pools["Magic"].Spawn(projectile2, myT.position + new Vector3(0f, 0.15f, 0f), myT.rotation);
		PoolManager.Pools["Magic"].Despawn(instance, 4f);
		
		Collider[] cs = Physics.OverlapSphere(myT.position + new Vector3(0f, 1f, 0f), 3f, 65536);
		if (cs.Length > 0) {
			foreach(Collider c in cs) {
				UnitController uc = c.transform.parent.GetComponent<UnitController>();
				if (uc.avatar) {
					DamageEffect d = new DamageEffect(currentDamage * 2.0f, AttackType.Hero);
					d.freezeTime = 5.0f;
					uc.ApplyDamage(d);
				} 
			}
		}
		
	}
	
	/// <summary>
	/// Timeline for the area skill. After 0.3 s timeScale drops to 0.4, and since WaitForSeconds
	/// runs on scaled time, the later 0.2, 0.3 and 0.2 s waits take 0.5, 0.75 and 0.5 real seconds
	/// before normal speed returns.
	/// </summary>
	[RPC]
	IEnumerator StartCast3 (Vector3 pos) {
		
		myT.LookAt(new Vector3(pos.x, myT.position.y, pos.z));
		myT.localEulerAngles = new Vector3(0, myT.localEulerAngles.y, 0);
		
		avatar.SetBool("Attack", false);
		avatar.SetBool("Cast4", true);

		if (AudioController.GetAudio()) {
			aud.PlayOneShot(skillClip3);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		Time.timeScale = 0.4f;
		
		yield return new WaitForSeconds(0.2f);
		
		rts.CameraBlue();
		
		yield return new WaitForSeconds(0.3f);	
		
		CameraShake.Shake();
		
		Transform instance = PoolManager.Pools["Magic"].Spawn(projectile3, pos + new Vector3(0f, 0.15f, 0f), Quaternion.identity);
		Starfall starfall = instance.GetComponent<Starfall>();
		// The star field deals twice current damage per wave and is returned to the pool after 4
		// s.
		starfall.damage = currentDamage * 2f;
		PoolManager.Pools["Magic"].Despawn(instance, 4f);
		
		yield return new WaitForSeconds(0.2f);
		
		Time.timeScale = 1f;
	}
	
	[RPC]
	IEnumerator StartCast4 (UnitController uc) {
		
		avatar.SetBool("Cast5", true);

		yield return new WaitForSeconds(0.7f);
		
		uc.AddIceShield(iceShield);

		if (AudioController.GetAudio()) {
			aud.PlayOneShot(iceShieldClip);
		}
	}
	
	void NormalAttack() {
		if (attackTarget) {
			// The target is cached so the projectile released later in OnWandAttack still has one
			// if attackTarget changes in the meantime.
			attackTargetCache = attackTarget;
			avatar.SetBool("Attack",true);
		}
	}
	
	void OnWandAttack() {
		
		if (AudioController.GetAudio()) {
			aud.PlayOneShot(attackClip);
		}
		
		// The projectile spawns before the hero turns, so it uses the old facing. Without a cached
		// target, no target or damage is set on it here.
		Transform projectile = PoolManager.Pools["Magic"].Spawn(wandProjectile, wandTransform.position, myT.rotation);
		
		if (attackTargetCache) {
			myT.LookAt(new Vector3 (attackTargetCache.position.x, myT.position.y, attackTargetCache.position.z));
			SpearProjectile sp = projectile.GetComponent<SpearProjectile>();
			sp.SetTarget(attackTargetCache);
			sp.SetDamage(new DamageEffect(currentDamage, attackType));
		}
	}
}

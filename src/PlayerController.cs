using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerController : UnitController
{
	
	protected bool hasDestination = false;
	protected Transform moveCollider;
	public PlayerMove playerMove; //the layer of the player movement to detect the ray hit.
	
	
	public float attackRange; //the attack range of current character
	
	public Transform attackTrans;

	protected UnitController mirror;
	public GameObject mirrorObj;
	public bool isMirror;
	
	public Transform skillButton; //The control button of the character
	protected GameObject avatarObj;
	protected Transform avatarTransform;
	protected AnimatorStateInfo state; //animator state
	
	protected AnimatorStateInfo nextState;
	public AttackRange attackRangeMethod; //attack range detection method
	protected bool inAir; //two state order to get rid of stun and freeze stareted in air
	protected bool isFreezed;
	protected bool isStuned;
	public GameObject stunObj; //stun mark at the top of the character
	public UIButtonPlayAnimation iceAppear; //ice on the character ui tween
	public UIButtonPlayAnimation iceDisappear; //ice disappear
	public Transform iceBaseTrans; //the transform to save the ice model, and the stun model
	public Transform iceExp; //the explosive when the character dies
	public ParticleSystem iceParticle;
	private float lifeBarValue; 
	public GameObject lifeBarRoot; //life bar
	private float lifeBarSmoothTime = 0.5f;
	protected UITweener lifeBarColorTween;
	protected UIFilledSprite lifeBarBack;
	protected UIFilledSprite lifeBarFront;
	float lifeBarVelocity;
	protected Transform attackTarget;
	protected Transform attackTargetCache;
	protected UnitController targetController;
	protected RTSController rts;
	public float acd = 0.8f; //attack interval;
	protected float acdPlus = -1;
	protected List<Transform> enemyList = new List<Transform>();
	protected AudioSource aud;
	protected bool attackState = false;
	public AudioClip[] ackVocals;
	public AudioClip[] attackVocals;
	public AudioClip dieClip;
	protected GameObject failurePanel;
	protected GameObject mask_layer;
	public GameObject miniMap; //the test mini map on the top of the game screen to show the current position of character
	protected GameObject map; //an map instance
	protected Transform mapParent; //the parent transform of the mini map instance
	protected float pointDistance; //distance between start point and end point
	protected GameObject endPoint; //end point
	protected GameObject startPoint;//start point
	protected GameObject mapBar;//a bar to indicate position
	protected bool startPointDir; //the start point's "right" bool

	protected Level_logic ll;
	protected bool skill0;
	protected bool skill1;
	protected bool skill2;
	protected bool skill4;
	protected bool skill5;
	
	protected int baseAvoidancePriority = 40;
	private void Awake ()
	{
		moveCollider = GameObject.Find ("_MoveCollider").transform;
		rts = GameObject.Find ("_Scripts").GetComponent<RTSController> ();
		agent = GetComponent<NavMeshAgent> ();
		myT = transform;
		aud = audio;
		avatarTransform = myT.Find ("Root");
		avatarObj = avatarTransform.gameObject;
		baseLifeRecovery = maxLife * lifeRecoveryRatio;
		lifeRecovery = baseLifeRecovery;
		currentDamage = baseDamage;
		currentShield = baseShield;
		print (currentDamage);


		// Mirrors get no skill button or life bar, so life bar methods must not run on them.
		if (!isMirror) {
			AttachSkillButton ();
			AttachLifeBar ();
		}
		if (mirrorObj) {
			mirror = mirrorObj.GetComponent<UnitController> ();
			// Unparenting lets the mirror move independently of this hero.
			mirrorObj.transform.parent = null;
		}
		
		failurePanel = GameObject.Find ("Panel - Failure");
		mask_layer = GameObject.Find ("Panel - mask");
		Skill[] skills = SkillIconActive.Instance.skills;
		skill0 = skills [0].GetStatus () > 0;
		skill1 = skills [1].GetStatus () > 0;
		skill2 = skills [2].GetStatus () > 0;
		skill4 = skills [4].GetStatus () > 0;
		skill5 = skills [5].GetStatus () > 0;
		
		
		
		
	}
	protected void Start ()
	{
		ll = GameObject.Find ("Level_logic").GetComponent<Level_logic> ();
		if (ll.level <= 2) {
						lifeRecovery = 30;
				}

		
		if (! attackTrans) {
			attackTrans = myT;		
		}
		avatar.SetFloat ("AttackSpeed", acd);
		if (!isMirror) {
			StartLifeBar ();
			
			mapParent = GameObject.Find ("Panel - MapIcon").transform;
			endPoint = GameObject.Find ("_EnemySpawnPoint");
			startPoint = GameObject.Find ("_PlayerSpawnPoint");
			pointDistance = Vector3.Distance (startPoint.transform.position, endPoint.transform.position);
			mapBar = GameObject.Find ("mapBar");
			map = Instantiate (miniMap, Vector3.zero, Quaternion.identity) as GameObject;
			startPointDir = startPoint.GetComponent<SpawnPointDirection> ().right;
			transform.LookAt (endPoint.transform.position);
			map.transform.parent = mapParent;
			map.transform.localPosition = Vector3.zero;
			map.GetComponent<UISprite> ().MakePixelPerfect ();
		}
	}
	
	
	private void AttachSkillButton ()
	{
		
		Transform anchor = GameObject.Find ("Anchor-BottomRight").transform;
		skillButton.parent = anchor;
		skillButton.localPosition = new Vector3 (1000, 0, 0);
		skillButton.localRotation = Quaternion.identity;
		skillButton.localScale = Vector3.one;
		UITweener tween = skillButton.GetComponent<UITweener> ();
		tween.Play (true);
	}
	
	private void AttachLifeBar ()
	{
		lifeBarColorTween = lifeBarRoot.transform.Find ("Foreground1").GetComponent<UITweener> ();
		lifeBarBack = lifeBarRoot.transform.Find ("Foreground").GetComponent<UIFilledSprite> ();
		lifeBarFront = lifeBarRoot.transform.Find ("Foreground1").GetComponent<UIFilledSprite> ();

	}
	
	protected void StartLifeBar ()
	{
		currentLife = maxLife;
		lifeBarValue = currentLife / maxLife ;
		lifeBarBack.fillAmount = lifeBarValue;
		lifeBarFront.fillAmount = lifeBarValue;
	}
	protected void UpdateLifeBar()
	{
		if (!isDead && lifeRecovery > 0) {
						currentLife = Mathf.Clamp (currentLife + lifeRecovery * Time.deltaTime, 0f, maxLife);
				}
		lifeBarValue = currentLife / maxLife;
		lifeBarFront.fillAmount = lifeBarValue;
		float currentPercent = lifeBarBack.fillAmount;
		// The back bar eases down when life drops but jumps straight up on healing; the front bar
		// always shows the exact value.
		if(currentPercent > lifeBarValue)
		{
			lifeBarBack.fillAmount = Mathf.SmoothDamp(currentPercent,lifeBarValue,ref lifeBarVelocity, lifeBarSmoothTime);
		}else
		{
			lifeBarBack.fillAmount = lifeBarValue;
		}

	}
	private void OnEnable ()
	{
		
		playerMove.Enter += PlayerMoveEnter;
		attackRangeMethod.Enter += AttackRangeEnter;
		attackRangeMethod.Exit += AttackRangeExit;
	}
	
	private void OnDisable ()
	{
		
		playerMove.Enter -= PlayerMoveEnter;
		attackRangeMethod.Enter -= AttackRangeEnter;	
		attackRangeMethod.Exit -= AttackRangeExit;		
	}
	
	
	
	//sort the enemys according to the distance of the player and the enemys
	private void SortTargetList ()
	{
		if (enemyList.Count > 1) {
			enemyList.Sort (CompareByDistance);
		}
	}
	/// <summary>
	/// Sorting by squared distance keeps the nearest enemy at index 0 for SelectAttackTarget.
	/// </summary>
	private int CompareByDistance (Transform t1, Transform t2)
	{
		Vector3 myPos = myT.position;
		float distance1 = (t1.position - myPos).sqrMagnitude;
		float distance2 = (t2.position - myPos).sqrMagnitude;
		return distance1.CompareTo (distance2);
	}
	//detect if the enemy enters the range, add it to the ememylist
	private void AttackRangeEnter (Collider other)
	{
		
		Transform tran = other.transform;
		enemyList.Add (tran);
		SortTargetList ();

	}
	
	//detect if the enemy exits the range, remove it to the ememylist
	private void AttackRangeExit (Collider other)
	{
		Transform tran = other.transform;
		enemyList.Remove (tran);
		SortTargetList ();
		// Losing the current target picks the nearest remaining enemy or clears the target.
		if (attackTarget && tran == attackTarget) {
			SelectAttackTarget ();
		}
	}
	
	
	private void PlayerMoveEnter (Collider other)
	{
		hasDestination = false;
	}
	
	
	
	protected void UpdateMovement ()
	{
		
		if (isDead || isStuned || isFreezed)
			return;
		if (!hasDestination) {

			
			
			

			if (attackTarget) {

				
						// Squared distances avoid a square root; the target is only chased while
						// alive and out of range, otherwise attack and stop.
						if ((attackTarget.position - attackTrans.position).sqrMagnitude > attackRange * attackRange) {
								if (!targetController.IsDead ())
										agent.SetDestination (attackTarget.position);

						} else {

								AttackTrigger ();
								agent.ResetPath ();
				
						}
				} else
						SelectAttackTarget ();
		}
			
	
		
		
		//if the current animation state is short range attack or skill cast, stop movement
		if ((attackRange < 5 && state.IsTag ("Attack")) || (state.IsTag ("Cast") && !state.IsName ("Base Layer.Storm"))) {
			agent.Stop ();
		} else {
			agent.Resume ();
		}
		
		
		
	}
	//Attack state machine
	protected virtual void AttackTrigger ()
	{
	}

	

	private void LateUpdate ()
	{
		if (isDead)
			return;
		// Dividing by 3 scales agent speed into the animator's Speed range.
		avatar.SetFloat ("Speed", agent.velocity.magnitude / 3);
	}
	
	
	
	
	
	

	
	public void MoveTo (Vector3 pos)
	{
		if (isDead || isStuned || isFreezed)
			return;
		// A manual move drops the target, and hasDestination stays true until the move collider is
		// reached.
		RemoveAttackTarget ();
		hasDestination = true;
		agent.SetDestination (pos);
		moveCollider.position = pos;

			

	}

	//preperation for the player character
	public override void ResetPlayer ()
	{

		avatar.SetBool("Cast1",true);
		avatar.SetFloat ("AttackSpeed", acd);
		SelectAttackTarget ();
	}

	//set attack target
	public void SetAttackTarget1 (Transform target)
	{
		
		
		hasDestination = false;
		SetAttackTarget (target);
		
		
		
	}

	public void SetAttackTarget (Transform target)
	{
		
		if (isDead || isStuned || isFreezed)
				return;

		targetController = target.GetComponent<UnitController> ();
		// A dead target is dropped from the list and the next nearest is tried; recursion ends
		// when the list empties.
		if(targetController.IsDead())
		{
			enemyList.Remove(target);
			SelectAttackTarget();
		}else
		{
			attackTarget = target;
		}
					
	}


	//find the nearest target to attack
	public void SelectAttackTarget ()
	{
		
		
		//get in the attack range		
		if (enemyList.Count > 0) {
			SetAttackTarget1 (enemyList [0]);

		} //no enemy around
		else {
			RemoveAttackTarget ();
		}
		
	}

	public void RemoveAttackTarget ()
	{
		
		attackTarget = null;
		targetController = null;
	}

	
//*****************virtual method to override********************
	

	//casting target skill, pass target, the postion of target to the character.
	public virtual void SetCastTarget (Transform target, Vector3 pos)
	{
		
	}
	//heal the given target
	public virtual void SetHealTarget (Transform target)
	{
		
	}
	//set the cast area
	public virtual void SetCastArea (Transform target, Vector3 pos)
	{
		
	}
	
	public virtual void SetCastCancel ()
	{
		
	}

	public virtual void Cast1 ()
	{
		//hightlight the skill button and trigger the tutorial
		if (ll.level == 2 && ll.currentStep == 2)
			StartCoroutine (ll.Tutorial (2));		
		if (ll.level == 2 && ll.currentStep == 5)
			StartCoroutine (ll.Tutorial (5));
		
	}
	public virtual void Cast2 ()
	{
		
	}
	public virtual void Cast3 ()
	{
		
	}




//*************************attacking, die, and others*******************
	//damage calculation
	public override void ApplyDamage (DamageEffect d)
	{
		//first check if the characters are already dead, can't be damaged anymore
		if (isDead)
			return;

		//mirror is a instance of the player character, no need to do damage calculation
		if (isMirror)
						return;
		if (invincible)
			return;

		// Example: 100 damage with a table factor of 0.5 and shield 20 leaves 30 life lost; a
		// shield at or above the scaled damage blocks the hit entirely.
		float damage = d.damage * DamageTable.Convert((int) d.type, (int) armorType);
		damage -= currentShield;
		
		if (damage > 0) {
			currentLife = Mathf.Clamp (currentLife - damage, 0f, maxLife);
			lifeBarColorTween.Reset ();
			lifeBarColorTween.Play (true);
		}
		
		// On levels 1 and 2 life can reach zero without death, and recovery there is fixed at 30
		// per second.
		if(currentLife <= 0 && ll.level > 2)
		{
			
			isDead = true;
			// Pending freeze and stun routines are stopped first so they cannot resume movement on
			// a dead hero.
			StopCoroutine ("FreezeRoutine");
			StopCoroutine ("StunRoutine");
			if (isFreezed) {
				StopFreeze ();
				Transform iceExplosion = PoolManager.Pools ["Magic"].Spawn (iceExp,myT.position + new Vector3(0,1f,0), Quaternion.identity);
				PoolManager.Pools ["Magic"].Despawn (iceExplosion, 2f);
			}
			if (isStuned)
				StopStun ();
			if(AudioController.GetAudio ())
				aud.PlayOneShot(dieClip);
			//judge game result
			
			rts.CameraRed();
			rts.ExitCastMode();
			
			avatar.SetBool("Die", true);
			lifeBarRoot.active = false;
			//spawn some blood effect
			Transform blood1 = PoolManager.Pools["Magic"].Spawn(rts.blood1,myT.position+new Vector3(0,UnityEngine.Random.Range(1.2f,1.8f),0),myT.rotation);
			PoolManager.Pools["Magic"].Despawn(blood1,6);
			
			Transform blood2 = PoolManager.Pools["Magic"].Spawn(rts.blood2,myT.position+new Vector3(0,UnityEngine.Random.Range(1.2f,1.8f),0),myT.rotation);
			PoolManager.Pools["Magic"].Despawn(blood2,6);
			
			Transform blood3 = PoolManager.Pools["Magic"].Spawn(rts.blood3,myT.position+new Vector3(0,UnityEngine.Random.Range(1.2f,1.8f),0),myT.rotation);
			PoolManager.Pools["Magic"].Despawn(blood3,6);

			StartCoroutine("DieRoutine");
			return;
		}
		
		// Freeze and stun are not applied while in the air; a new one restarts its routine, so the
		// latest duration replaces the old.
		if (!inAir && !isMirror) {
			if (d.freezeTime > 0) {
				StopCoroutine ("FreezeRoutine");
				StartCoroutine ("FreezeRoutine", d.freezeTime);
						}

			if (d.stunTime > 0) {
				StopCoroutine ("StunRoutine");
				StartCoroutine ("StunRoutine", d.stunTime);
			}
		}
	}

	//play the die animation
	IEnumerator DieRoutine ()
	{
		// At 0.2 time scale the one-second wait lasts about five real seconds of slow motion
		// before normal speed returns.
		Time.timeScale = 0.2f;
		yield return new WaitForSeconds (1f);
		
		Time.timeScale = 1;
		yield return new WaitForSeconds (3);
		StartCoroutine (ll.Fail ());
	}
	
	
	

	public void PlayAckVocal ()
	{
		
		// Half of the calls play nothing.
		if (UnityEngine.Random.value < 0.5f)
			return;
		int vocalIndex = UnityEngine.Random.Range (0, ackVocals.Length);
		if(AudioController.GetAudio ())
			aud.PlayOneShot (ackVocals [vocalIndex]);
	}


	public void PlayAttackVocal ()
	{
		int vocalIndex = UnityEngine.Random.Range (0, attackVocals.Length);
		if(AudioController.GetAudio ())
			aud.PlayOneShot (attackVocals [vocalIndex]);
		
	}
	//play stun animation
	IEnumerator StunRoutine (float stunTime)
	{
		
		// Stun and freeze exclude each other: starting one stops the other's routine and effect,
		// before its own start stops the agent.
		if (isFreezed) {
			StopCoroutine ("FreezeRoutine");
			StopFreeze ();
		}

		StartStun ();
		yield return new WaitForSeconds (stunTime);
		
		StopStun ();
		
	}
	//stun actions
	private void StartStun ()
	{
		

		isStuned = true;
		rts.ExitCastMode ();
		agent.Stop ();
		avatar.SetBool ("Stun", true);
		
		stunObj.active = true;
		
	}
	//exit stun
	private void StopStun ()
	{
		
		isStuned = false;
		avatar.SetBool ("Stun", false);
		stunObj.active = false;
		agent.Resume ();
		
	}




	//play ice animation
	IEnumerator FreezeRoutine (float freezeTime)
	{
		
		iceParticle.Play ();
		// The ice appear tween plays and the ice turns only on a fresh freeze, not when an
		// existing freeze is renewed.
		if (!isFreezed) {
			iceBaseTrans.localEulerAngles = new Vector3 (0, UnityEngine.Random.Range (0, 180), 0);
			iceAppear.Play (true);
		}
		
		if (isStuned) {
			StopCoroutine ("StunRoutine");
			StopStun ();
		}

		StartFreeze ();

		
		yield return new WaitForSeconds (freezeTime);
		
		StopFreeze ();
		
		
	}

	//ice actions
	private void StartFreeze ()
	{
		
				isFreezed = true;

				rts.ExitCastMode ();
				agent.Stop ();
				avatar.speed = 0;
		
	}

	//exit ice
	private void StopFreeze ()
	{

		iceDisappear.Play (true);
		isFreezed = false;
		avatar.speed = 1;

		agent.Resume ();
		
	}



	
}

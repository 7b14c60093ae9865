/*
 * Drives a melee hero with four cooldown skills: a targeted heal, a forward dash that stuns the
 * attack target, a slow-motion burst that makes nearby units invincible, and a revive. Each frame,
 * Update refreshes the life bar and clears animator parameters once their state has been entered.
 * It then redraws the cooldown sliders, moves the unit and slides the map marker. Each skill entry
 * point checks its skill flag, the dead/stunned/frozen flags and a per-skill ready time before
 * starting a coroutine and pushing that ready time forward by the skill's cooldown. Normal attacks
 * only set an animator parameter; damage is dealt when AttackRight, AttackLeft or AttackJump runs
 * and calls Attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ThinksquirrelSoftware.Utilities;
[RequireComponent(typeof(NavMeshAgent))]
[AddComponentMenu("Controller/RTS/Paladin")]
public class RTSPaladin : PlayerController
{
    public UIFilledSprite f1slider, f2slider, f3slider, f4slider;
    public UITweener f1Tweener,f2Tweener,f3Tweener,f4Tweener;
    /// <summary>
    /// Records which targeted skill is waiting for a target, for SetCastCancel; in this class only
    /// Cast1 sets it, to 1.
    /// </summary>
    int castIndex;
    public TweenColor f1Color,f2Color,f3Color;
	
	public ParticleSystem slash1,slash2;

    public AudioClip[] attackClips;
    public AudioClip attackJumpClip;
    public AudioClip shieldClip;
    public AudioClip shieldStartClip;
    public AudioClip angelClip;

    public Transform healParticle;
    public AudioClip healClip;
    public AudioClip healSkillClip;

	public ParticleSystem shieldParticle;
	public ParticleSystem angelParticle;
	public Transform angelShield;

    public Transform reviveParticle;

    /// <summary>
    /// When true, Attack damages every unit collider in range instead of only the attack target.
    /// </summary>
    bool aoe;

    public GameObject aura;

    /// <summary>
    /// Cooldowns in seconds for Cast1, Cast2, Cast3 and RequestRevive.
    /// </summary>
    float f1cd = 12f, f2cd = 8, f3cd = 50f, f4cd=25f;
    /// <summary>
    /// Ready times, compared against Time.time; a skill can fire once Time.time passes its value.
    /// </summary>
    float f1cdPlus = -1, f2cdPlus = -1, f3cdPlus = -1,f4cdPlus=-1;
    /// <summary>
    /// These flags make the ready flash play once per cooldown: they are cleared when the flash
    /// starts and set again while the slider is above 0.
    /// </summary>
    bool f1flash=true,f2flash=true,f3flash=true,f4flash=true;

    void Start()
    {
        if (skill4)
        {
            // The aura is switched on before base.Start runs.
            aura.active = true;
        }
        base.Start();
        // All four skills begin on cooldown at spawn, so Cast3, for example, cannot be used for
        // the first 50 seconds.
        StartSkillCooldown();
    }

    void StartSkillCooldown()
    {
        f1cdPlus = Time.time + f1cd;
        f2cdPlus = Time.time + f2cd;
        f3cdPlus = Time.time + f3cd;
        f4cdPlus = Time.time + f4cd;
    }

	void Update () 
    {
        //update life bar
        UpdateLifeBar();

        ResetAnimState();

        UpdateSkillCooldown();

        UpdateMovement();

        // update map
        var distRatio = Vector3.Distance(transform.position, startPoint.transform.position) / pointDistance;
        // The ratio is the distance from the start point over the full path length, mirrored when
        // startPointDir is set; e.g. 30 / 120 = 0.25, reversed to 0.75, then scaled by the bar's
        // width.
        if (startPointDir)
            distRatio = 1-distRatio;
        var moveMapDistance = mapBar.transform.localScale.x * distRatio;
        map.transform.localPosition = new Vector3(moveMapDistance, 0, 0);
	}

    void UpdateSkillCooldown()
    {
        // Fill is the fraction of cooldown left: cast at t=100 gives a ready time of 112, so at
        // t=106 fill is 6/12 = 0.5.
        if (Time.time < f1cdPlus)
            f1slider.fillAmount = (f1cdPlus - Time.time) / f1cd;
        else
            f1slider.fillAmount = 0;

        //reset flash
        if (f1flash && f1slider.fillAmount == 0)
        {
            // Starts the color flash on the first frame the fill reaches 0; clearing the flag
            // keeps it from restarting every frame.
            f1Color.Play(true);
            f1flash = false;
        }
        else if (f1slider.fillAmount != 0)
        {
            // While cooling down, the tween is disabled and the flag is re-armed for the next
            // ready moment.
            f1Color.enabled = false;
            f1flash = true;
        }
        if (Time.time < f2cdPlus)
            f2slider.fillAmount = (f2cdPlus - Time.time) / f2cd;
        else
            f2slider.fillAmount = 0;

        //reset flash
        if (f2flash && f2slider.fillAmount == 0)
        {
            f2Color.Play(true);
            f2flash = false;
        }
        else if (f2slider.fillAmount != 0)
        {
            f2Color.enabled = false;
            f2flash = true;
        }

        if (Time.time < f3cdPlus)
            f3slider.fillAmount = (f3cdPlus - Time.time) / f3cd;
        else
            f3slider.fillAmount = 0;
        //reset flash
        if (f3flash && f3slider.fillAmount == 0)
        {
            f3Color.Play(true);
            f3flash = false;
        }
        else if (f3slider.fillAmount != 0)
        {
            f3Color.enabled = false;
            f3flash = true;
        }

        // The revive slider is filled the same way but has no flash.
        if (Time.time < f4cdPlus)
            f4slider.fillAmount = (f4cdPlus - Time.time) / f4cd;
        else
            f4slider.fillAmount = 0;
    }

    protected override void AttackTrigger()
    {
        // A normal attack waits until neither the current nor the next animator state is tagged
        // Cast and the interval acd has passed since the last attack.
        if (!state.IsTag("Cast")&& !nextState.IsTag("Cast") && Time.time >= acdPlus)
        {
            // The int overload excludes 4, giving 1, 2 or 3; 1 and 3 both become 1, so variant 2
            // is picked one time in three.
            int variant = UnityEngine.Random.Range(1, 4);
            if (variant != 2)
            	variant=1;
            NormalAttack("Attack", variant);
            acdPlus = Time.time + acd;
        }
    }

    void ResetAnimState()
    {
        // Caches base-layer state info that AttackTrigger, Cast2, Cast3 and RequestRevive read
        // later in the frame.
        state = avatar.GetCurrentAnimatorStateInfo(0);
        nextState = avatar.GetNextAnimatorStateInfo(0);

        // Once the animator is inside a requested state, its parameter is cleared so the request
        // plays once rather than staying set.
        if (state.IsName("Base Layer.Attack"))
        {
            avatar.SetInteger("Attack", 0);
        }
        else if (state.IsName("Base Layer.Attack_jump"))
        {
            avatar.SetInteger("Attack", 0);
        }
        else if (state.IsName("Base Layer.Ulti"))
        {
            avatar.SetBool("Ulti", false);
        }
        else if (state.IsName("Base Layer.Heal"))
        {
            avatar.SetBool("Heal", false);
        }
        else if (state.IsName("Base Layer.Shield"))
        {
            avatar.SetBool("Shield", false);
        }
        else if (state.IsName("Base Layer.Stun"))
        {
            avatar.SetBool("Stun", false);
        }
        else if (state.IsTag("Die"))
        {
            avatar.SetBool("Die", false);
        }
    }

    void NormalAttack(string animParam, int variant)
    {
        if (attackTarget)
        {
            // Uses the target's x and z with its own height, so the unit turns only around its
            // vertical axis.
            myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
            avatar.SetInteger(animParam, variant);
        }
    }

    public override void SetCastTarget(Transform target, Vector3 pos)
    {
        // Only the target is used; the point pos has no effect here.
        if (target)
        {
            SetAttackTarget(target);
        }
    }

    public override void SetHealTarget(Transform target)
    {
        // The cooldown starts here, once a heal target is given, and not in Cast1, which only
        // enters Heal targeting mode; SetCastCancel does not touch the cooldown.
        StartCoroutine(StartCast1(target));

        f1slider.fillAmount = 0;
        f1cdPlus = Time.time + f1cd;
    }

    public override void SetCastCancel()
    {
        // Stops and rewinds the button tween of the skill that was awaiting a target; any other
        // castIndex value does nothing.
        switch (castIndex)
        {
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

    public override void Cast1()
    {
        if (!skill0||isDead || isStuned || isFreezed)
        {
            return;
        }

        if (Time.time>f1cdPlus)
        {
            // Leaves any current targeting mode before entering Heal mode and animating the skill
            // 1 button.
            rts.ExitCastMode();
            rts.CastMode(RTSController.ControlState.Heal);
			castIndex = 1;
			f1Tweener.enabled = true;
        }
    }

    public override void Cast2()
    {
        if (!skill1||isDead || isStuned || isFreezed)
        {
            return;
        }

        // Blocked while the Shield or Ulti animation plays, so these skills cannot cut each other
        // off; the cooldown starts immediately.
        if (Time.time > f2cdPlus && !state.IsName("Base Layer.Shield") && !state.IsName("Base Layer.Ulti"))
        {
            rts.ExitCastMode();
            f2slider.fillAmount = 0;
            StartCoroutine("StartCast2");
            f2cdPlus = Time.time + f2cd;
        }
    }

    public override void Cast3()
    {
        if (!skill2||isDead || isStuned || isFreezed)
        {
            return;
        }

        if (Time.time > f3cdPlus && !state.IsName("Base Layer.Shield") && !state.IsName("Base Layer.Ulti"))
        {
            rts.ExitCastMode();
            f3slider.fillAmount = 0;
            StartCoroutine("StartCast3");
            f3cdPlus = Time.time + f3cd;
        }
    }

    public override void RequestRevive(UnitController uc)
    {
        if (!skill5||isDead || isStuned || isFreezed)
        {
            return;
        }

        if (Time.time > f4cdPlus && !state.IsName("Base Layer.Shield") && !state.IsName("Base Layer.Ulti"))
        {
            f4slider.fillAmount = 0;
            // The string overload passes uc as the coroutine's single argument.
            StartCoroutine("StartCast4",uc);
            f4cdPlus = Time.time + f4cd;
        }
    }

    [RPC]
	IEnumerator StartCast1(Transform target)
	{
		avatar.SetBool ("Heal", true);

        yield return new WaitForSeconds(0.5f);
		
		// The heal lands 0.5 seconds after the animation starts and restores currentShield × 20
		// life (e.g. 5 gives 100); with no target, the caster heals itself.
		if (target) 
		{
			UnitController uc = target.GetComponent<UnitController>();
			uc.AddLife(currentShield * 20f,healParticle);
		} 
		else 
		{
			AddLife(currentShield * 20f,healParticle);
		}
		if (AudioController.GetAudio ())
						aud.PlayOneShot (healClip);
	}

    IEnumerator StartCast2()
    {
        avatar.SetBool("Shield", true);

        if (AudioController.GetAudio())
            aud.PlayOneShot(shieldStartClip);

        // A lower avoidancePriority makes other agents give way during the dash, and clearing the
        // path and hasDestination keeps navigation from pulling against the tween.
        agent.avoidancePriority = 1;
        agent.ResetPath();
        hasDestination = false;

        // Moves 2 units forward over 0.3 seconds; the matching wait lets the dash finish before
        // the priority returns to 50.
        iTween.MoveTo(gameObject, iTween.Hash("position", myT.position + myT.TransformDirection(Vector3.forward) * 2, "time", 0.3f, "easeType", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.3f);

        agent.avoidancePriority = 50;

        if (attackTarget)
        {
            myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
        }

        // Layer 16 colliders sit under a unit's transform; only those whose parent is the attack
        // target receive a zero-damage hit that stuns for 4 seconds without camera shake.
        Collider[] cs = Physics.OverlapSphere(myT.position, 2, 1<<16);
        if (cs.Length > 0)
        {
            foreach (Collider c in cs)
            {
                if (c.transform.parent == attackTarget)
                {
                    UnitController uc = c.transform.parent.GetComponent<UnitController>();
                    if (uc.avatar)
                    {
                        DamageEffect d = new DamageEffect(0, UnitController.AttackType.Hero);
                        d.stunTime = 4f;
						d.shake = false;
                        uc.ApplyDamage(d);

						if (AudioController.GetAudio ())
							aud.PlayOneShot (shieldClip);
						shieldParticle.Play();
                    }
                }
            }
        }
    }

	IEnumerator StartCast3()
	{
        avatar.SetBool("Ulti", true);

        yield return new WaitForSeconds(0.45f);

        // WaitForSeconds runs on scaled time, so at 0.4 the 0.2 s wait lasts 0.5 real seconds and
        // the 0.4 s wait lasts 1 real second.
        Time.timeScale = 0.4f;

        yield return new WaitForSeconds(0.2f);

        rts.CameraYellow();

		angelParticle.Play ();

		if (AudioController.GetAudio ())
			aud.PlayOneShot (angelClip);

        // Layers 10 and 26 are separate bits, so adding them is the same as OR-ing them into one
        // mask. Unlike the layer 16 hits, UnitController is read from the collider's own object.
        Collider[] cs = Physics.OverlapSphere(myT.position, 8, (1 << 10) + (1 << 26));
        if (cs.Length > 0)
        {
            foreach (Collider c in cs)
            {
                UnitController uc = c.gameObject.GetComponent<UnitController>();
                uc.AddInvincible(angelShield);
            }
        }

        yield return new WaitForSeconds(0.4f);
        Time.timeScale = 1f;
	}

    IEnumerator StartCast4(UnitController uc)
    {
        // Reuses the Heal animation, and the revive happens 0.5 seconds later.
        avatar.SetBool("Heal", true);

        yield return new WaitForSeconds(0.5f);
        uc.Revive(reviveParticle);
        if (AudioController.GetAudio())
            aud.PlayOneShot(healClip);
    }

    void AttackRight()
    {
        PlayRandomAttackAudio();
        Attack(currentDamage);
    }

    void AttackLeft()
    {
        PlayRandomAttackAudio();
        Attack(currentDamage);
    }

    void AttackJump()
    {
        if (AudioController.GetAudio())
            aud.PlayOneShot(attackJumpClip);
        // The jump hit deals three times currentDamage, e.g. 30 becomes 90.
        Attack(currentDamage * 3);
    }

    void Attack(float damage)
    {
        if (attackTarget)
        {
            myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
        }

        if (aoe)
        {
            // In AoE mode every layer 16 collider within attackRange of attackTrans is hit through
            // its parent's UnitController.
            Collider[] cs = Physics.OverlapSphere(attackTrans.position, attackRange, 1 << 16);
            if (cs.Length > 0)
            {
                foreach (Collider c in cs)
                {
                    UnitController uc = c.transform.parent.GetComponent<UnitController>();
                    if (uc.avatar)
                    {
                        uc.ApplyDamage(new DamageEffect(damage, attackType));
                    }
                }
            }
        }
        else if (attackTarget)
        {
            Collider[] cs = Physics.OverlapSphere(attackTrans.position, attackRange, 1 << 16);
            if (cs.Length > 0)
            {
                foreach (Collider c in cs)
                {
                    // Damage goes through targetController for each of the target's colliders
                    // found inside the sphere.
                    if (c.transform.parent == attackTarget)
                    {
                        targetController.ApplyDamage(new DamageEffect(damage, attackType));
                        
                    }
                }
            }
        }
    }

    void PlayRandomAttackAudio()
    {
        // The int overload returns 0 to Length−1, so attackClips must hold at least one clip.
        int clipIndex = UnityEngine.Random.Range(0, attackClips.Length);
        if (AudioController.GetAudio())
            aud.PlayOneShot(attackClips[clipIndex]);
    }
}

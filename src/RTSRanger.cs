/*
 * Drives a ranged hero whose normal attacks draw an arrow through animation events and fire a
 * pooled SpearProjectile at the target cached when the draw began. Cast1 speeds up attacks for 15
 * seconds. Cast2 places a mirror copy beside the hero for 10 seconds. Cast3 enters area targeting,
 * after which SetCastArea drops an arrow rain at the chosen point. The life bar, map marker,
 * cooldown sliders, flash flags and skill gating work as in RTSPaladin: each skill checks its
 * flag, the dead/stunned/frozen state and its ready time, then moves that time forward by its
 * cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ThinksquirrelSoftware.Utilities;
[RequireComponent(typeof(NavMeshAgent))]
[AddComponentMenu("Controller/RTS/Ranger")]
public class RTSRanger : PlayerController
{
    public UIFilledSprite f1slider, f2slider, f3slider;
    public TweenColor f1Color, f2Color, f3Color;
    public UITweener f1Tweener, f2Tweener, f3Tweener;
    /// <summary>
    /// In this class only Cast3 sets this, to 3, so SetCastCancel can rewind the skill 3 button.
    /// </summary>
    int castIndex;
    public Transform arrowTransform;
    public Transform arrowProjectile;

    public ParticleSystem bowParticle;

    public AudioClip attackClip;

    public AudioClip mirrorClip;

    public Transform arrowRain;
    public AudioClip arrowRainClip;

    /// <summary>
    /// Cooldowns in seconds for Cast1, Cast2 and Cast3.
    /// </summary>
    float f1cd = 25f, f2cd = 20f, f3cd = 50f;
    public float f1cdPlus = -1;
    float f2cdPlus = -1, f3cdPlus = -1;
    bool f1flash = true, f2flash = true, f3flash = true, f4flash = true;

    public GameObject aura;

    void Start()
    {
        if (skill4)
        {
            aura.active = true;
        }
        base.Start();
        // Every skill starts on cooldown at spawn; Cast3 waits its full 50 seconds.
        StartSkillCooldown();
    }


    void StartSkillCooldown()
    {
        f1cdPlus = Time.time + f1cd;
        f2cdPlus = Time.time + f2cd;
        f3cdPlus = Time.time + f3cd;
    }

    // Update is called once per frame
    void Update()
    {
        //update life bar
        UpdateLifeBar();

        ResetAnimState();

        UpdateSkillCooldown();

        UpdateMovement();

        // update map
        var distRatio = Vector3.Distance(transform.position, startPoint.transform.position) / pointDistance;
        // Maps distance along the path to the marker position, reversed when startPointDir is set.
        if (startPointDir)
            distRatio = 1 - distRatio;
        var moveMapDistance = mapBar.transform.localScale.x * distRatio;
        map.transform.localPosition = new Vector3(moveMapDistance, 0, 0);
    }

    void UpdateSkillCooldown()
    {
        // Fill is the fraction of cooldown left: a Cast2 at t=40 becomes ready at 60, so at t=55
        // fill is 5/20 = 0.25.
        if (Time.time < f1cdPlus)
            f1slider.fillAmount = (f1cdPlus - Time.time) / f1cd;
        else
            f1slider.fillAmount = 0;

        //reset flash
        if (f1flash && f1slider.fillAmount == 0)
        {
            f1Color.Play(true);
            f1flash = false;
        }
        else if (f1slider.fillAmount != 0)
        {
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
    }
    protected override void AttackTrigger()
    {
        // Attacks wait until no Cast-tagged state is current or next and acd seconds have passed.
        if (!state.IsTag("Cast") && !nextState.IsTag("Cast") && Time.time >= acdPlus)
        {
            NormalAttack();
            acdPlus = Time.time + acd;
        }
    }

    void ResetAnimState()
    {
        // Each requested state's parameter is cleared once the animator has entered it, so the
        // request plays once.
        state = avatar.GetCurrentAnimatorStateInfo(0);
        nextState = avatar.GetNextAnimatorStateInfo(0);

        if (state.IsName("Base Layer.Attack"))
        {
            avatar.SetBool("Attack", false);
        }
        else if (state.IsName("Base Layer.Cast1"))
        {
            avatar.SetBool("Cast1", false);
        }
        else if (state.IsName("Base Layer.Cast2"))
        {
            avatar.SetBool("Cast2", false);
        }
        else if (state.IsName("Base Layer.Cast3"))
        {
            avatar.SetBool("Cast3", false);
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

    void NormalAttack()
    {
        if (attackTarget)
        {
            // ReleaseArrow fires at this cached target, even if attackTarget changes before the
            // release.
            attackTargetCache = attackTarget;
            avatar.SetBool("Attack", true);
        }
    }

    void PullArrow()
    {
        // Shows the nocked arrow; ReleaseArrow and RunStart hide it again.
        arrowTransform.gameObject.active = true;
    }

    void ReleaseArrow()
    {
        arrowTransform.gameObject.active = false;

        if (AudioController.GetAudio())
            aud.PlayOneShot(attackClip);
        // The arrow is spawned from the Magic pool at the nocked arrow's position; it gets a
        // target and damage only when a cached target exists.
        Transform t = PoolManager.Pools["Magic"].Spawn(arrowProjectile, arrowTransform.position, myT.rotation);
        if (attackTargetCache)
        {
            myT.LookAt(new Vector3(attackTargetCache.position.x, myT.position.y, attackTargetCache.position.z));
            SpearProjectile sp = t.GetComponent<SpearProjectile>();
            sp.SetTarget(attackTargetCache);
            DamageEffect d = new DamageEffect(currentDamage, attackType);
            // With skill5, the arrow's damage effect carries a bounty of 4.
            if (skill5)
                d.bounty = 4;
            sp.SetDamage(d);
        }
    }

    void RunStart()
    {
        arrowTransform.gameObject.active = false;
    }

    void IdleStart()
    {

        arrowTransform.gameObject.active = true;
    }

    /// <summary>
    /// Cast1Prepare, Cast1Start and Cast1End are animation events of the Cast1 state; the slow
    /// motion set here stays in effect until Cast1Start sets the time scale back to 1.
    /// </summary>
    void Cast1Prepare()
    {

        arrowTransform.gameObject.active = true;
        // The camera routine is started on rts, so it runs on that component.
        rts.StartCoroutine("CameraToAndRotate", myT.position);

        Time.timeScale = 0.4f;
    }

    void Cast1Start()
    {
        // Restarting FastRoutine by name gives it a fresh 15-second window, and normal speed is
        // restored here.
        StopCoroutine("FastRoutine");
        StartCoroutine("FastRoutine");
        Time.timeScale = 1f;
    }

    void Cast1End()
    {
        arrowTransform.gameObject.active = false;
        // Fires an extra arrow at the current attack target, always with a bounty of 3.
        if (attackTarget)
        {
            attackTargetCache = attackTarget;
            if (AudioController.GetAudio())
                aud.PlayOneShot(attackClip);
            Transform t = PoolManager.Pools["Magic"].Spawn(arrowProjectile, arrowTransform.position, myT.rotation);
            if (attackTargetCache)
            {
                myT.LookAt(new Vector3(attackTargetCache.position.x, myT.position.y, attackTargetCache.position.z));
                SpearProjectile sp = t.GetComponent<SpearProjectile>();
                sp.SetTarget(attackTargetCache);
                DamageEffect d = new DamageEffect(currentDamage, attackType);
                d.bounty = 3;
                sp.SetDamage(d);
            }


        }
    }

    public override void SetCastArea(Transform target, Vector3 pos)
    {
        if (target)
        {
            SetAttackTarget(target);
        }
        // The arrow rain and the skill 3 cooldown start only once an area is given; Cast3 itself
        // only enters AreaCast mode.
        StartCoroutine(StartCast3(pos));

        f3slider.fillAmount = 0;
        f3cdPlus = Time.time + f3cd;
    }


    public override void SetCastCancel()
    {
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

        if (Time.time >= f1cdPlus)
        {
            rts.ExitCastMode();

            f1slider.fillAmount = 0;
            // Stopping by name before starting means a repeat cast replaces the running boost
            // instead of stacking a second one.
            StopCoroutine("FastRoutine");
            StartCoroutine("FastRoutine");
            f1cdPlus = Time.time + f1cd;
            base.Cast1();
        }
    }

    public override void Cast2()
    {
        if (!skill1||isDead || isStuned || isFreezed)
        {
            return;
        }

        if (Time.time > f2cdPlus)
        {
            rts.ExitCastMode();

            f2slider.fillAmount = 0;
            // As with FastRoutine, a repeat cast restarts the mirror's 10-second lifetime.
            StopCoroutine("MirrorRoutine");
            StartCoroutine("MirrorRoutine");
            f2cdPlus = Time.time + f2cd;
        }
    }

    public override void Cast3()
    {
        if (!skill2||isDead || isStuned || isFreezed)
        {
            return;
        }

        if (Time.time > f3cdPlus)
        {
            rts.ExitCastMode();
            // Puts the controller in area targeting and animates the skill 3 button until an area
            // is chosen or the cast is cancelled.
            rts.CastMode(RTSController.ControlState.AreaCast);
            castIndex = 3;
            f3Tweener.enabled = true;
        }
    }

    IEnumerator FastRoutine()
    {
        // acd is both the interval AttackTrigger waits and the AttackSpeed animator float; after
        // 15 scaled seconds both are set to 0.6.
        acd = 0.4f;
        avatar.SetFloat("AttackSpeed", acd);

        bowParticle.Play();
        yield return new WaitForSeconds(15);
        acd = 0.6f;
        avatar.SetFloat("AttackSpeed", acd);
        bowParticle.Stop();
    }

    IEnumerator MirrorRoutine()
    {
        // The copy starts at the hero's position and rotation, and SetDead(false) brings it back
        // to life before it moves.
        var mirrorTransform = mirror.transform;

        Vector3 relativeRight = myT.TransformDirection(Vector3.right);
        Vector3 relativeLeft = myT.TransformDirection(Vector3.left);
        mirrorTransform.rotation = myT.rotation;
        mirrorTransform.position = myT.position;

        mirrorObj.active = true;

        mirror.SetDead(false);

        // A coin flip decides the sides: the copy and the hero slide 0.8 units apart in opposite
        // directions over 0.8 seconds.
        if (UnityEngine.Random.value > 0.5f)
        {
            iTween.MoveTo(mirrorTransform.gameObject, iTween.Hash("position", myT.position + relativeLeft * 0.8f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutElastic));
            iTween.MoveTo(gameObject, iTween.Hash("position", myT.position + relativeRight * 0.8f, "time", 0.8f, "easetype", iTween.EaseType.easeInElastic));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", myT.position + relativeLeft * 0.8f, "time", 0.8f, "easetype", iTween.EaseType.easeInElastic));
            iTween.MoveTo(mirrorTransform.gameObject, iTween.Hash("position", myT.position + relativeRight * 0.8f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutElastic));

        }
        if (AudioController.GetAudio())
            aud.PlayOneShot(mirrorClip);
        // This requests the Cast1 state, whose animation events call Cast1Prepare, Cast1Start and
        // Cast1End during this skill.
        avatar.SetBool("Cast1", true);

        mirror.ResetPlayer();

        // After 10 seconds the copy is marked dead and its agent stops driving its position. It is
        // then moved 100 units down and deactivated.
        yield return new WaitForSeconds(10);
        mirror.SetDead(true);
        mirror.agent.updatePosition = false;
        mirrorObj.transform.position -= new Vector3(0, 100f, 0);
        mirrorObj.active = false;
    }

    IEnumerator StartCast3(Vector3 pos)
    {
        if (AudioController.GetAudio())
            aud.PlayOneShot(arrowRainClip);
        yield return new WaitForSeconds(0.2f);

        // The rain is placed 0.25 units below the chosen point and returned to the pool after 4
        // seconds.
        Transform t = PoolManager.Pools["Magic"].Spawn(arrowRain, pos - new Vector3(0, 0.25f, 0), Quaternion.identity);
        PoolManager.Pools["Magic"].Despawn(t,4);

        Starfall sf = t.GetComponent<Starfall>();
        // Rain damage is twice currentDamage, e.g. 40 gives 80.
        sf.damage = currentDamage*2;

        // The waits run on scaled time, so at 0.4 the 0.1 s wait lasts 0.25 real seconds and the
        // 0.7 s wait 1.75 real seconds.
        Time.timeScale = 0.4f;

        yield return new WaitForSeconds(0.1f);

        rts.CameraBlack();

        CameraShake.Shake();

        yield return new WaitForSeconds(0.7f);
        Time.timeScale = 1f;
    }
}

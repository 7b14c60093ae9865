/*
 * A ranged unit controller that repeats RTSRanger's bow attack logic without skills, cooldown
 * sliders, life bar or map marker, so Update only resets animator parameters and moves. Its arrows
 * are pooled SpearProjectiles carrying plain damage with no bounty. Perform turns the first entry
 * of enemyList into its attack target.
 */
using UnityEngine;
[RequireComponent(typeof(NavMeshAgent))]
[AddComponentMenu("Controller/RTS/RangerMirror")]
public class RTSRangerMirror : PlayerController
{
    public Transform arrowTransform;
    public Transform arrowProjectile;

    public ParticleSystem bowParticle;

    public AudioClip attackClip;

    // Update is called once per frame
    void Update()
    {
        ResetAnimState();

        UpdateMovement();
    }
    protected override void AttackTrigger()
    {
        // Uses the same rule as RTSRanger: no Cast-tagged current or next state, and acd seconds
        // since the last attack.
        if (!state.IsTag("Cast") && !nextState.IsTag("Cast") && Time.time >= acdPlus)
        {
            NormalAttack();
            acdPlus = Time.time + acd;
        }
    }

    void ResetAnimState()
    {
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
        else if (state.IsName("Base Layer.Perform"))
        {
            // The Perform parameter is cleared once the animator has entered the Perform state.
            avatar.SetBool("Perform", false);
        }
    }

    void NormalAttack()
    {
        if (attackTarget)
        {
            // ReleaseArrow aims at this cached target even if attackTarget changes before the
            // release.
            attackTargetCache = attackTarget;
            avatar.SetBool("Attack", true);
        }
    }

    void Perform()
    {
        // An empty enemyList leaves the attack target unchanged.
        if (enemyList.Count>0)
        {
            SetAttackTarget(enemyList[0]);
        }
    }

    void PullArrow()
    {
        arrowTransform.gameObject.active = true;
    }

    void ReleaseArrow()
    {
        arrowTransform.gameObject.active = false;

        if (AudioController.GetAudio())
            aud.PlayOneShot(attackClip);
        Transform t = PoolManager.Pools["Magic"].Spawn(arrowProjectile, arrowTransform.position, myT.rotation);
        if (attackTargetCache)
        {
            myT.LookAt(new Vector3(attackTargetCache.position.x, myT.position.y, attackTargetCache.position.z));
            SpearProjectile sp = t.GetComponent<SpearProjectile>();
            sp.SetTarget(attackTargetCache);
            // Unlike RTSRanger, no bounty is set on the damage.
            sp.SetDamage(new DamageEffect(currentDamage, attackType));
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
}

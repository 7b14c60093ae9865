/*
 * Base for all units: holds life, shield and damage as base values plus working current values,
 * and declares empty virtual hooks such as ApplyDamage for subclasses. Auras and timed buffs write
 * the current values straight from the base ones. Bloodlust, ice shield and invincibility each
 * spawn a pooled effect pinned to the unit through TransformConstraint and run a coroutine started
 * by name. Reapplying an active buff restarts its timer and keeps the existing effect, while
 * Revive and AddLife spawn a two-second follow effect.
 */
using UnityEngine;
using System.Collections;

public class UnitController : MonoBehaviour {
	
	// attributes
	public float maxLife = 400.0f;
	protected float lifeRecoveryRatio = 0.02f;
	public float baseShield = 2.0f;
	public float baseDamage = 20.0f;
	protected Transform myT;
	protected bool isDead;
	public enum ArmorType { Heavy, Light, Void, Hero };
	public enum AttackType { Normal, Piercing , Magic, Hero}
	
	// nav variables
	[HideInInspector] 
	public NavMeshAgent agent;
	public Animator avatar;
	// combat
	public bool rangeUnit;
	public AttackType attackType;
	public ArmorType armorType;
	
	/// <summary>
	/// Auras and buffs assign these absolutely from the base values rather than adding to them.
	/// </summary>
	protected float currentLife;
	protected float lifeRecovery;
	protected float baseLifeRecovery;
	protected float currentShield;
	protected float currentDamage;
	
	// bloodlust
	protected bool bloodlustOn = false;
	protected Transform bloodlustInstance;
	
	// ice shield
	protected bool iceShieldOn;
	protected Transform iceShieldInstance;
	public Transform neckTransform;
	
	// invincible
	protected bool invincible;
	protected Transform invincibleInstance;

	public bool IsDead() {
		return isDead;
	}
	
	public void SetDead(bool dead) {
		isDead = dead;
	}
	
	public virtual void ApplyDamage(DamageEffect d){
		
	}
	
	public virtual void ResetFromDead () {
		
	}
	
	public virtual void ResetPlayer() {
		
	}
	
	public virtual void RequestIceShield(UnitController uc) {
		
	}
	
	public virtual void RequestRevive (UnitController uc) {
		
	}
	
	public virtual void RequestBloodlust(UnitController uc) {
		
	}
	
	public virtual void MakeHUDVisible() {
		
	}
	
	public GameObject armorAuraObj;
	public GameObject trueshotAuraObj;
	
	protected bool armorAuraOn;
	protected bool trueshotAuraOn;
	
	public void AddAura (AuraCollider.AuraType aura) {
		
		switch (aura) {
			case AuraCollider.AuraType.Trueshot:
				// Trueshot only affects ranged units: a base of 20 becomes 26.
				if (rangeUnit) {
					trueshotAuraOn = true;
					currentDamage = baseDamage * 1.3f;
					trueshotAuraObj.active = true;
				}
				break;
			case AuraCollider.AuraType.Armor:
				armorAuraOn = true;
				// The armor aura turns a base shield of 2 into 7.
				currentShield = baseShield + 5;
				armorAuraObj.active = true;		
				break;
		}
	}
	
	public void RemoveAura (AuraCollider.AuraType aura) {
		
		switch (aura) {
			case AuraCollider.AuraType.Trueshot:
				
				if (rangeUnit) {
					trueshotAuraOn = false;
					currentDamage = baseDamage;
					trueshotAuraObj.active = false;
				}
				
				break;
			case AuraCollider.AuraType.Armor:
				
				armorAuraOn = false;
				currentShield = baseShield;
				armorAuraObj.active = false;		
				
				break;
		}
	}
	
	/*************** Revive ***************/
	
	public void Revive (Transform effect) {
		
		// The effect follows the unit and is pooled back after 2 s. ResetFromDead is the subclass
		// hook run before the Revive animation bool is set.
		Transform instance = PoolManager.Pools["Magic"].Spawn(effect, myT.position + new Vector3(0f, 0.2f, 0f), Quaternion.identity);
		TransformConstraint tc = instance.GetComponent<TransformConstraint>();
		tc.target = myT;
		PoolManager.Pools["Magic"].Despawn(instance, 2f);
		
		ResetFromDead();
		avatar.SetBool("Revive", true);
		
	}
	
	/*************** Life ***************/
	
	public void AddLife (float add, Transform effect) {
		Transform instance = PoolManager.Pools["Magic"].Spawn(effect, myT.position + new Vector3(0f, 0.2f, 0f), Quaternion.identity);
		TransformConstraint tc = instance.GetComponent<TransformConstraint>();
		tc.target = myT;
		PoolManager.Pools["Magic"].Despawn(instance, 2f);
		
		
		// Healing is clamped to [0, maxLife]: 380 plus 50 with a max of 400 gives 400.
		currentLife = Mathf.Clamp(currentLife + add, 0, maxLife);
		
		// The heal also damages every unit with an animator within 2 units for half the amount, so
		// 50 healing deals 25. Each collider's parent must carry a UnitController.
		Collider[] cs = Physics.OverlapSphere(myT.position, 2.0f, 65536);
		if (cs.Length > 0) {
			foreach(Collider c in cs) {
				UnitController uc = c.transform.parent.GetComponent<UnitController>();
				
				if (uc.avatar) {
					uc.ApplyDamage(new DamageEffect(add / 2, AttackType.Hero));
				}
			}
		}
		
		MakeHUDVisible();
	}
	
	/*************** Bloodlust ***************/
	
	public void AddBloodlust (Transform bloodlustEffect) {
		
		if (isDead) {
			return;	
		}
		
		// If already active, stopping the named routine and starting it again resets the 15 s
		// window without a second effect. StopCoroutine by string works here because
		// StartCoroutine also uses the name.
		if (bloodlustOn) {
			StopCoroutine("BloodlustRoutine");
		} else {
			bloodlustInstance = PoolManager.Pools["Magic"].Spawn(bloodlustEffect, neckTransform.position, Quaternion.identity);
			TransformConstraint tc = bloodlustInstance.GetComponent<TransformConstraint>();
			tc.target = neckTransform;
		}
		
		StartCoroutine("BloodlustRoutine");
		
	}
	
	IEnumerator BloodlustRoutine () {
		
		avatar.SetBool("Revive", true);
		bloodlustOn = true;
		// Bloodlust raises damage by 30% for 15 s, from 20 to 26, then restores base damage and
		// returns the effect.
		currentDamage = baseDamage * 1.3f;
		yield return new WaitForSeconds(15.0f);
		
		currentDamage = baseDamage;
		bloodlustOn = false;
		PoolManager.Pools["Magic"].Despawn(bloodlustInstance);
	}
	
	/*************** Ice Shield ***************/
	
	public void AddIceShield (Transform iceShieldEffect) {
		
		if (isDead) {
			return;	
		}
		
		if (iceShieldOn) {
			StopCoroutine("IceShieldRoutine");
		} else {
			iceShieldInstance = PoolManager.Pools["Magic"].Spawn(iceShieldEffect, neckTransform.position, Quaternion.identity);
			TransformConstraint tc = iceShieldInstance.GetComponent<TransformConstraint>();
			tc.target = neckTransform;
		}
		
		StartCoroutine("IceShieldRoutine");
		
	}
	
	IEnumerator IceShieldRoutine () {
		
		iceShieldOn = true;
		// For 15 s, shield rises by 20 (from 2 to 22) and recovery by 7 over base.
		currentShield = baseShield + 20;
		lifeRecovery = baseLifeRecovery + 7;
		yield return new WaitForSeconds(15.0f);
		
		currentShield = baseShield;
		lifeRecovery = baseLifeRecovery;
		iceShieldOn = false;
		PoolManager.Pools["Magic"].Despawn(iceShieldInstance);
	}
	
	/*************** Invincible ***************/
	
	public void AddInvincible (Transform invincibleEffect) {
		
		if (isDead) {
			return;	
		}
		
		if (invincible) {
			StopCoroutine("InvincibleRoutine");
		} else {
			invincibleInstance = PoolManager.Pools["Magic"].Spawn(invincibleEffect, myT.position, Quaternion.identity);
			TransformConstraint tc = invincibleInstance.GetComponent<TransformConstraint>();
			tc.target = myT;
			// The pooled effect may be reused, so its tween is rewound before playing.
			UITweener tween = invincibleInstance.GetComponent<UITweener>();
			tween.Reset();
			tween.Play(true);
		}
		
		StartCoroutine("InvincibleRoutine");
		
	}
	
	IEnumerator InvincibleRoutine () {
		
		// Invincibility lasts 7 s and only toggles the flag here.
		avatar.SetBool("Revive", true);
		invincible = true;

		yield return new WaitForSeconds(7.0f);
		
		invincible = false;
		PoolManager.Pools["Magic"].Despawn(invincibleInstance);
	}
	
}

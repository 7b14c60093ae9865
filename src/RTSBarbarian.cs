using UnityEngine;
using System.Collections;
[RequireComponent(typeof(NavMeshAgent))]
[AddComponentMenu("Controller/RTS/Barbarian")]
public class RTSBarbarian : PlayerController
{
	public UIFilledSprite f1slider, f4slider;
	public TweenColor f1Color;
	public Transform bloodlust;

	/// <summary>
	/// Cooldowns in seconds for the storm (skill 1) and bloodlust.
	/// </summary>
	float f1cd = 20f, f4cd = 20f;
	public float f1cdPlus = -1;
	float f4cdPlus = -1;
	bool f1flash = true;

	void Start()
	{
		base.Start();
		f1cdPlus = Time.time + f1cd;
		f4cdPlus = Time.time + f4cd;
	}

	void Update()
	{
		UpdateLifeBar();

		ResetAnimState();

		UpdateSkillCooldown();

		UpdateMovement();

		// update map
		var distRatio = Vector3.Distance(transform.position, startPoint.transform.position) / pointDistance;
		if (startPointDir)
			distRatio = 1 - distRatio;
		map.transform.localPosition = new Vector3(mapBar.transform.localScale.x * distRatio, 0, 0);
	}

	void UpdateSkillCooldown()
	{
		if (Time.time < f1cdPlus)
			f1slider.fillAmount = (f1cdPlus - Time.time) / f1cd;
		else
			f1slider.fillAmount = 0;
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
		if (Time.time < f4cdPlus)
			f4slider.fillAmount = (f4cdPlus - Time.time) / f4cd;
		else
			f4slider.fillAmount = 0;
	}

	protected override void AttackTrigger()
	{
		if (!state.IsTag("Cast") && !nextState.IsTag("Cast") && Time.time >= acdPlus)
		{
			if (attackTarget)
			{
				myT.LookAt(new Vector3(attackTarget.position.x, myT.position.y, attackTarget.position.z));
				avatar.SetBool("Attack", true);
			}
			acdPlus = Time.time + acd;
		}
	}

	void ResetAnimState()
	{
		state = avatar.GetCurrentAnimatorStateInfo(0);
		nextState = avatar.GetNextAnimatorStateInfo(0);

		if (state.IsName("Base Layer.Attack"))
			avatar.SetBool("Attack", false);
		else if (state.IsName("Base Layer.Storm"))
			avatar.SetBool("Storm", false);
		else if (state.IsName("Base Layer.Roar"))
			avatar.SetBool("Roar", false);
		else if (state.IsName("Base Layer.Stun"))
			avatar.SetBool("Stun", false);
		else if (state.IsTag("Die"))
			avatar.SetBool("Die", false);
	}

	/// <summary>
	/// Animation event of the attack: the axe hits the target if one of its hit colliders is in
	/// range.
	/// </summary>
	void AttackHit()
	{
		PlayAttackVocal();
		if (!attackTarget)
			return;
		foreach (Collider c in Physics.OverlapSphere(attackTrans.position, attackRange, 1 << 16))
		{
			if (c.transform.parent == attackTarget)
				targetController.ApplyDamage(new DamageEffect(currentDamage, attackType));
		}
	}

	public override void Cast1()
	{
		if (!skill0 || isDead || isStuned || isFreezed)
			return;

		if (Time.time >= f1cdPlus)
		{
			rts.ExitCastMode();
			f1slider.fillAmount = 0;
			StartCoroutine("StormRoutine");
			f1cdPlus = Time.time + f1cd;
			base.Cast1();
		}
	}

	/// <summary>
	/// The storm spins for 3 seconds (the hero may walk meanwhile), hitting every enemy within 2.5
	/// units for the current damage each half second.
	/// </summary>
	IEnumerator StormRoutine()
	{
		avatar.SetBool("Storm", true);
		for (int i = 0; i < 6 && !isDead; i++)
		{
			yield return new WaitForSeconds(0.5f);
			foreach (Collider c in Physics.OverlapSphere(myT.position, 2.5f, 1 << 16))
			{
				UnitController uc = c.transform.parent.GetComponent<UnitController>();
				if (uc.avatar)
					uc.ApplyDamage(new DamageEffect(currentDamage, AttackType.Hero));
			}
		}
	}

	/// <summary>
	/// An ally near the hero asks for bloodlust; with skill 6 learnt it gets it when off cooldown.
	/// </summary>
	public override void RequestBloodlust(UnitController uc)
	{
		if (!skill5 || isDead || isStuned || isFreezed)
			return;

		if (Time.time > f4cdPlus)
		{
			f4slider.fillAmount = 0;
			avatar.SetBool("Roar", true);
			uc.AddBloodlust(bloodlust);
			f4cdPlus = Time.time + f4cd;
		}
	}
}

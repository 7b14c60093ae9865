/*
 * Bundles one hit: damage and attack type plus optional freeze, slow and stun times, bounty and
 * target, which the constructor zeroes while turning shake on.
 */
using UnityEngine;

public struct DamageEffect {
	
	public float damage;
	public bool shake;
	public float freezeTime;
	public float slowTime;
	public float stunTime;
	public int bounty;
	public UnitController.AttackType type;
	public Transform target;
	
	public DamageEffect(float damage, UnitController.AttackType type) {
		this.damage = damage;
		this.type = type;
		shake = true;
		freezeTime = 0f;
		slowTime = 0f;
		stunTime = 0f;
		bounty = 0;
		target = null;
	}
}

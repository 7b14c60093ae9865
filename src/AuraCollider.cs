using UnityEngine;

/// <summary>
/// A hero's aura trigger: friendly units (root colliders on layer 10) get the aura while inside it.
/// </summary>
public class AuraCollider : MonoBehaviour {

	public enum AuraType { Trueshot, Armor };
	public AuraType auraType;

	void OnTriggerEnter(Collider other)
	{
		other.GetComponent<UnitController>().AddAura(auraType);
	}

	void OnTriggerExit(Collider other)
	{
		other.GetComponent<UnitController>().RemoveAura(auraType);
	}
}

/*
 * Passes each collider that enters or leaves this object's trigger to subscribers of the Enter or
 * Exit event.
 */
using UnityEngine;

public class AttackRange : MonoBehaviour {

	public delegate void EventHandler(Collider collider);
	public event EventHandler Enter;
	public event EventHandler Exit;

	private void OnTriggerEnter(Collider collider)
	{
		Enter(collider);
	}

	private void OnTriggerExit(Collider collider)
	{
		Exit(collider);
	}
}

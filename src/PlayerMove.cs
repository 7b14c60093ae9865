/*
 * Raises Enter with the collider whenever another collider enters this trigger.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

	
	public delegate void EventHandler(Collider collider);
	public event EventHandler Enter; //Enter event
	
	private void OnTriggerEnter(Collider collider)
	{
		
		Enter(collider);
		
	}
}

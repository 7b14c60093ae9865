// Stand-in for NGUI (UI toolkit): UIButtonMessage forwards a click on its object to a function on its target, with the argument the scene gives it, if any
// (an addition to NGUI's: the start's hero tabs use it to pass ShowHeroPanel their index).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public object argument;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, argument, SendMessageOptions.DontRequireReceiver);
	}
}

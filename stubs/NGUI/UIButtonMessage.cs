// Stand-in for NGUI (UI toolkit): UIButtonMessage forwards a click on its object to a function on its target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}

// Stand-in for NGUI (UI toolkit): UICheckbox; a change sends OnActivate(bool) to its object, radio groups under radioButtonRoot.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value) Set(value); }
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state)
	{
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
		{
			foreach (UICheckbox cb in radioButtonRoot.gameObject.GetComponentsInChildren<UICheckbox>(true))
			{
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
			}
		}
		mChecked = state;
		gameObject.SendMessage("OnActivate", state, SendMessageOptions.DontRequireReceiver);
	}
}

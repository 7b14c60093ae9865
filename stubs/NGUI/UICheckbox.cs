// Stand-in for NGUI (UI toolkit): UICheckbox; a change sends OnActivate(bool) to its object, radio groups under radioButtonRoot.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	bool mChecked;
	bool mInit;

	public bool isChecked
	{
		get { Init(); return mChecked; }
		set { Init(); if (radioButtonRoot == null || value || optionCanBeNone) Set(value); }
	}

	void Awake() { Init(); }

	void Init()
	{
		if (mInit) return;
		mInit = true;
		mChecked = startsChecked;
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
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
			{
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
			}
		}
		mChecked = state;
		gameObject.SendMessage("OnActivate", state, SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Clicking this object ticks the linked checkbox.
 */
using UnityEngine;

public class CheckedButton : MonoBehaviour {
	public UICheckbox checkbox;

	void OnClick(){
		checkbox.isChecked = true;
	}
}

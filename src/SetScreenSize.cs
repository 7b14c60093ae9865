/*
 * Sets the UI root's manual height to 768 below a 3:2 aspect and to 640 otherwise; a 4:3 screen
 * gives 768.
 */
using UnityEngine;

public class SetScreenSize : MonoBehaviour {

	public UIRoot root;
	
	void Start() {
		root = GetComponent<UIRoot>();
		
		if (((float)Screen.width / Screen.height) < (3.0f / 2.0f)) {
			root.manualHeight = 768;
		} else {
			root.manualHeight = 640;
		}
	}

}

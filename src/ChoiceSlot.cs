/*
 * Forwards a slot toggle that is switched on to UIControl: a slot showing a head icon records its
 * id, and an empty one opens hero selection.
 */
using UnityEngine;

public class ChoiceSlot:MonoBehaviour {

	public int id;
	public UILabel name;
	public UITexture headIcon;
	public UIControl uiControl;
	public GameObject null_img;
	public GameObject null_text;
	void OnActivate(bool check) 
	{
		if(check&&headIcon.gameObject.activeSelf)
		{
			uiControl.SetTmpSlotId(id);
		}
		else if(check)
		{
			uiControl.SelectHeroPanel(id);
		}
	}
}

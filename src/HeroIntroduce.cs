/*
 * Holds the inspector-set widgets for one hero's introduction: five skill icons with matching
 * description labels, an introduction label, select and unlock buttons, and a price label.
 */
using UnityEngine;

public class HeroIntroduce : MonoBehaviour
{
	public UITexture skill1_icon;
	public UITexture skill2_icon;
	public UITexture skill3_icon;
	public UITexture skill4_icon;
	public UITexture skill5_icon;
	public UILabel skill1_desc;
	public UILabel skill2_desc;
	public UILabel skill3_desc;
	public UILabel skill4_desc;
	public UILabel skill5_desc;
	public UILabel introduce;
	public GameObject btn_select;
	public GameObject btn_unlock;
	public UILabel price;
}

/*
 * Only holds references to the skill upgrade panel's labels, icon, lock and upgrade markers and
 * button, and has no logic of its own.
 */
using UnityEngine;

public class SkillUpgradePanel : MonoBehaviour
{
	public UILabel current1;
	public UILabel current2;
	public UILabel next1;
	public UILabel next2;
	public UILabel name;
	public UILabel desc;
	public UITexture icon;
	public UILabel level;
	public UILabel unlock_desc;
	public GameObject lock_icon;
	public GameObject upgrad_icon;
	public UIButton uiButton; 
}

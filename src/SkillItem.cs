/*
 * A skill click advances the tutorial prompt found on the Panel - prompt object, then asks
 * UIControl to upgrade the skill with this id.
 */
using UnityEngine;
using System.Timers;

public class SkillItem : MonoBehaviour
{
    public int id;//对应技能表的ID

    public GameObject status0;
    public GameObject status1;
    public UITexture icon;
    public UILabel level;
    public UIControl manager;
	private UI_prompt prompt;
	// Use this for initialization
	void Start () 
	{
		prompt=GameObject.Find("Panel - prompt").GetComponent<UI_prompt>();
	}
	public void OnClickSkill()
	{
		prompt.Next();
		manager.OnSkillUpgrade(id);
	}
}

/*
 * After the end of the frame, shows or hides each skill UI object depending on whether the skill
 * at the same index in SkillIconActive has a nonzero stored status. Null UI entries are skipped.
 */
using UnityEngine;
using System.Collections;

public class SkillIconIndex:MonoBehaviour
{
	public GameObject[] skills_ui;
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        Skill[] skills = SkillIconActive.Instance.skills;
		Debug.Log ("skills length:" + skills.Length);
        for (int i = 0; i < skills.Length; i++)
        {
            if (skills_ui[i] == null) 
            {
                continue;
            }
            if (skills[i].GetStatus()!=0)
            {
                skills_ui[i].SetActive(true);

            }
            else
            {
                skills_ui[i].SetActive(false);
            }
        }
    }
}

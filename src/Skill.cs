/*
 * Serializable skill definitions whose level and status live in PlayerPrefs under keys built from
 * slotId, heroId and id, so each save slot and hero keeps separate progress. skillLevels is
 * indexed by level, and Upgrade raises the stored level one step while a next entry exists.
 */
using UnityEngine;

[System.Serializable]
public class SkillLevel
{
    public int level;
}
[System.Serializable]
public class Skill
{
    //技能ID不能有重复，从1开始
    public int id;
    // 风行，幻影，伤害
    public int heroId;
    public SkillLevel[] skillLevels;
    public Texture icon;
    public string name;
    public string desc;
	public int unlock_level;
	public int slotId;

    public int GetLevel()
    {
        return PlayerPrefs.GetInt("slot"+slotId+"Hero" + heroId + "Skill" + id + "_Level");
    }


    public void SetLevel(int level)
    {
        PlayerPrefs.SetInt("slot"+slotId+"Hero" + heroId + "Skill" + id + "_Level", level);
    }

    public int GetStatus()
    {
        return PlayerPrefs.GetInt("slot"+slotId+"Hero" + heroId + "Skill" + id + "_Status" );
    }


    public void SetStatus(int status)
    {
        PlayerPrefs.SetInt("slot"+slotId+"Hero" + heroId + "Skill" + id + "_Status", status);
    }

	public void ClearSkillData(){
		PlayerPrefs.DeleteKey("slot"+slotId+"Hero" + heroId + "Skill" + id + "_Level");
		PlayerPrefs.DeleteKey("slot"+slotId+"Hero" + heroId + "Skill" + id + "_Status");
	}

    //return -1 升级失败  否则返回新等级
    public int Upgrade()
    {
        // Needs a skillLevels entry for the next level and a nonzero status. With 3 entries, a
        // skill at level 1 can go to 2, but at level 2 GetLevelInfo(3) is null and -1 is returned.
        if (GetNextLevelInfo() != null && GetStatus() != 0)
        {
            SetLevel(GetLevel() + 1);
            return GetLevel();
        }
        return -1;
    }

    public SkillLevel GetNextLevelInfo()
    {
        return GetLevelInfo(GetLevel()+1);
    }

    public SkillLevel GetLevelInfo(int level)
    {
        if (level<skillLevels.Length )
        {
            return skillLevels[level];
        }
        return null;
    }
}

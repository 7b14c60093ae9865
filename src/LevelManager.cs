/*
 * Maps level numbers to Level entries and keeps each save slot's current and previous level in
 * PlayerPrefs, under the keys slot<id>game_level and slot<id>game_prelevel. The slot comes from
 * SlotManage, and an id of -1 is treated as slot 0. A stored 0 means the slot has no progress yet,
 * and it is replaced by level 1.
 */
using UnityEngine;

[System.Serializable]

public class Level  {
	public string levelName;
}

public class LevelManager : MonoBehaviour {
	public Level[] levels;
	int slotId;
	SlotManage sm;
	/// <summary>
	/// Overwrites every entry's name with its index, e.g. Level0, Level1.
	/// </summary>
	void Awake(){
		sm = new SlotManage();
		for(int i = 0 ; i < levels.Length ; i++){
			levels[i].levelName = "Level" + i.ToString();
		}
	}


	/// <summary>
	/// The old level is saved as the previous one before the new level is written.
	/// </summary>
	public void SetCurrentLevel(int level){
		slotId = sm.GetSlotId();
		if(slotId == -1){
			slotId = 0;
		}
		SetPreLevel();
		PlayerPrefs.SetInt("slot" + slotId +"game_level", level);
	}

	public void SetPreLevel(){
		slotId = sm.GetSlotId();
		if(slotId == -1){
			slotId = 0;
		}
		PlayerPrefs.SetInt("slot" + slotId +"game_prelevel", PlayerPrefs.GetInt("slot" + slotId +"game_level"));
	}

	public int GetCurrentLevel(){
		slotId = sm.GetSlotId();
		// Like the setters, a slot id of -1 reads slot 0.
		if(slotId == -1){
			slotId = 0;
		}
		int level = PlayerPrefs.GetInt("slot" + slotId +"game_level");
		if(level == 0){
			SetCurrentLevel(1);
			return 1;
		}
		else if(level >= levels.Length - 1){
			level = levels.Length -1;
		}
		return level;
	}

	/// <summary>
	/// E.g. with 5 entries, current 3 gives 4 and current 4 stays 4.
	/// </summary>
	public int GetNextLevel(){
		if(GetCurrentLevel() + 1 < levels.Length){
			return GetCurrentLevel() + 1;
		}
		return GetCurrentLevel();
	}
	public int GetLevelBySlotId(int slotId){
		int result = PlayerPrefs.GetInt ("slot" + slotId + "game_level");
		if (result == 0) {
			// The asked slot, not the current one, is initialised to level 1.
			PlayerPrefs.SetInt ("slot" + slotId + "game_level", 1);
			return 1;
		}
		return result;
	}

	public void ClearLevelData(int slotId){
		PlayerPrefs.DeleteKey ("slot" + slotId +"game_level");
		PlayerPrefs.DeleteKey ("slot" + slotId +"game_prelevel");
	}

	public Level GetLevelInfoByLevel(){
		Debug.Log(GetLevelInfoByLevel(GetCurrentLevel()).levelName);
		return GetLevelInfoByLevel(GetCurrentLevel());
	}
	/// <summary>
	/// Numbers past the end of the array fall back to entry 1.
	/// </summary>
	public Level GetLevelInfoByLevel(int level){
		if(level < levels.Length){
			return levels[level];
		}
		return levels[1];
	}
	public string GetLevelNameByLevel(int level){
		if(level < levels.Length){
			return levels[level].levelName;
		}
		return levels[1].levelName;
	}
}

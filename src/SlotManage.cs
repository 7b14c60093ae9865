/*
 * Stores the current save slot and each slot's name and hero in PlayerPrefs. Ids are saved plus
 * one and read minus one, so a missing key reads back as -1 rather than as slot or hero 0.
 */
using UnityEngine;

public class SlotManage
{
	public void SetSlotId(int id)
	{
		id=id+1;
		PlayerPrefs.SetInt ("slot", id);

	}
	public int GetSlotId()
	{
		return PlayerPrefs.GetInt ("slot")-1;
		
	}
	public void SetName(string name)
	{
		// Builds the key from GetSlotId, so unless SetSlotId has run the key uses slot -1.
		PlayerPrefs.SetString ("slot"+this.GetSlotId()+"name", name);
	}
	public string GetName()
	{
		return PlayerPrefs.GetString ("slot"+this.GetSlotId()+"name");
	}
	public string GetNameBySlotId(int slotId)
	{
		return PlayerPrefs.GetString("slot"+slotId+"name");
	}
	public void SetHeroId(int heroId)
	{
		heroId=heroId+1;
		PlayerPrefs.SetInt("slot"+this.GetSlotId()+"hero",heroId );
	}
	public int GetHeroId()
	{
		return PlayerPrefs.GetInt ("slot"+this.GetSlotId()+"hero")-1;

	}
	public int GetHeroIdBySlotId(int slotId)
	{
		return PlayerPrefs.GetInt ("slot"+slotId+"hero")-1;
	}
	public void ClearSlotDataBySlotId(int slotId)
	{
		PlayerPrefs.DeleteKey ("slot"+slotId+"name");
		PlayerPrefs.DeleteKey ("slot"+slotId+"hero");
	}
}

using UnityEngine;

public class Ready:MonoBehaviour
{
	public void SetHeroId(int id)
	{
		PlayerPrefs.SetInt ("Ready_Selected_Hero",id);
	}
	public int GetHeroId()
	{
		return PlayerPrefs.GetInt ("Ready_Selected_Hero");
	}
	/// <summary>
	/// Stored as a comma-joined string, e.g. {3,5} becomes "3,5". id must hold at least one entry
	/// for the trailing comma cut below.
	/// </summary>
	public void SetAllyIds(int[] id)
	{
		string str = string.Empty;
		for (int i=0;i<id.Length;i++) {
			
			str+=id[i].ToString()+",";

		}
		str=str.Substring(0,str.Length-1);
		PlayerPrefs.SetString ("Ready_Selected_Ally", str);
	}
	public int[] GetAllyIds()
	{
		// Expects SetAllyIds to have run first, since every piece must parse as an int.
		string[] id=PlayerPrefs.GetString ("Ready_Selected_Ally").Split(',');
		int[] ids=new int[id.Length];
		for (int i=0;i<id.Length;i++) {
			
			ids[i]=System.Convert.ToInt32(id[i]);
			
		}
		return ids;
	}
}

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
	/// Stored as a comma-joined string, e.g. {3,5} becomes "3,5". ids must hold at least one entry
	/// for the trailing comma cut below.
	/// </summary>
	public void SetAllyIds(int[] ids)
	{
		string str = string.Empty;
		for (int i=0;i<ids.Length;i++) {
			
			str+=ids[i].ToString()+",";

		}
		str=str.Substring(0,str.Length-1);
		PlayerPrefs.SetString ("Ready_Selected_Ally", str);
	}
	public int[] GetAllyIds()
	{
		// Expects SetAllyIds to have run first, since every piece must parse as an int.
		string[] parts=PlayerPrefs.GetString ("Ready_Selected_Ally").Split(',');
		int[] ids=new int[parts.Length];
		for (int i=0;i<parts.Length;i++) {
			
			ids[i]=System.Convert.ToInt32(parts[i]);
			
		}
		return ids;
	}
}

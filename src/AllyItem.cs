using UnityEngine;

/// <summary>
/// An ally's entry, in the barracks grid (its button sends OnClickAlly) or in the ready screen's
/// ally list (its button sends OnSelectAlly). UIControl fills the widgets.
/// </summary>
public class AllyItem : MonoBehaviour
{
	public int id;

	public UITexture icon;
	public GameObject status0;
	public GameObject status1;
	public GameObject status2;
	public GameObject level;
	public UIControl manager;

	public void OnClickAlly()
	{
		manager.ClickAlly(id);
	}

	public void OnSelectAlly()
	{
		manager.Ready_SelectAlly(id);
	}
}

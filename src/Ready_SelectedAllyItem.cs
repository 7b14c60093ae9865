using UnityEngine;

/// <summary>
/// One slot of the ready screen's chosen allies; id is its index in the panel's items. Its
/// remove button sends OnClickRemove.
/// </summary>
public class Ready_SelectedAllyItem : MonoBehaviour
{
	public int id;

	public UITexture icon;
	public bool used;
	public GameObject btn_remove;
	public UIControl manager;

	public void OnClickRemove()
	{
		manager.Ready_AllyRemove(id);
	}
}

using UnityEngine;

/// <summary>
/// One piece of equipment in the equipment tab; its button sends OnClickEquip.
/// </summary>
public class EquipUIItem : MonoBehaviour
{
	public int id;

	public UITexture icon;
	public UILabel value;
	public UILabel max;
	public UICheckbox[] levelIcon;
	public UIControl manager;

	public void OnClickEquip()
	{
		manager.OnEquipUpgrade(id);
	}
}

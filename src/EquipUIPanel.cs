using UnityEngine;

/// <summary>
/// The equipment tab: items 0 to 3 are the armour pieces, 4 the main weapon and 5 the off-hand.
/// </summary>
public class EquipUIPanel : MonoBehaviour
{
	public EquipUIItem[] equipUIItems;
}

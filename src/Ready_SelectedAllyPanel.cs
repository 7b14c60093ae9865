using UnityEngine;

/// <summary>
/// The ready screen's chosen allies: selectedAlly holds the ally id per slot item, -1 for an
/// empty slot, which shows border. At most slotNum slots are used.
/// </summary>
public class Ready_SelectedAllyPanel : MonoBehaviour
{
	public Ready_SelectedAllyItem[] items;
	public int[] selectedAlly;
	public int slotNum;
	public Texture border;

	void Awake()
	{
		selectedAlly = new int[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			selectedAlly[i] = -1;
		}
	}
}

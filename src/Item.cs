using UnityEngine;

/// <summary>
/// A dropped pickup's data: its kind, how much it is worth and the icon the collect popup shows.
/// </summary>
[System.Serializable]
public class Item {
	public ItemsKind kind;
	public int Item_value;
	Texture icon;

	public Texture Icon {
		get { return icon; }
		set { icon = value; }
	}
}

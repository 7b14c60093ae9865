// Stand-in for NGUI (UI toolkit): UIGrid lays its children out in cells; UIInput keeps typed text; UIFollowTarget keeps its target; Localization returns keys.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
		{
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (label != null) label.text = mText; }
	}
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
}

public static class Localization
{
	// No language file is loaded, so a key stands for its own text.
	public static string Localize(string key) { return key; }
}

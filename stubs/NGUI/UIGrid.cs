// Stand-in for NGUI (UI toolkit): UIGrid lays its active children out in a row of cells; UIInput keeps typed text; UIFollowTarget keeps its target; Localization returns keys.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public void Reposition()
	{
		int x = 0;
		foreach (Transform t in transform)
		{
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(200f * x++, 0f, t.localPosition.z);
		}
	}
}

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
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

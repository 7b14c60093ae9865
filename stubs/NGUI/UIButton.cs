// Stand-in for NGUI (UI toolkit): UIButton; isEnabled switches the button's collider (or a flag without one).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;

	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return c != null ? c.enabled : mEnabled; }
		set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; mEnabled = value; }
	}
}

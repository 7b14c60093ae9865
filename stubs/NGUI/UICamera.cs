// Stand-in for NGUI (UI toolkit): UICamera, the UI event camera; Click/Drag (host) deliver only to layers in an enabled camera's mask.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None }

	// A handler may clear clickNotification (SpinWithMouse's drag does); nothing here reads it, as a tap and a drag are
	// separate host actions, so no click ever follows a drag.
	public class MouseOrTouch
	{
		public ClickNotification clickNotification;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public LayerMask eventReceiverMask = -1;

	// Host: a tap on a UI object: OnClick.
	public static bool Click(GameObject go)
	{
		if (!Reaches(go)) return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// Host: a drag over a UI object by delta pixels: OnDrag(delta).
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!Reaches(go)) return false;
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	static bool Reaches(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIButton b = go.GetComponent<UIButton>();
		if (b != null && !b.isEnabled) return false;
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) return false;
		foreach (UICamera cam in FindObjectsOfType(typeof(UICamera)))
		{
			if (cam.enabled && (cam.eventReceiverMask.value & (1 << go.layer)) != 0) return true;
		}
		return false;
	}
}

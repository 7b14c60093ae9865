// Stand-in for FingerGestures (touch gesture plug-in): the global touch filter and the tap event; the host feeds taps with Tap().
using System;
using UnityEngine;

public static class FingerGestures
{
	public delegate bool GlobalTouchFilterDelegate(int fingerIndex, Vector2 position);

	public static GlobalTouchFilterDelegate GlobalTouchFilter;
	public static event Action<int, Vector2> OnFingerTap;

	// Host: a one-finger tap at a screen position, passed on only if the filter allows it.
	public static void Tap(Vector2 screenPos)
	{
		if (GlobalTouchFilter != null && !GlobalTouchFilter(0, screenPos)) return;
		if (OnFingerTap != null) OnFingerTap(0, screenPos);
	}
}

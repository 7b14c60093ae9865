// Stand-in for NGUI (UI toolkit): TweenPosition, TweenScale, TweenAlpha, TweenColor: each tweens its real value from -> to.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = Mathf.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float f) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = Color.Lerp(from, to, f); }
}

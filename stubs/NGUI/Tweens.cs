// Stand-in for NGUI (UI toolkit): TweenPosition tweens its local position from -> to; TweenScale, TweenAlpha and TweenColor
// only run and finish, as the scenes give them no values to tween.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
}

public class TweenAlpha : UITweener
{
}

public class TweenColor : UITweener
{
}

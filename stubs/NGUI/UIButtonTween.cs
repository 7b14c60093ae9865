// Stand-in for NGUI (UI toolkit): UIButtonTween plays the tweens on its target (backward if its playDirection is Reverse); UIButtonPlayAnimation shows/hides its target.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public bool includeChildren;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;

	void OnClick()
	{
		if (enabled) Play(true);
	}

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (playDirection == AnimationOrTween.Direction.Reverse) forward = !forward;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens) tw.Play(forward);
	}
}

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Forward = 1 }
}

// No animation clips here: playing enables the target first and/or disables it when done, as configured.
public class UIButtonPlayAnimation : MonoBehaviour
{
	public GameObject target;
	public bool enableBeforePlay;
	public bool disableWhenFinished;

	public void Play(bool forward)
	{
		if (target == null) return;
		if (enableBeforePlay) target.SetActive(true);
		if (disableWhenFinished) target.SetActive(false);
	}
}

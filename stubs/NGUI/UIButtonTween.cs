// Stand-in for NGUI (UI toolkit): UIButtonTween plays the tweens on its target (backward if its playDirection is Reverse); UIButtonPlayAnimation plays nothing.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;

	void OnClick()
	{
		if (enabled) Play(true);
	}

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (playDirection == AnimationOrTween.Direction.Reverse) forward = !forward;
		foreach (UITweener tw in go.GetComponents<UITweener>()) tw.Play(forward);
	}
}

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Forward = 1 }
}

// No animation clips here, and the scenes give it no target to show or hide.
public class UIButtonPlayAnimation : MonoBehaviour
{
	public void Play(bool forward) { }
}

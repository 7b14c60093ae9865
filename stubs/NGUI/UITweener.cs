// Stand-in for NGUI (UI toolkit): UITweener, the base of tweens: runs over duration in real time, then sends callWhenFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;
	float mAmountPerDelta = 1f;
	float mLastTime;

	public float tweenFactor { get { return mFactor; } }

	void OnEnable() { mLastTime = Time.realtimeSinceStartup; }

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = ignoreTimeScale ? Mathf.Min(1f, now - mLastTime) : Time.deltaTime;
		mLastTime = now;
		float step = duration > 0f ? delta / duration : 1000f;
		mFactor += (mAmountPerDelta < 0f ? -step : step);
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
		}
		else OnUpdate(mFactor);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

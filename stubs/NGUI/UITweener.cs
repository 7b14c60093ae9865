// Stand-in for NGUI (UI toolkit): UITweener, the base of tweens: runs for one second of real time, then sends callWhenFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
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
		// Every run of this stub takes one second of real time, whereas NGUI's tween has a
		// settable duration, delay and loop style.
		float step = Mathf.Min(1f, now - mLastTime);
		mLastTime = now;
		mFactor += (mAmountPerDelta < 0f ? -step : step);
		if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
			enabled = false;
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

	protected virtual void OnUpdate(float factor) { }
}

// Stand-in for NGUI (UI toolkit): UISprite and UIFilledSprite (fillAmount kept in 0..1).
using UnityEngine;

public class UISprite : UIWidget
{
}

public class UIFilledSprite : UISprite
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

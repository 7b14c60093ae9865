// Stand-in for NGUI (UI toolkit): UISlider (sliderValue kept in 0..1) and UIRoot (manualHeight).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

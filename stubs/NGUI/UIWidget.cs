// Stand-in for NGUI (UI toolkit): UIWidget, the base of labels, sprites and textures; keeps its colour and alpha.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	internal float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// No rendering here, so the widget's size needs no fitting.
	public virtual void MakePixelPerfect() { }
}

// Stand-in for NGUI (UI toolkit): UIWidget, the base of labels, sprites and textures; keeps its colour.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	// No rendering here, so the widget's size needs no fitting.
	public virtual void MakePixelPerfect() { }
}

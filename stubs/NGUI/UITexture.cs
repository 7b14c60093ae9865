// Stand-in for NGUI (UI toolkit): UITexture, a widget that shows a texture (kept, not drawn).
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
}

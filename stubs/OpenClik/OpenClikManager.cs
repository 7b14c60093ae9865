// Stand-in for OpenClik (ad banner plug-in): OpenClikManager logs requests and keeps whether a banner is shown.
using UnityEngine;

public class OpenClikManager
{
	public enum AdType { tablet }

	public static readonly OpenClikManager instance = new OpenClikManager();
	public bool showing;

	public void Request(AdType type) { Debug.Log("OpenClik: request " + type); }

	public void Show(AdType type) { showing = true; Debug.Log("OpenClik: show " + type); }

	public void Hide() { showing = false; Debug.Log("OpenClik: hide"); }
}

// Stand-in for UniRate (rate-this-app plug-in): LogEvent only logs; no prompt is shown.
using UnityEngine;

public class UniRate
{
	public static readonly UniRate Instance = new UniRate();

	public void LogEvent(bool canPromptForRating) { Debug.Log("UniRate: event, prompt allowed " + canPromptForRating); }
}

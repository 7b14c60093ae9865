using UnityEngine;

/// <summary>
/// Starts billing when the menu wakes. unibill_state stays CRITICAL_ERROR until the biller
/// reports ready, so the store is only filled after a successful start.
/// </summary>
public class InitUnibill : MonoBehaviour
{
	public UnibillState unibill_state = UnibillState.CRITICAL_ERROR;

	void Awake()
	{
		Unibiller.onBillerReady += OnBillerReady;
		Unibiller.Initialise();
	}

	void OnBillerReady(UnibillState state)
	{
		Unibiller.onBillerReady -= OnBillerReady;
		unibill_state = state;
	}
}

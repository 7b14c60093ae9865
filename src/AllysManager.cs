using UnityEngine;

/// <summary>
/// Holds the allies' data.
/// </summary>
public class AllysManager : MonoBehaviour
{
	public Ally[] allies;
}

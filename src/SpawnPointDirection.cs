/*
 * Holds one inspector flag, right, for a spawn point.
 */
using UnityEngine;

public class SpawnPointDirection : MonoBehaviour {
	public bool right;
}

/*
 * Start is a coroutine that waits five seconds and then ends.
 */
using UnityEngine;
using System.Collections;

public class RunChartBoost : MonoBehaviour
{
	IEnumerator Start () 
	{
		yield return new WaitForSeconds(5);
	}

	void OnEnable()
	{
	}
}

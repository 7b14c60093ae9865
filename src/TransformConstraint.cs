using UnityEngine;

/// <summary>
/// Keeps a pooled effect on the unit it was cast on.
/// </summary>
public class TransformConstraint : MonoBehaviour {

	public Transform target;

	void LateUpdate()
	{
		transform.position = target.position;
	}
}

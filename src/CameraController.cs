using UnityEngine;

/// <summary>
/// Slides the camera between two positions. SlideTo sets the fraction of the path to reach, and
/// Update moves there at speed path lengths per second.
/// </summary>
public class CameraController : MonoBehaviour
{
	public Vector3 startPosition;
	public Vector3 endPosition;
	public float speed = 1.0f;

	float percentage;
	float targetPercentage;

	public void SlideTo(float fraction)
	{
		targetPercentage = fraction;
	}

	void Update()
	{
		if (percentage == targetPercentage)
		{
			return;
		}
		percentage = Mathf.MoveTowards(percentage, targetPercentage, speed * Time.deltaTime);
		transform.position = Vector3.Lerp(startPosition, endPosition, percentage);
	}
}

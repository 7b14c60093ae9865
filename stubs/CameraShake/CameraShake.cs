// Stand-in for CameraShake (camera shake plug-in, ThinksquirrelSoftware.Utilities): Shake() only counts and logs, nothing is drawn.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
	public class CameraShake : MonoBehaviour
	{
		public static int shakeCount;

		public static void Shake()
		{
			shakeCount++;
			Debug.Log("CameraShake: shake " + shakeCount);
		}
	}
}

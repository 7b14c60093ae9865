// Stand-in for CameraShake (camera shake plug-in, ThinksquirrelSoftware.Utilities): Shake() only logs, nothing is drawn.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
	public class CameraShake : MonoBehaviour
	{
		public static void Shake()
		{
			Debug.Log("CameraShake: shake");
		}
	}
}

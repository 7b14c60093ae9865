// Stand-in for the Unity engine (UnityEngine): Camera (plain perspective or orthographic projection from its transform).
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The engine's default view: 60 degrees high (perspective) or 5 units half-high (orthographic), near plane at 0.3.
		const float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f;
		public bool orthographic;

		public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
		public static Camera[] allCameras => Engine.Live<Camera>().Where(c => c.enabled).ToArray();

		float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

		// Half the view's width and height at distance 1 (perspective) or in world units (orthographic).
		Vector2 Half()
		{
			float h = orthographic ? orthographicSize : MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half();
			float x = (v.x * 2f - 1f) * h.x, y = (v.y * 2f - 1f) * h.y;
			Vector3 local = orthographic ? new Vector3(x, y, v.z) : new Vector3(x * v.z, y * v.z, v.z);
			return transform.position + transform.rotation * local;
		}
		Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 h = Half();
			float d = orthographic || l.z == 0f ? 1f : l.z;
			return new Vector3((l.x / d / h.x + 1f) * 0.5f, (l.y / d / h.y + 1f) * 0.5f, l.z);
		}
		Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
	}
}

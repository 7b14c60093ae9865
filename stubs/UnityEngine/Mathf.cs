// Stand-in for the Unity engine (UnityEngine): Mathf.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		internal const float Deg2Rad = MathF.PI / 180f;
		internal const float Rad2Deg = 180f / MathF.PI;
		public static float Abs(float f) => MathF.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		internal static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
		/// <summary>
		/// MathF.Sign throws on NaN, so a NaN gap throws here, whereas Unity's Mathf.Sign gives -1
		/// and its MoveTowards returns a number.
		/// </summary>
		public static float MoveTowards(float cur, float target, float maxDelta) =>
			Abs(target - cur) <= maxDelta ? target : cur + MathF.Sign(target - cur) * maxDelta;
		// The engine's damped spring, with no top speed, over this frame's deltaTime.
		public static float SmoothDamp(float cur, float target, ref float vel, float smoothTime)
		{
			float dt = Time.deltaTime, omega = 2f / MathF.Max(0.0001f, smoothTime), x = omega * dt;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = cur - target, temp = (vel + omega * change) * dt;
			vel = (vel - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (target - cur > 0f == output > target) { output = target; vel = 0f; }
			return output;
		}
	}
}

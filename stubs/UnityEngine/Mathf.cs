// Stand-in for the Unity engine (UnityEngine): Mathf.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		internal const float PI = MathF.PI;
		internal const float Infinity = float.PositiveInfinity;
		internal const float Deg2Rad = MathF.PI / 180f;
		internal const float Rad2Deg = 180f / MathF.PI;
		internal static float Sin(float f) => MathF.Sin(f);
		internal static float Tan(float f) => MathF.Tan(f);
		internal static float Pow(float f, float p) => MathF.Pow(f, p);
		public static float Abs(float f) => MathF.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		internal static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		internal static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		internal static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
		internal static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards(float cur, float target, float maxDelta) =>
			Abs(target - cur) <= maxDelta ? target : cur + Sign(target - cur) * maxDelta;
		public static float SmoothDamp(float cur, float target, ref float vel, float smoothTime) =>
			SmoothDamp(cur, target, ref vel, smoothTime, Infinity, Time.deltaTime);
		internal static float SmoothDamp(float cur, float target, ref float vel, float smoothTime, float maxSpeed, float dt)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, x = omega * dt;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = cur - target, orig = target, maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = cur - change;
			float temp = (vel + omega * change) * dt;
			vel = (vel - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (orig - cur > 0f == output > orig) { output = orig; vel = (output - orig) / (dt > 0f ? dt : 1f); }
			return output;
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): Color.
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Color, this one has no arithmetic operators or Lerp.
	/// </summary>
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}
}

// Stand-in for the Unity engine (UnityEngine): Random (seedable).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_rng = new System.Random();
		public static int seed { set { s_rng = new System.Random(value); } }
		/// <summary>
		/// Never reaches 1, unlike Unity's inclusive value.
		/// </summary>
		public static float value => (float)s_rng.NextDouble();
		public static float Range(float min, float max) => min + (float)s_rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);
	}
}

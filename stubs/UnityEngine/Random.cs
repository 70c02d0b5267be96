// Stand-in for the Unity engine (UnityEngine): Random.

namespace UnityEngine
{
	/// <summary>Random numbers from one seedable generator.</summary>
	public static class Random
	{
		static System.Random s_random = new System.Random();

		/// <summary>Setting the seed restarts the sequence.</summary>
		public static int seed
		{
			set { s_random = new System.Random(value); }
		}

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value
		{
			get { return (float)(s_random.Next(0, 16777217) / 16777216.0); }
		}

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int in [min, max) (min when max is not above min).</summary>
		public static int Range(int min, int max)
		{
			return max > min ? s_random.Next(min, max) : min;
		}
	}
}

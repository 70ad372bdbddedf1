// Stand-in for UnityEngine.Random (Unity 4 API): a fixed-seed generator, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed;
		static System.Random generator = new System.Random(0);

		// Setting it restarts the sequence from that seed.
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		// Both ends may come out.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(generator.Next(0x1000001) / (double)0x1000000);
		}

		// max is left out; min when the range is empty.
		public static int Range(int min, int max)
		{
			return max > min ? generator.Next(min, max) : min;
		}
	}
}

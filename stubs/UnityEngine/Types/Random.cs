// Stand-in for UnityEngine.Random (Unity 5): a seeded pseudo-random source. Unity is a host that is not rebuilt: a plain stand-in.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static void InitState(int seed) { s_Random = new System.Random(seed); }

		// In [0, 1], both ends included.
		public static float value { get { return (float)(s_Random.Next(0x1000001) / (double)0x1000000); } }

		// min included, max excluded; max itself when the range is empty.
		public static int Range(int min, int max) { return min < max ? s_Random.Next(min, max) : min; }

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}

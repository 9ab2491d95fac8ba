// Stand-in for Unity's Random, seedable with InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // Max itself is never returned here; Unity's float Range includes max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }
}

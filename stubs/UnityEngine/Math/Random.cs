// Stand-in for UnityEngine.Random (seedable through InitState).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // 0..1 inclusive.
        public static float value { get { return (float)(rng.Next(0x1000001) / (double)0x1000000); } }

        // max is exclusive.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        // Both ends inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}

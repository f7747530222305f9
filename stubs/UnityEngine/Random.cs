// Stand-in for the Unity engine's Random: Range (int max exclusive, float max inclusive), value, seedable.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        static int currentSeed;

        public static void InitState(int seed) { currentSeed = seed; rng = new System.Random(seed); }
        public static int seed { get { return currentSeed; } set { InitState(value); } }

        public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}

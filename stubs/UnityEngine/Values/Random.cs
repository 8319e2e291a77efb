// Stand-in for the Unity engine: Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        static int seedValue;

        public static int seed
        {
            get { return seedValue; }
            set { InitState(value); }
        }

        public static void InitState(int s)
        {
            seedValue = s;
            rng = new System.Random(s);
        }

        // Between 0 and 1, both included.
        public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

        // The int form excludes max; min is returned when max <= min.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}

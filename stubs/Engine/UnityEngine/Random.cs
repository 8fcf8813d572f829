// Stand-in for UnityEngine.Random: the engine's random numbers (max exclusive for ints, inclusive for floats).
namespace UnityEngine
{
    public sealed class Random
    {
        static System.Random _random = new System.Random();

        public static int seed { set { _random = new System.Random(value); } }

        public static int Range(int min, int max)
        {
            lock (_random) return max <= min ? min : _random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            lock (_random) return min + (float)_random.NextDouble() * (max - min);
        }
    }
}

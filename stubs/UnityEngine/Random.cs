// Unity stand-in: the engine's random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// From min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // Upper bound excluded; min when the range is empty.
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;

        // Both bounds included: t runs over 0..1 in 2^24 steps, ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = rng.Next(0x1000001) / (float)0x1000000;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }
}

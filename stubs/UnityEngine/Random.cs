// Stand-in for UnityEngine.Random (Unity engine): System.Random underneath, seeded by InitState.

namespace UnityEngine
{
    public static class Random
    {
        internal const int DefaultSeed = 12345;
        private static System.Random s_Random = new System.Random(DefaultSeed);

        // Inclusive of both ends, like Unity's float Range.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
        }

        // Exclusive of max, like Unity's int Range (equal ends give min; reversed ends give a value in (max, min]).
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (minInclusive < maxExclusive)
            {
                return s_Random.Next(minInclusive, maxExclusive);
            }
            return s_Random.Next(maxExclusive + 1, minInclusive + 1);
        }

        internal static void Reset()
        {
            s_Random = new System.Random(DefaultSeed);
        }
    }
}

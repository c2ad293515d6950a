// Stand-in for the Unity engine: Random. One seeded generator for the whole program;
// Range(int, int) excludes max, Range(float, float) includes it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random();
        static readonly object s_Lock = new object();

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get { lock (s_Lock) return (float)(s_Rng.Next(0, 16777217) / 16777216.0); }
        }

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_Lock) return s_Rng.Next(min, max);
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}

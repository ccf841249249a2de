// Stand-in for Unity's Random (UnityEngine), for running the project's scripts on .NET.
namespace UnityEngine
{
    /// <summary>One shared generator; InitState(seed) restarts it so a run can be repeated.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random(System.Environment.TickCount);

        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>A number in [0, 1], both ends included.</summary>
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>An int in [min, max) (max excluded); min when they are equal; in (max, min] when max &lt; min.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            if (min > max) return min - rng.Next(0, min - max);
            return min;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}

// Stand-in for UnityEngine.Random (pseudo-random numbers).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _rng = new System.Random();

        /// <summary>Float in [min, max] (inclusive, like Unity).</summary>
        public static float Range(float min, float max) => min + (float)_rng.NextDouble() * (max - min);

        /// <summary>Int in [min, max) (max exclusive, like Unity); returns min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : _rng.Next(min, max);

        public static float value => (float)_rng.NextDouble();

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = value * 2f * Mathf.PI, r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
            }
        }
    }
}

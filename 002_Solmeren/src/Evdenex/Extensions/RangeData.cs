using System;

namespace Evdenex
{
    /// <summary>
    /// A min..max range set as data.
    /// </summary>
    [Serializable]
    public class RangeData
    {
        public float min;
        public float max;

        public RangeData() { }

        public RangeData(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}

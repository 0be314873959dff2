/*
 * Thin helpers over UnityEngine's Random and Mathf: a shared Rand for random doubles, clamping,
 * and a lerp used as one easing step.
 */
using UnityEngine;

namespace Evdenex.Utility
{
    public static class Ex
    {
        public class Rand
        {
            public double RealBetween(double min, double max)
            {
                // Random.value lies in 0..1 inclusive, so max itself can come out; for 2..6 a
                // value of .5 gives 4.
                return min + Random.value * (max - min);
            }
        }

        public static readonly Rand rand = new Rand();

        public static float Clamp(float v, float min, float max)
        {
            return Mathf.Clamp(v, min, max);
        }

        /// <summary>
        /// A step that eases from current towards target by smoothing.
        /// </summary>
        public static float GetSmoothStepper(float current, float target, float smoothing)
        {
            return Mathf.Lerp(current, target, smoothing);
        }
    }
}

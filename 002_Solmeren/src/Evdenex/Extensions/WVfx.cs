using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Tween;
using Evdenex.TwoDee;

namespace Evdenex.VFX
{
    /// <summary>
    /// Colour in 0..255 channels.
    /// </summary>
    public struct WColor
    {
        public int a, r, g, b;
    }

    public static class WVfxExt
    {
        static readonly Dictionary<string, WParticlePool> _pools = new Dictionary<string, WParticlePool>();

        /// <summary>
        /// Plays the particle prefab of this Resources path, from a pool per path.
        /// </summary>
        public static void PlayVFX(this string particle)
        {
            if (!_pools.TryGetValue(particle, out var pool))
                _pools[particle] = pool = new WParticlePool(particle, null);
            pool.Get().P.Play();
        }

        /// <summary>
        /// Over duration, grows onScale's scale 0..1 and hands onAlpha the alpha (0..1) from..to.
        /// </summary>
        public static WTween WTweenColorWithDuration(this Transform owner, Action<Vector2> onScale, WColor from, WColor to, float duration, Action onDone, Action<float> onAlpha)
        {
            return WTween.Run(t =>
            {
                onScale?.Invoke(Vector2.one * t);
                onAlpha?.Invoke(Mathf.Lerp(from.a, to.a, t) / 255f);
            }).Duration(duration).OnEnd(onDone).Start(owner);
        }
    }
}

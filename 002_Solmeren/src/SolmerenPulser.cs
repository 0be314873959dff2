using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Evdenex.Monetization;
using Evdenex.Tween;

namespace Solmeren
{
    /// <summary>
    /// Scales a target around its starting scale and can invoke an optional callback when the pulse
    /// finishes.
    /// </summary>
    public class SolmerenPulser
    {
        private float _initScale;
        private Transform _target;
        private WPingPong _pingPong;
        
        /// <summary>
        /// The callback is optional and may be left unset.
        /// </summary>
        public void Pulse([Optional] Action onDone)
        {
        }
        
        public void Pulse(float addScale, float duration, [Optional] Action onDone)
        {
        }
        
        /// <summary>
        /// Advances the pulse by the elapsed time dt.
        /// </summary>
        public void Update(float dt)
        {
        }
    }
}

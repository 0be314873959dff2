// Stand-in for the update loop DOTween and LeanTween drive their tweens from: one object kept across scene loads, made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _ins;
        private readonly List<Func<float, bool>> _tweens = new List<Func<float, bool>>();

        /// <summary>step(dt) advances one tween and answers false once it is over.</summary>
        internal static void Add(Func<float, bool> step)
        {
            if (_ins == null)
            {
                var go = new GameObject("[Tweens]");
                DontDestroyOnLoad(go);
                _ins = go.AddComponent<TweenRunner>();
            }
            _ins._tweens.Add(step);
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (var step in _tweens.ToArray())
            {
                if (!step(dt)) _tweens.Remove(step);
            }
        }
    }
}

/*
 * Flies this object from one point to another along a curve over a set duration while a particle
 * effect plays, then stops the effect and reports completion. Init must run before Move, because
 * it builds the particle instance and the curve from the Options control point, and Move uses
 * both.
 */
using System;
using System.Linq;
using Evdenex.Generic;
using Evdenex.Tween;
using UnityEngine;

namespace Solmeren
{
    public class SolmerenBezierFx : MonoBehaviour
    {
        public class Options
        {
            float _duration = 1.0f;
            internal Vector2 _control;

            public float Duration
            {
                set => _duration = value;
                get => _duration;
            }

            public Vector2 Control { set => _control = value; }
        }

        public ParticleSystem prefabFx;

        ParticleSystem _fx;
        WBezierCurve _bezier;
        Options _options;

        public void Init(Options op)
        {
            // Loop and play-on-awake are switched off on the prefab before instantiating, so the
            // copy plays only when Move calls Play and does not restart after the tween ends.
            var main = prefabFx.main;
            main.loop = false;
            main.playOnAwake = false;

            _fx = Instantiate(prefabFx, transform);

            _options = op;
            _bezier = new WBezierCurve(WBezierCurve.Direction.Up, _options._control);
        }

        public void Move(Vector2 from, Vector2 to, Action onDone = null, Action<float> progress = null)
        {
            var distance = Vector2.Distance(from, to);
            // The control distance scales with the span: from (0,0) to (10,0) gives 3. Equal
            // points would give 0, so it is floored at 0.001.
            _bezier.ChangeControlDistance(Mathf.Max(distance * 0.3f, 0.001f));

            Vector2 Func(float rate)
            {
                var v = _bezier.Eval(from, to, Mathf.Clamp01(rate));
                return v;
            }

            Evdenex.Tween.WTween.Run(
                t => transform.position = Func(t)
                ).Duration(_options.Duration).OnEnd(
                () =>
                {
                    _fx.transform.localPosition = Vector3.zero;
                    _fx.Stop();
                    onDone?.Invoke();
                }
            ).OnUpdate(t => progress?.Invoke(t)).Start(this);

            _fx.Play();
        }

        void Update()
        {
        }
    }
}

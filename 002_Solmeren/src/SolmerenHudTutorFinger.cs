using System;
using UnityEngine;
using Evdenex;
using Evdenex.Tween;

namespace Solmeren
{
    /// <summary>
    /// Finger controller that moves across the screen like swipe
    /// and also can "tap" while FadeIn/Out in a form of <see cref="Pulse"/>.
    /// </summary>
    public class SolmerenHudTutorFinger : MonoBehaviour
    {
        /// <summary>
        /// Only this sprite's GameObject is toggled by Show, so the controller itself stays active
        /// and keeps running Update and its tweens while the finger is hidden.
        /// </summary>
        public SpriteRenderer srFinger;
        private WBezierCurve _bezier;
        private WPingPong _pulse;
        private WTweenCircular _circular;

        public class MoveData
        {
            public float Duration
            {
                get;
                set;
            }

            /// <summary>
            /// Delay before moving.
            /// </summary>
            public float Delay
            {
                get;
                set;
            }

            public Action<float> OnProgress
            {
                set;
                get;
            }

            public Action OnDone
            {
                set;
                get;
            }

            /// <summary>
            /// The t value at which the <see cref="ControlPoint"/> will be "used".
            /// </summary>
            /// <value>0..1</value>
            public float ControlT { get; set; }

            private Vector2 _controlPoint;

            /// <summary>
            /// If set (value other than zero), the path between the initial position (start)
            /// and target position (end) passes through this point.
            /// The point is reached at the time <see cref="ControlT"/>.
            /// </summary>
            public Vector2 ControlPoint
            {
                get { return _controlPoint; }
                set { _controlPoint = value; }
            }

            public bool IsFadeOut { get; set; }
        }

        /// <summary>
        /// Downcast for chained calls on a subclass; with assertIfNull false a wrong type yields
        /// null instead of failing validation.
        /// </summary>
        public T As<T>(bool assertIfNull = true) where T : SolmerenHudTutorFinger
        {
            var typed = this as T;
            if (assertIfNull) WValidate.IsNotNull(typed);
            return typed;
        }

        /// <summary>
        /// Resets to initial position and enables the finger component.
        /// </summary>
        /// <returns></returns>
        public SolmerenHudTutorFinger Reset()
        {
            // Reset moves the controller transform, while SetPos moves the sprite child, so the
            // two offsets add up on screen.
            transform.localPosition = Vector2.zero;
            Show(true);

            return this;
        }

        /// <summary>
        /// Shows or hides the finger component.
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public SolmerenHudTutorFinger Show(bool flag)
        {
            srFinger.gameObject.SetActive(flag);
            return this;
        }

        /// <summary>
        /// Reset and hide then use this for the first time manual positioning, e.g. hide
        /// when assigning new position for initial tutorial.
        /// </summary>
        /// <returns></returns>
        public SolmerenHudTutorFinger ResetAndHide()
        {
            Reset();
            Show(false);
            return this;
        }

        public SolmerenHudTutorFinger SetAlpha(float a)
        {
            // Only alpha changes, so any tint already on the sprite is kept.
            srFinger.color = srFinger.color.SetAlpha(a);
            return this;
        }

        public SolmerenHudTutorFinger SetPos(Vector2 pos)
        {
            srFinger.transform.localPosition = pos;
            return this;
        }

        public SolmerenHudTutorFinger Fade(float from, float to, Timing timing, Action onDone = null)
        {
            // Alpha is set to the start value at once so the first frame does not flash the
            // previous alpha before the tween begins.
            SetAlpha(from);

            this.Tween(from, to, timing,
                t => { SetAlpha(t); },
                () =>
                {
                    onDone?.Invoke();
                });
            return this;
        }

        /// <summary>
        /// Tweens the fingers alpha to 0.75f.
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="onDone"></param>
        /// <returns></returns>
        public SolmerenHudTutorFinger FadeIn(Timing timing, Action onDone = null)
        {
            // 0.75 is the resting alpha; FadeOut starts from the same value so a fade in followed
            // by a fade out is continuous.
            return Fade(0, .75f, timing, onDone);
        }

        /// <summary>
        /// Tweens the fingers alpha to 0.0f.
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="onDone"></param>
        /// <returns></returns>
        public SolmerenHudTutorFinger FadeOut(Timing timing, Action onDone = null)
        {
            return Fade(.75f, 0, timing, onDone);
        }

        /// <summary>
        /// in(Animation::play) -> move -> out(Animation::play)
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="moveData"></param>
        public void Move(Vector2 from, Vector2 to, MoveData moveData = null)
        {
            // Move must show the finger even after ResetAndHide, otherwise the swipe would play
            // invisibly.
            if (!srFinger.gameObject.activeInHierarchy)
            {
                srFinger.gameObject.SetActive(true);
            }

            // The tween below writes world positions, so from and to are world points.
            transform.position = from;

            if (moveData == null)
            {
                // Default is a one second move with no delay, no control point and no fade out.
                moveData = new MoveData { Duration = 1, Delay = 0 };
            }

            // The tween runs t from 0 up to Duration rather than 0..1, which is why Duration is
            // passed as the curve length below; e.g. Duration 2 gives t in 0..2.
            this.Tween(0, moveData.Duration, new Timing(moveData.Duration, moveData.Delay),
                t =>
                {
                    var ct = moveData.ControlT;
                    // ControlT is compared against the same t scale as Duration, so with Duration
                    // 2 a ControlT of 0.5 means a quarter of the way through time.
                    // A zero ControlPoint counts as unset, so a path through the exact origin
                    // cannot be requested.
                    if (ct > 0 && moveData.ControlPoint != Vector2.zero)
                    {
                        if (t < ct)
                        {
                            transform.position =
                                CurveUtils.SolmerenSlerp(from, moveData.ControlPoint, ct, t);
                        }
                        else
                        {
                            // After ControlT the second leg runs from the control point to the end.
                            transform.position =
                                CurveUtils.SolmerenSlerp(moveData.ControlPoint, to, moveData.Duration - ct, t - ct);
                        }
                    }
                    else
                    {
                        transform.position = CurveUtils.SolmerenSlerp(from, to, moveData.Duration,
                            t);
                    }

                    // OnProgress receives the raw t in 0..Duration, not a normalized fraction.
                    moveData.OnProgress?.Invoke(t);
                },
                () =>
                {
                    if (moveData.IsFadeOut)
                    {
                        // The fade out starts at 0.65 rather than the current alpha, so a finger
                        // at 0.75 drops slightly before fading; OnDone fires only after the extra
                        // half second.
                        this.Tween(.65f, 0, new Timing(.5f),
                            v =>
                            {
                                srFinger.color = srFinger.color.SetAlpha(v);
                            },
                            () =>
                            {
                                moveData.OnDone?.Invoke();
                            });
                    }
                    else
                    {
                        moveData.OnDone?.Invoke();
                    }
                });
        }

        public void Move(Transform from, Transform to)
        {
            // Uses local positions of both transforms, which only line up when they share a parent
            // space with this finger.
            Move(from.localPosition, to.localPosition);
        }

        public void Move(Vector2 to, MoveData moveData)
        {
            // Starting from the current local position lets moves be chained without repeating the
            // start point.
            Move(transform.localPosition, to, moveData);
        }

        /// <summary>
        /// Creates a circular motion around the initial position given.
        /// Will call <see cref="Reset"/> to position the finger transform initially at the
        /// center of the circular motion being done.
        /// </summary>
        /// <param name="initPos">If specified, will "move" initially at this position.</param>
        /// <param name="radius">How wide is the CCW motion done in local position.</param>
        /// <param name="speed">Rev per second.</param>
        public void Circular(Vector2 initPos, float radius, float speed = 1.0f)
        {
            // Reset zeroes and shows the finger first; initPos then overrides the zero position.
            Reset();
            transform.localPosition = initPos;

            // A negative speed is folded into a negative radius so the circle runs the other way
            // at a positive rate; e.g. speed -2, radius 50 becomes speed 2, radius -50.
            if (speed < 0)
            {
                speed = -speed;
                radius = -radius;
            }

            // The circle is centred on the local origin, so each frame overwrites the initPos set
            // above.
            _circular = this.CircularProgress(Vector2.zero, radius, speed,
                p =>
                {
                    transform.localPosition = p;
                }).TweenStart();
        }

        /// <summary>
        /// Pulses white (highlight) a finger while fading out and in.
        /// From 1.0 to 0.25.
        /// </summary>
        /// <param name="count"></param>
        /// <param name="duration"></param>
        /// <param name="delay">Delay between each pulse.</param>
        /// <param name="onDone"></param>
        public void Pulse(int count, float duration = 0.1f, float delay = 1.5f,
            Action onDone = null)
        {
            srFinger.gameObject.SetActive(true);

            const float from = 1.0f;
            const float to = 0.25f;

            // Each new call replaces the stored pulse reference without stopping any pulse already
            // running.
            _pulse = WPingPong.Create(srFinger.gameObject, 1, 1).Count(count)
                .Progress(t =>
                    {
                        // Maps progress 0..1 onto alpha 1.0 down to 0.25, so the finger never
                        // fully disappears while pulsing.
                        srFinger.color = srFinger.color.SetAlpha(
                            CurveUtils.SolmerenLerpRange(from, to, 0, 1, t));
                    }, false)
                .TimingPingPong(new Timing(duration, delay))
                .OnDone(() => onDone?.Invoke())
                .TweenStart();
        }

        public void PulseInfinitely(int count, float duration = 0.1f,
            float delay = 1.5f)
        {
            // Restarts the same pulse sequence from its completion callback, so it never ends on
            // its own.
            Pulse(count, duration, delay, () =>
            {
                PulseInfinitely(count, duration, delay);
            });
        }

        protected virtual void Update()
        {
            // Nothing in this class assigns _bezier, so this only runs if a subclass sets it.
            _bezier?.Update(Time.deltaTime);
        }
    }
}

/*
 * Provides a quadratic curve between two endpoints and a third point that bends it. The curve is
 * stored as endpoints plus an offset of that third point from the endpoints' midpoint. The shape
 * can be read directly with Eval. It can also be played as a WTween whose t is turned into points
 * on the curve. Start plays it for a caller that ticks it with Update(dt); OnEnable plays it on
 * the shared runner from the point transforms.
 */
using System;
using UnityEngine;

namespace Evdenex.Tween
{
    public class WBehaviour : MonoBehaviour
    {
        public enum EndModes
        {
            DoNothing
        }

        public EndModes endMode;
    }

    /// <summary>
    /// Quadratic curve between two points. Used three ways: as an evaluator bowed in a direction,
    /// as a runner ticked with Update(dt), or as a component that runs once enabled, along its
    /// point transforms.
    /// </summary>
    public class WBezierCurve : WBehaviour
    {
        public enum Direction
        {
            Up
        }

        public class StepEvent
        {
            public Action<Vector2> action;
        }

        public Transform StartPointTransform;
        public Transform EndPointTransform;
        public Transform P1PointTransform;
        public Transform P2PointTransform;
        public StepEvent onStep = new StepEvent();
        public Action onCompleteAction;
        public Action<Vector2> onAct;
        public Action onFinish;

        public float Duration
        {
            get => _duration;
            set => _duration = value;
        }

        Vector2 _dir;
        Vector2 _control;
        float _controlDistance;
        Vector2 _from, _to;
        float _duration = 1f;
        WTween _tween;

        public WBezierCurve() { }

        public WBezierCurve(Direction dir, Vector2 control)
        {
            _dir = Vector2.up;
            _control = control;
        }

        public WBezierCurve(Vector2 from, Vector2 control, Vector2 to, float duration)
        {
            _from = from;
            // The control point is kept as an offset from the endpoints' midpoint, so Eval keeps
            // the same bow when given other endpoints. For from (0,0), control (1,2) and to (2,0),
            // the offset is (0,2).
            _control = control - (from + to) / 2f;
            _to = to;
            _duration = duration;
        }

        public void ChangeControlDistance(float distance)
        {
            _controlDistance = distance;
        }

        public Vector2 Eval(float t)
        {
            return Eval(_from, _to, t);
        }

        /// <summary>
        /// Computes u²·from + 2ut·c + t²·to, with c built from the midpoint, the offset and the
        /// direction scaled by the control distance. In the example above, t = 0.5 gives (1,1),
        /// halfway between the midpoint and the control point.
        /// </summary>
        public Vector2 Eval(Vector2 from, Vector2 to, float t)
        {
            var c = (from + to) / 2f + _control + _dir * _controlDistance;
            var u = 1f - t;
            return u * u * from + 2f * u * t * c + t * t * to;
        }

        public void Start()
        {
            // Restart is used instead of Start, so the tween is not registered with the runner and
            // advances only through Update(dt). The duration is read here, so setting Duration
            // later does not change a run in progress.
            _tween = WTween.Run(t => onAct?.Invoke(Eval(t))).Duration(_duration).OnEnd(() => onFinish?.Invoke()).Restart();
        }

        public void Update(float dt)
        {
            _tween?.Update(dt);
        }

        public void Reset()
        {
            _tween?.Stop();
            enabled = false;
        }

        void OnEnable()
        {
            // Without a start transform the component has nothing to follow, and enabling it
            // starts nothing. The other three transforms are assumed to be set once this one is.
            if (StartPointTransform == null)
                return;
            Vector2 p1 = P1PointTransform.position, p2 = P2PointTransform.position;
            _from = StartPointTransform.position;
            _to = EndPointTransform.position;
            // The midpoint of the two inner transforms becomes the point that bends the curve,
            // stored as an offset like the four-argument constructor does.
            _control = (p1 + p2) / 2f - (_from + _to) / 2f;
            // Starting it with this component as owner ends the tween once the component is
            // destroyed.
            _tween = WTween.Run(t => onStep.action?.Invoke(Eval(t))).Duration(_duration)
                .OnEnd(() => onCompleteAction?.Invoke()).Start(this);
        }
    }
}

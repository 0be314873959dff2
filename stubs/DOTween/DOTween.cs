// Stand-in for DOTween (DG.Tweening): the tweens the game starts, run on the frame loop.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal float delay;
        /// <summary>
        /// Fixed here, while DOTween takes its default from DOTween.defaultEaseType, which settings
        /// or code can change.
        /// </summary>
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
    }

    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly Func<Action<float>> _start;
        private Action<float> _apply;
        private float _elapsed;

        /// <summary>start reads the from-value when the tween starts and gives the setter for an eased 0..1.</summary>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            _target = target;
            _duration = duration;
            _start = start;
            TweenRunner.Add(Step);
        }

        private bool Step(float dt)
        {
            if (_target == null) return false;
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return true;
                dt = -delay;
                delay = 0f;
            }
            if (_apply == null) _apply = _start();
            _elapsed += dt;
            float t = _duration > 0f ? Mathf.Min(_elapsed / _duration, 1f) : 1f;
            _apply(ease == Ease.Linear ? t : 1f - (1f - t) * (1f - t));
            if (t < 1f) return true;
            onComplete?.Invoke();
            return false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale, to = Vector3.one * endValue;
                return t => target.localScale = from + (to - from) * t;
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return t =>
                {
                    Vector2 p = target.anchoredPosition;
                    p.x = from + (endValue - from) * t;
                    target.anchoredPosition = p;
                };
            });
        }
    }
}

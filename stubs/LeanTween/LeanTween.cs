// Stand-in for LeanTween: value tweens bound to a GameObject, run on the frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

/// <summary>
/// Only five of LeanTween's many ease types exist here.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutCubic,
    easeInOutSine,
    easeOutExpo,
    easeOutCirc
}

public class LTDescr
{
    internal readonly GameObject target;
    private readonly Action<float> _onUpdate;
    private float _from, _to;
    private readonly float _time;
    private float _elapsed, _delay;
    private LeanTweenType _ease = LeanTweenType.linear;
    private Action _onComplete;
    private bool _onCompleteOnStart, _pingPong, _started;
    internal bool done;

    internal LTDescr(GameObject target, Action<float> onUpdate, float from, float to, float time)
    {
        this.target = target;
        _onUpdate = onUpdate;
        _from = from;
        _to = to;
        _time = time;
        TweenRunner.Add(dt =>
        {
            done = !Step(dt);
            return !done;
        });
    }

    public LTDescr setEase(LeanTweenType easeType) { _ease = easeType; return this; }

    public LTDescr setOnComplete(Action onComplete) { _onComplete = onComplete; return this; }

    /// <summary>With it on, onComplete is called when the tween starts instead of when it ends.</summary>
    public LTDescr setOnCompleteOnStart(bool isOn) { _onCompleteOnStart = isOn; return this; }

    public LTDescr setDelay(float delay) { _delay = delay; return this; }

    /// <summary>Runs to and fro without end.</summary>
    public LTDescr setLoopPingPong() { _pingPong = true; return this; }

    private bool Step(float dt)
    {
        if (target == null) return false;
        if (_delay > 0f)
        {
            _delay -= dt;
            if (_delay > 0f) return true;
            dt = -_delay;
            _delay = 0f;
        }
        if (!_started)
        {
            _started = true;
            if (_onCompleteOnStart) _onComplete?.Invoke();
        }
        _elapsed += dt;
        float t = _time > 0f ? Mathf.Min(_elapsed / _time, 1f) : 1f;
        _onUpdate(_from + (_to - _from) * Ease(t));
        if (t < 1f) return true;
        if (_pingPong)
        {
            _elapsed = 0f;
            (_from, _to) = (_to, _from);
            return true;
        }
        if (!_onCompleteOnStart) _onComplete?.Invoke();
        return false;
    }

    private float Ease(float t)
    {
        switch (_ease)
        {
            case LeanTweenType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
            case LeanTweenType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case LeanTweenType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            default: return t;
        }
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        var d = new LTDescr(gameObject, callOnUpdate, from, to, time);
        _tweens.Add(d);
        return d;
    }

    public static bool isTweening(GameObject gameObject)
    {
        _tweens.RemoveAll(d => d.done || d.target == null);
        return _tweens.Exists(d => d.target == gameObject);
    }
}

public static class LeanTweenExt
{
    public static bool LeanIsTweening(this Transform transform)
    {
        return LeanTween.isTweening(transform.gameObject);
    }
}

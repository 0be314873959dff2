using System;
using UnityEngine;
using Evdenex.Tween;

namespace Solmeren.Cook {

  public class SolmerenCookPulser {

    private float _initScale;

    private Transform _target;

    private WPingPong _pingPong;

    private bool _isPulsing;

    public SolmerenCookPulser(GameObject target, float value) {
      _target = target.transform;
      _initScale = _target.localScale.x;
      Value = value;
    }

    /// <summary>
    /// The last value of the pulse, from 1 to 1.1.
    /// </summary>
    public float Value { get; private set; }

    public void Pulse(Action onDone = null) {
      _isPulsing = true;
      _pingPong = WPingPong.Call(
        (t) => {
          // Scale runs from 1x to 1.1x of the starting scale and back over 0.5 seconds.
          Value = t;
          _target.localScale = _initScale * Vector3.one * t;
        }, 1f, 1.1f, 0.5f, () => {
          // Snaps back to the exact starting scale so rounding at the end of the tween leaves no
          // drift.
          _target.localScale = _initScale * Vector3.one;
          _isPulsing = false;
          onDone?.Invoke();
        });
    }

    public void Update(float dt) {
      // Update is a no-op until Pulse has been called once.
      if (_pingPong == null) return;
      _pingPong.Update(dt);
    }

    /// <summary>
    /// Called every frame: starts the next pulse when the last one is over and advances it.
    /// </summary>
    public void Loop() {
      if (!_isPulsing) Pulse();
      Update(Time.deltaTime);
    }

    public void StartPulse() => Loop();

    public void StopPulse() {
      if (_pingPong == null) return;
      Destroy();
      _target.localScale = _initScale * Vector3.one;
    }

    public void Destroy() {
      _pingPong = null;
      _isPulsing = false;
    }
  }
}

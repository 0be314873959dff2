using System;
using UnityEngine;
using Evdenex.Tween;

namespace Solmeren.Cook {

  public class SolmerenCookPulser {

    private float _initScale;

    private Transform _target;

    private WPingPong _pingPong;

    public void Pulse(Action onDone = null) {
      _pingPong = WPingPong.Call(
        (t) => {
          // Scale runs from 1x to 1.1x of the starting scale and back over 0.5 seconds.
          _target.localScale = _initScale * Vector3.one * t;
        }, 1f, 1.1f, 0.5f, () => {
          // Snaps back to the exact starting scale so rounding at the end of the tween leaves no
          // drift.
          _target.localScale = _initScale * Vector3.one;
          onDone?.Invoke();
        });
    }

    public void Update(float dt) {
      // Update is a no-op until Pulse has been called once.
      if (_pingPong == null) return;
      _pingPong.Update(dt);
    }
  }
}

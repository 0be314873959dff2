/*
 * A rate-us button that shakes while pressed and opens the rate-us URL on click. Pressing starts a
 * ping-pong rotation that Update advances each frame. Releasing or clicking drops it and sets the
 * rotation back to zero.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Evdenex.Tween;
using Evdenex.UI;

namespace Solmeren
{
    public class SolmerenHudRateUs : WTappableUI
    {
        public System.Action<string> OnOpen { set; get; }

        public float shakeRotation;
        WSmoothPingPong _pingPong;

        public override void InitTappable(Camera c)
        {
            base.InitTappable(c);
            // Keeps a handler assigned before init; otherwise the URL goes to Application.OpenURL.
            OnOpen ??= Application.OpenURL;
            OnPointerDownAction = OnPressDown;
            OnClickAction = OnClick;
            OnPointerUpAction = OnPressUp;
        }

        void Update()
        {
            _pingPong?.Update(Time.deltaTime);
        }

        void Shake()
        {
            // Each press replaces any running shake.
            _pingPong = new WSmoothPingPong(shakeRotation, HandRotation, OnCompleteShake);
        }

        void OnPressDown(UnityEngine.EventSystems.PointerEventData a)
        {
            Shake();
        }

        void OnClick(UnityEngine.EventSystems.PointerEventData a)
        {
            // Clearing first stops Update from rotating the object again after it is zeroed.
            _pingPong = null;
            OnCompleteShake();
            OnOpen?.Invoke(SolmerenConstants.RateUsUrl.Get());
        }

        void OnPressUp(UnityEngine.EventSystems.PointerEventData a)
        {
            _pingPong = null;
            OnCompleteShake();
        }

        void HandRotation(float r)
        {
            transform.localEulerAngles = Vector3.forward * r;
        }

        void OnCompleteShake()
        {
            transform.localEulerAngles = default;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

using Evdenex.Tween;
using Evdenex.Chrono;
using Evdenex.Generic;

namespace Solmeren.Cook.IceCream {
    public class ACICGameTutorFinger : MonoBehaviour {

        public SpriteRenderer srFinger;

        public List<Sprite> sprTap;

        private CAnimations _animController;
        private AnimData _animData;

        private WPingPong _pulse;

        private ObservableTimer _delay;

        public ACICGameTutorFinger Show () {
            srFinger.enabled = true;
            return this;
        }

        public ACICGameTutorFinger Hide () {
            srFinger.enabled = false;
            return this;
        }

        public void DoubleTap (Vector2 pos) {
            Tap (pos);
            _delay = new ObservableTimer (EChronoType.Scaled, .2f);
            _delay.Start ();
            _delay.OnPassTimerDone += PulseContinue;
        }

        private void ResetDoubleTap () {
            if (_delay == null) { return; }

            _delay.Reset ();
            _delay = null;
        }

        public void Tap (Vector2 pos) {
            _animController.Pause ();

            srFinger.sprite = sprTap[0];
            _animData.callbackStepUpdate = (vi) => {
                if (vi == 1) {
                    srFinger.sprite = sprTap[_animController.AnimationDataIndex];
                    // PulseContinue is subscribed once, though DoubleTap may have subscribed it already.
                    if (_delay != null) {
                        _delay.OnPassTimerDone -= PulseContinue;
                        _delay.OnPassTimerDone += PulseContinue;
                    }
                }
            };

            _animController.Play (_animData);
        }

        private void PulseContinue () {
            var v = transform.localPosition;
            v.y -= .7f;
            _pulse.Start (v);
        }

        public void Init () {
            if (_animController == null) {
                _animController = GetComponent<CAnimations> ();
                _animData = _animController.GetData ();
                _animData.callbackStarted = () => {
                    Show ();
                };

                _animData.callbackDone = () => {
                    Hide ();
                };
            }
            if (_pulse == null) {
                var v = transform.localPosition;
                v.y -= .7f;
                _pulse = new WPingPong (transform.localPosition, v, 1f);
                _pulse.SetCallbackDone (() => {
                    ResetDoubleTap ();
                    transform.localPosition = Vector3.zero;
                });

                _pulse.SetCallbackStart (() => {
                    Show ();
                });
                _pulse.SetCallbackUpdate ((x) => {
                    transform.localPosition = x;
                });
            }
        }

        private void Update () {
            _delay?.Tick ();
            #if UNITY_EDITOR
            if (Input.GetKeyDown (KeyCode.P) && !_animController.IsPlaying) {
                Tap (transform.position);
            }
            #endif

        }

    }

}

using System;
using System.Collections.Generic;
using UnityEngine;

using Evdenex;
using Evdenex.Generic;
using Evdenex.Tween;
using Evdenex.Chrono;

namespace Solmeren.Cook.IceCream {
    public class AMPEyeBlinkable : MonoBehaviour {

        [Serializable]
        public class Model {
            public SpriteRenderer srEye;

            public Sprite sprOpen, sprClose;

            public void Open () {
                srEye.sprite = sprOpen;
            }

            public void Close () {
                srEye.sprite = sprClose;
            }
        }

        public List<Model> targets;

        public RangeData durationOpen = new RangeData (3f,4f);
        public RangeData durationClose = new RangeData (.05f,.2f);

        private ObservableTimer _timer = null;

        public void Play () {
            SetOpen (true);
            Blink ();
        }

        public void Stop (bool shudOpen) {
            _timer?.Kill ();
            SetOpen (shudOpen);
        }

        private void Blink () {
            float dur = UnityEngine.Random.Range (durationOpen.min, durationOpen.max);
            ScheduleTimer (dur,()=>{
                SetOpen (false);
                _timer = ObservableTimer.Schedule (UnityEngine.Random.Range (durationClose.min, durationClose.max),()=>{
                    SetOpen (true);
                    Blink ();
                });
            });
        }

        private void SetOpen (bool flag) {
            targets.ForEachSafe(eye=> {
                if (flag) {
                    eye.Open ();
                } else {
                    eye.Close ();
                }
            });
        }

        private void ScheduleTimer (float duration, Action onDone) {
            _timer = new ObservableTimer (EChronoType.Scaled, duration);
            _timer.Start ();
            _timer.OnPassTimerDone += ()=> { onDone (); };
        }

        private void Update () {
            _timer?.Tick ();
            #if UNITY_EDITOR
			if (Input.GetKeyDown (KeyCode.S)) {
				Play ();
			} else if (Input.GetKeyDown (KeyCode.D)) {
				Stop (true);
			} else if (Input.GetKeyDown (KeyCode.F)) {
				Stop (false);
			}
			#endif

        }

    }
}

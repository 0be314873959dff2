using System.Collections.Generic;
using UnityEngine;

using Evdenex.Generic;
using Evdenex.Tween;
using Evdenex.Chrono;

namespace Solmeren.Cook.IceCream {
    public class AMPMouthTalkable : MonoBehaviour {

        public SpriteRenderer srMouth;

        public List<Sprite> mouthSprites;

        private int _curIdx = 0;

        private PeriodicTimer _timer = null;

        public void Talk (float eachDuration) {
            if (_timer != null) { return; }

            _timer = new PeriodicTimer (EChronoType.Scaled, eachDuration);
            _timer.Start ();
        }

        public void Stop () {
            if (_timer == null) { return; }
            _timer = null;

            _curIdx = 0;
            srMouth.sprite = mouthSprites[_curIdx];
        }

        private void Update () {
            if (_timer == null) { return; }

            _timer.Tick (()=>{
                _curIdx = (_curIdx + 1) % mouthSprites.Count;
                srMouth.sprite = mouthSprites[_curIdx];
            });

            #if UNITY_EDITOR
			if (Input.GetKeyDown (KeyCode.B)) {
				Talk (.1f);
			} else if (Input.GetKeyDown (KeyCode.N)) {
				Stop ();
			}
			#endif
        }

    }

}

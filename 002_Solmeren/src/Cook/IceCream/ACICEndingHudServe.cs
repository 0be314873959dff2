/*
 * Shows a serve counter as "cur/max" with an icon picked by serve type. Init resets the text to
 * white "0/0" and starts a pulse, which Update advances by each frame's delta time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Solmeren.Cook.IceCream {
    public partial class ACICEndingHudServe : MonoBehaviour {
        public Image imgIcon;
        public TMP_Text txt;
        public List<ServeIcon> sprIcons;
        
        SolmerenPulser _pulser;
        int _max = 1;

        public ACICEndingHudServe SetIcon(ServeType t) {
            // An unmatched type leaves the current sprite unchanged.
            var spr = sprIcons.Find(x => x.t == t);
            if(spr != null)
                imgIcon.sprite = spr.spr;
            return this;
        }

        public void SetValue(int cur, int max) {
            // The text turns green once the target is met: 3/3 or 4/3 are green, 2/3 stays white.
            var c = cur >= max ? Color.green : Color.white;
            txt.SetText($"{cur}/{max}");
            txt.color = c;
            _max = max;
        }

        public void Init() {
            txt.SetText("0/0");
            txt.color = Color.white;
            Animate();
        }

        void Animate() {
            _pulser = new SolmerenPulser(transform);
            _pulser.Pulse();
        }
        
        void Update() {
            _pulser?.Update(Time.deltaTime);
        }
    }
}

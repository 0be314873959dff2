/*
 * Builds the level-failed screen. It treats the ending status as a lose status and shows the icon
 * matching its violation and the reason text, localized when a locale system is present. The nav
 * buttons stay hidden until the reason panel finishes fading in, then appear one after another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Evdenex.Core;
using Evdenex.ListExt;

namespace Solmeren.Cook.IceCream {
    public class ACICEndingFail : ATWEndingBase {
        [Serializable]
        public class ViolationIcon {
            public ViolationType violation;
            public Sprite icon;
        }
        
        public Image                           imgIcReason;
        public TMP_Text                        txtReason;
        public List<ViolationIcon>             violationIcons;
        public List<ACICEndingNavBtn>          navBtns;
        public ACICEndingFailHudReason         hudReason;
        public ACICEndingFailRedPanda          redPanda;
        
        public override void Init(ISolmerenCookGameController gc, SolmerenCookEndingStatus stat) {
            base.Init(gc, stat);
            var loseStat = (SolmerenCookEndingLoseStatus)_status;
            
            // If no entry matches the violation, the image keeps whatever sprite it already had.
            var icon = violationIcons.Find(x =>x.violation == loseStat.Violation);
            if(icon != null)
                imgIcReason.sprite = icon.icon;
            
            // The raw reason string is used when no locale system is registered or the lookup
            // gives null.
            txtReason.SetText(WServices.Get<WLocaleSystem>()?.Get(loseStat.Reason) ?? loseStat.Reason);
            // This must run before the buttons' Show, because their Init caches the CanvasGroup
            // that Show animates.
            navBtns.ForEach(nb => nb.Init());
            redPanda.Init();
            hudReason.Init(() => {
                foreach (var (nb, i) in navBtns.Iter()) {
                    // The buttons are staggered by 0.35 s: the first starts at 1.35 s, the second
                    // at 1.7 s, and so on.
                    nb.Show(delay: 1f + 0.35f * (i + 1));
                }
            });
        }
    }
}

/*
 * Wraps a tappable UI element so that, once bound to a camera, a tap runs a callback that takes no
 * arguments and ignores the click's own argument.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Evdenex;
using Evdenex.Monetization;
using Evdenex.UI;
using Evdenex.TwoDee;

namespace Solmeren
{
    public class SolmerenBtnBase : WTappableUI
    {
        public virtual void InitBtn(Camera c, Action onTap)
        {
            InitTappable(c);
            OnClickAction = _ => onTap();
        }
    }
}

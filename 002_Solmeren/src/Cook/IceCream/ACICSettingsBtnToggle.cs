/*
 * A sliding on/off switch whose state lives in an observable that the owner subscribes to. Init
 * must run before any click, since it creates that observable and places the knob at onX or offX.
 * A click flips the state through Toggle and Set, which update the observable and slide the knob.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Evdenex.Generic;

namespace Solmeren.Cook.IceCream
{
    public class ACICSettingsBtnToggle : MonoBehaviour, IPointerClickHandler
    {
        WObservable<bool> _isEnable;
        public WObservable<bool> IsEnable
        {
            get { return _isEnable; }
            private set { _isEnable = value; }
        }

        public Image btnToggle;
        public float onX;
        public float offX;

        public void OnPointerClick(PointerEventData ed)
        {
            Toggle();
        }

        public void Toggle()
        {
            Set(!IsEnable.Value);
        }

        public void Set(bool flag, bool isForce = false)
        {
            // Setting the current value again does nothing, not even a notify, unless isForce is
            // set.
            if (!isForce && flag == IsEnable.Value) return;

            float curX = 0;
            float toX = 0;

            if (flag == true)
            {
                curX = btnToggle.rectTransform.anchoredPosition.x;
                toX = onX;
                IsEnable.Value = true;
            }
            else
            {
                curX = btnToggle.rectTransform.anchoredPosition.x;
                toX = offX;
                IsEnable.Value = false;
            }

            // The slide starts from the knob's current x, so a tap mid-slide turns it around
            // without a jump.
            LeanTween.value(gameObject, t => {
                btnToggle.rectTransform.anchoredPosition = new Vector2(Mathf.Lerp(curX, toX, t), btnToggle.rectTransform.anchoredPosition.y);
            }, 0f, 1f, .15f).setEase(LeanTweenType.easeOutCirc);
        }

        public void Init(bool defaultValue)
        {
            _isEnable = new WObservable<bool>(defaultValue);

            btnToggle.rectTransform.anchoredPosition = new Vector2(defaultValue ? onX : offX, 0f);
        }
    }
}

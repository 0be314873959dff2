using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Evdenex.UI
{
    /// <summary>
    /// UI object that hands its pointer down, click and up events to the actions set on it.
    /// </summary>
    public class WTappableUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public Action<PointerEventData> OnPointerDownAction { get; set; }
        public Action<PointerEventData> OnClickAction { get; set; }
        public Action<PointerEventData> OnPointerUpAction { get; set; }

        protected Camera _camera;

        public virtual void InitTappable(Camera c)
        {
            _camera = c;
        }

        public void OnPointerDown(PointerEventData ed)
        {
            OnPointerDownAction?.Invoke(ed);
        }

        public void OnPointerUp(PointerEventData ed)
        {
            OnPointerUpAction?.Invoke(ed);
        }

        public void OnPointerClick(PointerEventData ed)
        {
            OnClickAction?.Invoke(ed);
        }
    }
}

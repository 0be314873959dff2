using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Calls OnTap when its object is tapped.
    /// </summary>
    public class ButtonTapListener : MonoBehaviour, IPointerClickHandler
    {
        public Action OnTap { get; set; }

        public void OnPointerClick(PointerEventData ed)
        {
            OnTap?.Invoke();
        }
    }
}

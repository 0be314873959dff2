/*
 * Forwards each pointer click on its object to OnTap; with no callback set, a click does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// A part-category button; reports taps through OnTap.
    /// </summary>
    public class AChBuilderUIPartBtn : MonoBehaviour, IPointerClickHandler
    {
        public Action OnTap { get; set; }
        public Image imgIcon;
        /// <summary>
        /// The container sets this when it builds the button, along with the button's name.
        /// </summary>
        public CharPartSelectionModel partModel;

        public void OnPointerClick(PointerEventData ed)
        {
            OnTap?.Invoke();
        }
    }
}

using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Solmeren.CharacterBuilding
{
    /// <summary>
    /// One color swatch. It keeps a range and a value within it, tints its image with the range's
    /// color at that value, and shows a check image while selected. Clicks are forwarded to OnTap.
    /// </summary>
    public class AChBuilderUIColorPickerItem : MonoBehaviour, IPointerClickHandler
    {
        public Action OnTap { get; set; }
        public Image imgTarget;
        
        public Image imgCheck;
        bool _isSelected;
        public bool IsSelected { 
            get => _isSelected; 
            set 
            {
                _isSelected = value;
                imgCheck.gameObject.SetActive(value);
            }
        }
        
        AChColorRangeData _range;
        /// <summary>
        /// A swatch's id is its range's min, the same key used for offered colors, the value cache
        /// and the saved color index.
        /// </summary>
        public string Id => _range.min;
        public AChColorRangeData Range => _range;
        
        public float Value { get; private set; }
        public void Hide() 
        {
            gameObject.SetActive(false);
        }

        public void SetColorValue(float value) 
        {
            Value = value;
            // Values set from the slider lie between 0 and 1, as the slider clamps them.
            imgTarget.color = _range.GetColor(value);
        }
        public void SetData(AChColorRangeData model, float value, bool isSelected=false) 
        {
            _range = model;
            SetColorValue(value);
        }
        
        public void OnPointerClick(PointerEventData ed)
        {
            OnTap?.Invoke();
        }
    }
}

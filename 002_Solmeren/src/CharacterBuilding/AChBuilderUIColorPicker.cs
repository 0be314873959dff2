/*
 * Shows one swatch per configured color range and a slider that picks a value within the selected
 * range. The controller must call InitObject first, which builds a per-color cache of values
 * starting at 0. SetModel then builds the swatches once and, for each part, locks the colors that
 * part does not offer and selects the first offered one. Selecting a swatch pushes its value into
 * the slider, and slider moves write back into the swatch. Both paths report the resulting color
 * through OnChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Evdenex.Core;
using Evdenex.Tasks;

namespace Solmeren.CharacterBuilding
{
    public class AChBuilderUIColorPicker : MonoBehaviour, IChBuilderObject
    {
        public AChBuilderUIColorPickerItem SelectedItem { get; private set; }
        public AChBuilderUIColorPickerItem prefabItem;
        public Transform parentItem;
        public Action<Color> OnChange { get; set; }
        public AChBuilderUIColorSlider slider;
        void SetStateSlider() 
        {
            // Restores the last value saved for the selected swatch. The slider's setter fires
            // OnChangeValue, so the swatch and OnChange are updated too. A swatch must already be
            // selected.
            slider.CurrentValue = GetColorValue(SelectedItem.Id);
        }
        
        public void Show(bool flag) 
        {
            gameObject.SetActive(flag);
            if (flag) 
            {
                SetStateSlider();
            }
        }
        /// <summary>
        /// SelectedItem is set before slider.SetData because the slider's setter calls back through
        /// OnChangeValue into SelectedItem.
        /// </summary>
        void OnTapItem(AChBuilderUIColorPickerItem item)
        {
            SelectedItem = item;
            // Saves the tapped item's value under its colour id so the slider can restore it
            // when the picker is shown again.
            _cacheColorValues[item.Id] = item.Value;

            slider.SetData(item.Range, item.Value);
            for (int i = 0; i < parentItem.childCount; i++)
            {
                var childItem = parentItem.GetChild(i).GetComponent<AChBuilderUIColorPickerItem>();
                childItem.IsSelected = (item == childItem);
            }
            OnChange?.Invoke(AchColors.ColorModel.GetColor(item.Id));
        }
        
        AChBuilderController _controller;
        CharacterPartModel _curPartModel;
        CharPartSelectionModel _selectionModel;
        public AChBuilderUIColorPicker SetModel(CharPartSelectionModel selectionModel, CharacterPartModel partModel)
        {
            _curPartModel = partModel;
            _selectionModel = selectionModel;
            // Items are built only once. Later calls reuse them and set their locks for the part.
            if (parentItem.childCount == 0) 
            {
                
                // A part offers a color when one of its ranges has the same min as a configured
                // range. The min acts as the color's id.
                var offeredIds = selectionModel.colors.ConvertAll(x => x.min);
                var colorRanges = _controller.config.colorRanges;
                foreach (var range in colorRanges)
                {
                    var newItem = Instantiate(prefabItem, parentItem);
                    var isOffered = offeredIds.Contains(range.min);
                    newItem.SetData(range, GetColorValue(range.min) );
                    if (!isOffered)
                    {
                        newItem.transform.Find("lock").gameObject.SetActive(true);
                        newItem.transform.Find("lock/fg").gameObject.SetActive(false);
                    }
                    newItem.OnTap = () =>
                    {
                        // In Custom wardrobe mode, tapping a color the part doesn't offer leaves
                        // the builder for the previous scene. In other modes it is selected like
                        // any other color.
                        if (_controller.config.customWardrobe == CustomWardrobe.Custom)
                        {
                            if (!IsOffered(newItem))
                            {
                                _controller.ToPrevScene();
                                return;
                            }
                        }
                        OnTapItem(newItem);
                    };
                }
            }
            // Always selects the first item the part offers, which also pushes its colour out through OnChange.
            var item = Array.Find(parentItem.GetComponentsInChildren<AChBuilderUIColorPickerItem>(true), IsOffered);
            // Array.Find returns null when the part offers none of the colors, and this line then
            // throws.
            item.gameObject.SetActive(true);
            for (int i = 0; i < parentItem.childCount; i++)
            {
                var curItem = parentItem.GetChild(i).GetComponent<AChBuilderUIColorPickerItem>();
                curItem.transform.Find("lock").gameObject.SetActive(!IsOffered(curItem));
                if (curItem == item)
                {
                    OnTapItem(curItem);
                }
            }
            return this;
        }
        public void InitObject(AChBuilderController controller)
        {
            _controller = controller;
            slider.InitSlider(controller);
            _cacheColorValues = new Dictionary<string, float> ();
            var models = AchColors.ColorModel.Values;
            foreach (var item in models) 
            {
                _cacheColorValues.Add(item.Key, 0);
            }
            slider.OnChangeValue = (v) =>
            {
                SelectedItem.SetColorValue(v);
                OnChange?.Invoke(AchColors.ColorModel.GetColor(SelectedItem.Id));
            };
        }

        /// <summary>
        /// Matches on a range's min, the same key the swatch uses as its Id.
        /// </summary>
        bool IsOffered(AChBuilderUIColorPickerItem item) => _selectionModel.colors.Exists(x => x.min == item.Id);

        float GetColorValue(string id) 
        {
            if (_cacheColorValues.ContainsKey(id))
                return _cacheColorValues[id];
            return 0;
        }
        SolmerenCacheGO<AChBuilderUIColorPickerItem> _cacheObject;
        Dictionary<string, float> _cacheColorValues;
    }
}

/*
 * A color bar that turns a pointer press or drag into a value from 0 to 1 along one axis. It shows
 * the range's color at that value through its own copy of the bar's material. Each value change,
 * from pointer or code, fires OnChangeColor and then OnChangeValue. InitSlider and SetData must
 * both run before any value is set, since Refresh reads the material and the range.
 */
using System;
using System.Security.Authentication;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WTask = Evdenex.Tasks.WTask;

namespace Solmeren.CharacterBuilding
{
    [RequireComponent(typeof(Image))]
    public sealed class AChBuilderUIColorSlider : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        [Serializable]
        public enum Direction
        {
            Horizontal,
            Vertical
        }
        public Direction direction;
        public Image navigator;

        Image _imgBar;
        public Action<Color> OnChangeColor { get; set; }
        public Action<float> OnChangeValue { get; set; }
        AChColorRangeData _data;
        float _curValue;
        
        /// <summary>
        /// Used as an index into Vector2: 0 reads x for Horizontal and 1 reads y for Vertical.
        /// </summary>
        public int IntDirection => direction==default? 0 : 1;
        public float CurrentValue { 
            get => _curValue; 
            set {
                _curValue = value;
                Refresh();
            }
        }

        public void Show(bool flag) 
        {
            gameObject.SetActive(flag);
        }
        public AChBuilderUIColorSlider SetData(AChColorRangeData range, float v) 
        {
            _data = range;
            CurrentValue = v;
            return this;
        }

        Camera _camera;

        public void OnPointerDown(PointerEventData ed)
        {
            OnPointerChange(ed.pressPosition);
            _isDrag = true;
        }
        public void OnPointerUp(PointerEventData ed)
        {
            _isDrag = false;
        }
        public void OnDrag(PointerEventData ed)
        {
            OnPointerChange(ed.position);
        }

        Material _imgMat;
        
        public void InitSlider(AChBuilderController controller)
        {
            _camera = controller.renderCamera;
            _imgBar = GetComponent<Image>();
            // Each slider gets its own copy of the material, so setting its color doesn't tint
            // other images that share the original. OnDestroy destroys the copy.
            if (_imgMat == null) _imgMat = Instantiate(_imgBar.material);
            _imgBar.material = _imgMat;
        }
        void OnDestroy()
        {
            Destroy(_imgMat);
        }
        void OnPointerChange(Vector2 screenPos) 
        {
            // The bar's local point, from 0 at its start to 1 at its end along the slider's direction.
            var rect = (RectTransform)transform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPos, _camera, out var local);
            // Example: a bar 200 wide whose rect starts at x -100, touched at local x 50, gives
            // (50 + 100) / 200 = 0.75. Points outside the bar clamp to 0 or 1.
            CurrentValue = Mathf.Clamp01((local[IntDirection] - rect.rect.min[IntDirection]) / rect.rect.size[IntDirection]);
        }
        void Refresh() 
        {
            var color = _data.GetColor(_curValue);
            _imgMat.SetColor(AchColors.ColorNavIdColor, color);
            OnChangeColor?.Invoke(color);
            OnChangeValue?.Invoke(_curValue);
        }
        
        bool _isDrag = false;
    }
}

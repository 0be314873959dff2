/*
 * One tappable row in the popup lists: it shows a progress model's title, icon and level dots,
 * forwards taps to its controller, and pulses while selected. Init must be called before use,
 * because it creates the pulser and stores the controller that Update and OnPointerClick rely on;
 * it then hands the model to SetModel. Selection is not a stored field but the visibility of the
 * highlight image, so whoever toggles that image decides the state.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuPopInfoItem : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        private ACIceCreamItemProgressModel _model;
        public TMP_Text txtTitle;
        public Image imgIcon;
        public Image imgSelected;
        public List<Image> progressDots;

        private IMenuPopInfoController _controller;
        private bool _isSelected;
        private SolmerenPulser _pulser;
        private float _maxIconSize;

        #region PROPERTIES

        public string Id => _model.id;

        public ACIceCreamItemProgressModel Model
        {
            get => _model;
            private set => _model = value;
        }

        public bool IsSelected
        {
            // activeInHierarchy is false while the row itself is inactive, so a hidden row reads
            // as unselected even with its highlight switched on.
            get => imgSelected.gameObject.activeInHierarchy;
            set => imgSelected.gameObject.SetActive(value);
        }

        #endregion

        #region METHODS

        public void SetModel(ACIceCreamItemProgressModel model)
        {
            Model = model;
            txtTitle.text = Model.Title;

            imgIcon.sprite = ACICConstants.ItemSprite(model.id);
            imgIcon.SetNativeSize();

            var iconTransform = imgIcon.transform;
            var iconSizeDelta = imgIcon.sprite.bounds.size * 100;

            // Example: bounds of 1.2 x 0.9 units give 120 x 90, so the largest side is 120 and the
            // scale becomes 75/120 = 0.625. Below 75 the scale is left as it was.
            _maxIconSize = (iconSizeDelta.x > iconSizeDelta.y) ? iconSizeDelta.x : iconSizeDelta.y;
            // Sizes of 7500 or more are divided by 100, so a 7500 extent becomes 75 and then
            // triggers the 75 cap.
            if (_maxIconSize >= 7500f)
            {
                _maxIconSize = _maxIconSize / 100f;
            }
            if (_maxIconSize >= 75f)
            {
                iconTransform.localScale = new Vector3(75f / _maxIconSize, 75f / _maxIconSize, 75f / _maxIconSize);
            }

            // All dots are hidden first, so after re-init at a lower level no stale dots stay lit.
            progressDots.ForEach(dot => dot.gameObject.SetActive(false));

            // Model.Level must not exceed progressDots.Count or the indexer throws.
            for (var i = 0; i < Model.Level; i++)
                progressDots[i].gameObject.SetActive(true);
        }

        public void Init(IMenuPopInfoController controller, ACIceCreamItemProgressModel model, float maxIconSize)
        {
            // Each Init replaces the pulser with a new one bound to this row's transform.
            _pulser = new SolmerenPulser(transform, 1.0f, 1.3f, SolmerenPulser.EPulserMode.MULTIPLICATION);
            _controller = controller;
            SetModel(model);
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData ed)
        {
            _controller.OnTapItem(this);
        }

        #endregion

        #region MONOBEHAVIOR

        private void Update()
        {
            // Only the selected row animates, advanced by frame time.
            if (IsSelected)
                _pulser.Update(Time.deltaTime);
        }
        #endregion
    }
}

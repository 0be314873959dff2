/*
 * One level button in the levels list: it shows the level number and a lock, ignores taps while
 * the level is locked, and pulses while selected. Init supplies the controller for taps and the
 * pulser, and Set binds the bundle model. Every lock check reads the model live, so a level
 * unlocked elsewhere becomes tappable without calling Set again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuPopInfoLevelItem : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        private ACIceCreamLevelBundleModel _model;
        public TMP_Text txtNum;
        public Image imgLock;
        private SolmerenPulser _pulser;
        private ATWMenuPopInfoLevels _controller;
        private bool _isSelected;


        /// <summary>
        /// Unlock state is read live from the level's progress on every access.
        /// </summary>
        public bool IsUnlocked => Model.IsUnlocked;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // A locked level can never be selected: the assignment is dropped and the flag is
                // forced to false.
                if (IsUnlocked == false)
                {
                    _isSelected = false;
                    return;
                }

                _isSelected = value;
                // Selecting or deselecting an unlocked level hides the lock image.
                imgLock.gameObject.SetActive(false);
            }
        }

        public ACIceCreamLevelBundleModel Model
        {
            get => _model;
            private set => _model = value;
        }
        
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!IsUnlocked) return;

            _controller.OnTapItem(this);
        }

        #region METHODS

        public void Set(ACIceCreamLevelBundleModel levelModel)
        {
            Model = levelModel;
            // The lock is shown only while the model reports the level as locked.
            txtNum.text = Model.LevelNumber.ToString();
            imgLock.gameObject.SetActive(!IsUnlocked);
        }

        public void Init(ATWMenuPopInfoLevels controller)
        {
            _controller = controller;
            _pulser = new SolmerenPulser(transform);
        }

        #endregion

        #region MONOBEHAVIOR

        private void Update()
        {
            if (IsUnlocked == false) return;

            // The null-conditional skips pulsing on a selected item whose Init has not run yet.
            if (IsSelected)
                _pulser?.Update(Time.deltaTime);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Core;

namespace Solmeren
{
    public class SolmerenAlertSystem : MonoBehaviour, ISystem
    {
        public CanvasGroup viewGroup;
        public RectTransform panelContent;
        /// <summary>
        /// Each entry pairs an alert Type with a sprite, so one icon can be set per Type.
        /// </summary>
        public List<SolmerenAlertSystem.IconModel> icons;
        public Text txtTitle;
        public Text txtDesc;
        public Image imgIcon;
        public Image imgBtn;
        private bool _isShowing;
        private WLocaleSystem _locale;
        [Serializable]
        public enum Type
        {
            Success,
            Error,
            Warning,
        }

        /// <summary>
        /// Unity serializes entries of the icons list only if this class is marked Serializable.
        /// </summary>
        [Serializable]
        public class IconModel
        {
            public SolmerenAlertSystem.Type type;
            public Sprite sprite;
        }

        public bool IsAnimating { get; }

        public SolmerenAlertSystem Warning()
        {
            return null;
        }

        public SolmerenAlertSystem Error()
        {
            return null;
        }

        public SolmerenAlertSystem Success()
        {
            return null;
        }

        public SolmerenAlertSystem Show(Type t)
        {
            return null;
        }

        public void Hide()
        {
        }

        /// <summary>
        /// Takes a locale id, unlike SetTitle, which takes the display text itself.
        /// </summary>
        public SolmerenAlertSystem SetLocaleTitle(string titleId)
        {
            return null;
        }

        public SolmerenAlertSystem SetTitle(string title)
        {
            return null;
        }

        /// <summary>
        /// Takes a locale id, unlike SetDesc, which takes the display text itself.
        /// </summary>
        public SolmerenAlertSystem SetLocaleDesc(string descId)
        {
            return null;
        }

        public SolmerenAlertSystem SetDesc(string desc)
        {
            return null;
        }

        public void InitSystem() { }

        public void StartSystem(WEngine gameEngine) { }

        public void UpdateSystem(float dt) { }

        private void Animate(bool flag) { }
    }
}

/*
 * Shows a modal alert that is built by chaining calls, for example
 * SetLocaleTitle(id).SetLocaleDesc(id).Error(), because every setter and Show variant returns
 * this. InitSystem creates the SolmerenTweenPanel and hides the view, StartSystem fetches the
 * locale system, and UpdateSystem advances the panel animation every frame. _panel is null until
 * InitSystem runs and _locale is null until StartSystem runs, so Show, Hide and the locale setters
 * depend on that order.
 */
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
        /// Links each alert type to its sprite; the first entry that matches a type is used.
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

        [Serializable]
        public class IconModel
        {
            public SolmerenAlertSystem.Type type;
            public Sprite sprite;
        }

        /// <summary>
        /// False before InitSystem, because _panel is still null.
        /// </summary>
        public bool IsAnimating => _panel != null && _panel.IsAnimating;

        private SolmerenTweenPanel _panel;

        public SolmerenAlertSystem Warning()
        {
            return Show(Type.Warning);
        }

        public SolmerenAlertSystem Error()
        {
            return Show(Type.Error);
        }

        public SolmerenAlertSystem Success()
        {
            return Show(Type.Success);
        }

        public SolmerenAlertSystem Show(Type t)
        {
            // Find returns null when no entry matches, so an unmapped type leaves the icon sprite
            // null instead of throwing.
            imgIcon.sprite = icons.Find(i => i.type == t)?.sprite;
            Animate(true);
            return this;
        }

        public void Hide()
        {
            Animate(false);
        }

        public SolmerenAlertSystem SetLocaleTitle(string titleId)
        {
            // Needs StartSystem to have set _locale first.
            return SetTitle(_locale.Get(titleId));
        }

        public SolmerenAlertSystem SetTitle(string title)
        {
            txtTitle.text = title;
            return this;
        }

        public SolmerenAlertSystem SetLocaleDesc(string descId)
        {
            return SetDesc(_locale.Get(descId));
        }

        public SolmerenAlertSystem SetDesc(string desc)
        {
            txtDesc.text = desc;
            return this;
        }

        public void InitSystem()
        {
            _panel = new SolmerenTweenPanel(viewGroup, panelContent);
            // Starting transparent and inactive lets the first Show animate from a hidden state.
            viewGroup.alpha = 0;
            viewGroup.gameObject.SetActive(false);
        }

        public void StartSystem(WEngine gameEngine)
        {
            _locale = gameEngine.GetManager<WLocaleSystem>();
        }

        public void UpdateSystem(float dt)
        {
            // The panel moves only when ticked here with the frame delta.
            _panel.Update(dt);
        }

        /// <summary>
        /// Fades the view in or out while the panel slides.
        /// </summary>
        private void Animate(bool flag)
        {
            // Records the last requested visibility before the panel starts its tween.
            _isShowing = flag;
            _panel.Show(flag);
        }
    }
}

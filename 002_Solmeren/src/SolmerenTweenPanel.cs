using System;
using UnityEngine;
using Evdenex.Tween;

namespace Solmeren
{
    /// <summary>
    /// Panel that fades a canvas group while moving its content in or out.
    /// </summary>
    public class SolmerenTweenPanel
    {
        /// <summary>
        /// Read-only to callers.
        /// </summary>
        public bool IsAnimating => _tween != null && _tween.IsPlaying;
        private CanvasGroup _viewGroup;
        private RectTransform _panelContent;
        private bool _isShowing;
        private Vector2 _posShown;
        private WTween _tween;

        public SolmerenTweenPanel(CanvasGroup viewGroup, RectTransform panelContent)
        {
            _viewGroup = viewGroup;
            _panelContent = panelContent;
            _posShown = panelContent.anchoredPosition;
        }
        
        /// <summary>
        /// Fades the group from its alpha now while the content slides up from one panel height
        /// below (or back down); hidden at the end of a hide.
        /// </summary>
        public void Show(bool flag, Action onDone = null)
        {
            _isShowing = flag;
            _viewGroup.gameObject.SetActive(true);
            var from = _viewGroup.alpha;
            var to = flag ? 1f : 0f;
            _tween = WTween.Run(t =>
            {
                var a = Mathf.Lerp(from, to, t);
                _viewGroup.alpha = a;
                _panelContent.anchoredPosition = _posShown + Vector2.down * (1f - a) * _panelContent.rect.height;
            }).Duration(.25f).OnEnd(() =>
            {
                _viewGroup.gameObject.SetActive(_isShowing);
                onDone?.Invoke();
            }).Restart();
        }
        
        public void Update(float dt)
        {
            _tween?.Update(dt);
        }
    }
}

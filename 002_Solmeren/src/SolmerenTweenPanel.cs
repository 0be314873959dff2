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
        public bool IsAnimating { get; }
        private CanvasGroup _viewGroup;
        private RectTransform _panelContent;
        private bool _isShowing;
        
        public void Show(bool flag)
        {
        }
        
        public void Update(float dt)
        {
        }
    }
}

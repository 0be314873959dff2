using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Menu logo: hidden off the top, dropped in by ShowLogo.
    /// </summary>
    public class ACICMenuTitle : MonoBehaviour
    {
        public RectTransform logo;
        public float hiddenY = 600f;
        Vector2 _shownPos;

        void Awake()
        {
            _shownPos = logo.anchoredPosition;
        }

        /// <summary>
        /// Starts with the logo off the top, where HideLogo takes it.
        /// </summary>
        public void Init()
        {
            logo.anchoredPosition = _shownPos + new Vector2(0f, hiddenY);
        }

        public void HideLogo()
        {
            LeanTween.value(gameObject, t => logo.anchoredPosition = new Vector2(_shownPos.x, Mathf.Lerp(_shownPos.y, _shownPos.y + hiddenY, t)), 0f, 1f, 0.3f)
                .setEase(LeanTweenType.easeOutCubic);
        }

        public void ShowLogo()
        {
            LeanTween.value(gameObject, t => logo.anchoredPosition = new Vector2(_shownPos.x, Mathf.Lerp(_shownPos.y + hiddenY, _shownPos.y, t)), 0f, 1f, 0.5f)
                .setEase(LeanTweenType.easeOutCubic);
        }
    }
}

using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// The menu's Play button: its image and label fade together.
    /// </summary>
    public class ATWMenuBtnPlay : MonoBehaviour
    {
        public Button btn;
        public Image img;
        public TMP_Text textLabel;

        /// <summary>
        /// Not tappable until the title animation enables it.
        /// </summary>
        public void Init()
        {
            btn.interactable = false;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetColorAlpha(float a)
        {
            var c = img.color;
            c.a = a;
            img.color = c;
        }

        public void FadeIn(float duration)
        {
            LeanTween.value(gameObject, t => {
                SetColorAlpha(t);
                textLabel.color = new Color(textLabel.color.r, textLabel.color.g, textLabel.color.b, t);
            }, 0f, 1f, duration);
        }
    }
}

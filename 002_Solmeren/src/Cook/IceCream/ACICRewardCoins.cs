using System;
using TMPro;
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Shows a coin counter counting up to a reward; the coins themselves are paid by ACICSystem.
    /// </summary>
    public class ACICRewardCoins : MonoBehaviour
    {
        public TMP_Text txt;

        int _max;
        int _cur;

        public void DoubleCurrent(Action onDone = null)
        {
            // The counter goes on from the current value to twice it, e.g. 10 counts up to 20.
            _max = _cur * 2;
            Animate(onDone);
        }

        /// <summary>
        /// The counter starts at zero while _max holds the amount Animate counts up to.
        /// </summary>
        public void Set(int coins)
        {
            gameObject.SetActive(true);
            SetCoinText(0);
            _max = coins;
            _cur = 0;
        }

        public void Animate(Action onDone = null)
        {
            int from = _cur;
            LeanTween.value(gameObject, t => _cur = from + (int)((_max - from) * t), 0f, 1f, 0.5f)
                .setOnComplete(delegate
                {
                    onDone?.Invoke();
                });
        }

        public void Init()
        {
            _max = 0;
            _cur = 0;
            SetCoinText(0);
        }

        void SetCoinText(int c)
        {
            _cur = c;
            txt.text = ": " + c.ToString("N0") + "";
        }

        /// <summary>
        /// Rewrites the text every frame so it always matches _cur.
        /// </summary>
        void Update()
        {
            SetCoinText(_cur);
        }
    }
}

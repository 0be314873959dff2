using TMPro;
using UnityEngine;
using Evdenex.Core;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Coin counter; the shown number rolls towards the model value.
    /// </summary>
    public class ACICHudCoins : MonoBehaviour
    {
        public TMP_Text txtCoins;
        int _shown;
        int _target;

        public void UpdateModel(int coins)
        {
            _target = coins;
            SetText(_shown = coins);
        }

        public void DecreaseBy(int coins)
        {
            SetText(_shown -= coins);
        }

        /// <summary>
        /// Reads the coins from the system; with animate the counter rolls there, else it jumps.
        /// </summary>
        public void Sync(bool animate)
        {
            gameObject.SetActive(true);
            _target = WEngine.Ins.GetManager<ACICSystem>().Coins;
            if (!animate)
                SetText(_shown = _target);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        void Update()
        {
            if (_shown == _target)
                return;
            int step = (_target - _shown) / 4;
            SetText(_shown = step == 0 ? _target : _shown + step);
        }

        void SetText(int c)
        {
            txtCoins.SetText(c.ToString());
        }
    }
}

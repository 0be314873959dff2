using System;
using TMPro;
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Shows a coin counter and grants the reward through the reward crate.
    /// </summary>
    public class ACICRewardCoins : MonoBehaviour
    {
        public TMP_Text txt;

        int _max;
        int _cur;

        public void DoubleCurrent(Action onDone = null)
        {
            RuntimeRewardCrate.ShowCoins(_cur, delegate (int t)
            {
                // The amount granted is the crate's result plus the current counter, e.g. t = 10
                // with _cur = 10 grants 20.
                int num = t + _cur;
                RuntimeRewardCrate.ShowCoins(t, delegate
                {
                    DataSaver.AddCoin(num, ResourceFlowInter.FT_Source_Gameplay_Currency, "SolmerenCook" + Application.productName.Replace(".", ""));
                    Action onDone2 = onDone;
                    if (onDone2 != null)
                    {
                        onDone2();
                    }
                });
            });
        }

        /// <summary>
        /// The counter starts at zero while _max holds the amount Animate will hand out.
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
            RuntimeRewardCrate.ShowCoins(_max, delegate (int t)
            {
                DataSaver.AddCoin(t, ResourceFlowInter.FT_Source_Gameplay_Currency, "SolmerenCook" + Application.productName.Replace(".", ""));
                RuntimeRewardCrate.SaveCoin(t, delegate
                {
                    Action onDone2 = onDone;
                    if (onDone2 != null)
                    {
                        onDone2();
                    }
                });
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
            txt.text = ": " + StringHelper.AleFormat(c) + "";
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

using TMPro;
using UnityEngine;
using Evdenex.Core;

namespace Solmeren.Cook.IceCream
{
    public class ACICHudCandies : MonoBehaviour
    {
        public TMP_Text txtCandies;

        /// <summary>
        /// Shows the candies the system holds; candies change one at a time, so there is no roll.
        /// </summary>
        public void Sync(bool animate)
        {
            txtCandies.SetText(WEngine.Ins.GetManager<ACICSystem>().Candies.ToString());
        }
    }
}

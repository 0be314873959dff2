/*
 * Shows the first model.Level dots and hides the rest. A level above the dot count shows them all,
 * and zero or below shows none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// One dot per upgrade level reached.
    /// </summary>
    public class ACICHudUpgradeDots : MonoBehaviour
    {
        public List<Image> dots;

        public void Set(ACIceCreamItemProgressModel model)
        {
            for (var i = 0; i < dots.Count; i++)
                dots[i].gameObject.SetActive(i < model.Level);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook
{
    /// <summary>
    /// A level rule's icon (no trash, no angry customer) that turns crossed once the rule is broken.
    /// </summary>
    public class SolmerenCookHudIconObjective : MonoBehaviour
    {
        public Image imgCross;

        public bool IsBroken { get; private set; }

        public void Validate(bool isBroken)
        {
            IsBroken = isBroken;
            if (imgCross != null) imgCross.gameObject.SetActive(isBroken);
        }
    }
}

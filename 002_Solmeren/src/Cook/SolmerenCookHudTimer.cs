using TMPro;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// Shows a preformatted countdown string; the caller does all time formatting.
    /// </summary>
    public class SolmerenCookHudTimer : MonoBehaviour
    {
        public TMP_Text txtTimer;
        
        public void SetText (string txt)
        {
            txtTimer.text = txt;
        }
    }
}

/*
 * Drives a progress bar that shows either a from and to label pair with an arrow, or a single max
 * label. Callers pick the state with Set or Max and supply the fill through Fill.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Tasks;
using Evdenex.TwoDee;
using Evdenex.UI;

namespace Solmeren.Cook.IceCream
{
	public class ATWMenuHudProgress : MonoBehaviour
	{
        public Image imgFill;
        public TMP_Text txtFrom;
        public TMP_Text txtTo;
        public TMP_Text txtMax;
        public Image imgArrowNext;
        public void Max(string v)
        {
            // txtFrom is never hidden. Max only swaps the target label and arrow for the max label
            // and forces a full bar.
            txtTo.gameObject.SetActive(false);
            imgArrowNext.gameObject.SetActive(false);
            imgFill.fillAmount = 1;
            txtMax.gameObject.SetActive(true);
            txtMax.text = v;
        }
        public void Set(string from, string to)
        {
            // Set leaves fillAmount untouched, so Fill has to follow it.
            txtTo.gameObject.SetActive(true);
            imgArrowNext.gameObject.SetActive(true);
            txtMax.gameObject.SetActive(false);
            txtFrom.text = from;
            txtTo.text = to;
        }
        public void Fill(float amount)
        {
            imgFill.fillAmount = amount;
        }
        /// <summary>
        /// Init leaves both the arrow and the max label hidden until Set or Max shows them.
        /// </summary>
        public void Init()
        {
            imgArrowNext.gameObject.SetActive(false);
            txtMax.gameObject.SetActive(false);
        }
        private void Update()
        {
            
        }
    }
}

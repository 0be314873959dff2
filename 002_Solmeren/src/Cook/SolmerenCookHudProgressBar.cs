/*
 * Shows progress as an image fill: Init sets the maximum and first step, then SetStep fills the
 * image by the step's share.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook
{
    /// <summary>
    /// A bar filled by steps out of a maximum.
    /// </summary>
    public class SolmerenCookHudProgressBar : MonoBehaviour
    {
        public Image imgFill;

        public int MaxStep { get; private set; }

        public int CurStep { get; private set; }

        public virtual void Init(int maxStep, int initStep = 0)
        {
            MaxStep = maxStep;
            SetStep(initStep);
        }

        public void SetStep(int step)
        {
            CurStep = step;
            // Step 3 of 4 fills 0.75; larger steps fill fully, and a maximum of zero or less shows
            // empty.
            if (imgFill != null) imgFill.fillAmount = MaxStep > 0 ? Mathf.Clamp01((float)step / MaxStep) : 0f;
        }
    }
}

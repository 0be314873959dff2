/*
 * A press-to-tap button that shows hold progress as the fill of an Image.
 */
using UnityEngine;
using UnityEngine.UI;
using Evdenex.Core;

namespace Solmeren
{
    public class SolmerenHudPressToTapUI : SolmerenHudPressToTap
    {
        public Image target;

        public override void InitPress(ISceneStarter sceneStarter)
        {
            base.InitPress(sceneStarter);
            // Progress values run 0 to 1 and feed fillAmount directly.
            Progress = UpdateFill;
            // Assigning these replaces any Progress or OnReset handler set earlier, and each reset
            // returns target to unit scale and empty fill.
            OnReset = ResetScale;
        }

        void UpdateFill(float t)
        {
            target.fillAmount = t;
        }

        void ResetScale()
        {
            target.transform.localScale = Vector3.one;
            target.fillAmount = 0f;
        }
    }
}

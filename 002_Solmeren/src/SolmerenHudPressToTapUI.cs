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
            // Progress values feed fillAmount directly, so the fill only spans the whole image
            // when durationPress is 1.
            Progress = UpdateFill;
            OnReset = ResetScale;
        }

        void UpdateFill(float t)
        {
            target.fillAmount = t;
        }

        void ResetScale()
        {
            target.transform.localScale = Vector3.one;
        }
    }
}

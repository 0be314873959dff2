/*
 * Shows one progress item per model and tracks when all are complete. The container clones a
 * template once per model. Each clone's Fill sets its images from a 0-to-1 amount and publishes
 * IsComplete and Percentage. A change in any clone's IsComplete refreshes the container's IsDone,
 * and on completion it reports the model and plays the effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Generic;
using Evdenex.VFX;

namespace Solmeren
{
    [RequireComponent(typeof(RectTransform))]
    public class SolmerenHudProgress : MonoBehaviour
    {
        public UnityEngine.UI.Image imgFilled;
        public UnityEngine.UI.Image imgTick;
        public UnityEngine.UI.Image imgContent;
        public string particleDone;
        [Tooltip("the imgContent scale multiplied from this rect transform")]
        public float sizeScale;

        public WObservable<bool> IsComplete { private set; get; }
        public WObservable<float> Percentage { private set; get; }
        public string Id => _model.id;
        public SpriteModel Model { set { _model = value; } get { return _model; } }

        RectTransform _rt;
        SpriteModel _model;

        public void Fill(float amount)
        {
            imgFilled.fillAmount = amount;
            // Below half the tick shows and grows; from half up the tick hides and the filled
            // image grows instead. For amount 0.25, scale is 0.5: the tick is at 0.5 and the
            // filled image at 0.8 × sizeScale. For 0.75, scale is 1.5: the tick is hidden, the
            // filled image is at 0.5 × sizeScale and tickScaler stays zero.
            var scale = 2 * amount;
            Vector2 tickScaler = default;
            if (scale < 1)
            {
                tickScaler = Vector2.one * scale;
                imgTick.transform.localScale = tickScaler;
            }
            imgTick.gameObject.SetActive(scale < 1);
            
            if(scale >= 1)
            {
                imgFilled.transform.localScale = Vector2.one * ((2 * amount) - 1) * sizeScale;
            }
            else
            {
                imgFilled.transform.localScale = Vector3.one * sizeScale * 0.8f;
            }

            tickScaler *= sizeScale;
            // The content scale and its 0.3 s tween restart only when the target scale changes.
            // The tween is given callbacks that scale the tick, set the content back to unit scale
            // and fade the tick's alpha.
            if(imgContent.transform.localScale != (Vector3)tickScaler)
            {
                imgContent.transform.localScale = tickScaler;
                imgContent.transform.WTweenColorWithDuration(ChangeScaler, new WColor() { a = 100, r = 255, g = 255, b = 255 }, new WColor() { a = 50, r = 255, g = 255, b = 255 }, 0.3f, ResetContentScale, FadeTick);
            }
            IsComplete.Value = amount >= 1;
            Percentage.Value = amount;
            // At zero both images are hidden.
            imgFilled.enabled = amount > 0;
            imgContent.enabled = amount > 0;
        }

        public void InitProgress(SpriteModel model, float initPercentage = 0)
        {
            _rt = GetComponent<RectTransform>();
            Model = model;
            // sizeScale is forced to 1 here, replacing any Inspector value; the observables are
            // created before Fill because Fill writes to them.
            sizeScale = 1;

            IsComplete = new WObservable<bool>();
            Percentage = new WObservable<float>();

            Fill(initPercentage);
        }

        public void UpdateProgress(float dt)
        {

        }

        void ChangeScaler(Vector2 sc)
        {
            imgTick.transform.localScale = sizeScale > 0 ? sc : default;
        }

        void ResetContentScale()
        {
            imgContent.transform.localScale = Vector2.one;
        }

        void FadeTick(float cur)
        {
            imgTick.color = new Color(1, 1, 1, cur);
        }
    }

    public class SolmerenHudProgressContainer : MonoBehaviour
    {
        public WObservable<bool> IsDone { private set; get; }
        /// <summary>
        /// False before InitContainer; with an empty model list TrueForAll makes it true.
        /// </summary>
        public bool AllDone => _progressBtns != null && _progressBtns.TrueForAll(x => x.IsComplete.Value);
        public System.Action<SpriteModel> OnItemComplete { set; get; }

        public SolmerenHudProgress prefabTemplate;
        List<SolmerenHudProgress> _progressBtns;

        public bool Fill(string id, float amount)
        {
            // Only the first item with a matching id is filled; false means no item has that id.
            var btn = _progressBtns.Find(x => x.Id == id);
            if (btn == null)
                return false;

            btn.Fill(amount);
            return true;
        }

        public void InitContainer(List<SpriteModel> models)
        {
            IsDone = new WObservable<bool>();

            _progressBtns = new List<SolmerenHudProgress>();
            foreach (var m in models)
            {
                var btn = Instantiate(prefabTemplate, prefabTemplate.transform.parent);

                btn.InitProgress(m);
                // The effect plays only when IsComplete turns true, not on a change from complete
                // back to incomplete.
                btn.IsComplete.OnValueChange = isComplete => {
                    // Each handler captures its own btn, since the foreach variable is fresh on
                    // each pass, and recomputes IsDone across all items.
                    IsDone.Value = AllDone;
                    if (isComplete) OnItemComplete?.Invoke(btn.Model);

                    if (isComplete) btn.particleDone.PlayVFX();
                };

                btn.gameObject.SetActive(true);
                _progressBtns.Add(btn);
            }

            // Sets the initial IsDone after every item is built and subscribed.
            IsDone.Value = AllDone;
        }

        public void UpdateContainer(float dt)
        {
        }
    }

    [System.Serializable]
    public class SpriteModel
    {
        public string id;
    }
}

namespace Solmeren.Cook
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Rendering;
    using System;

    /// <summary>
    /// A drink that pops in with a scale sequence and fills through a pulse tween.
    /// </summary>
    public class SolmerenCookDrink : MonoBehaviour
    {
        public SolmerenCookDrinkModel Model { get; private set; }

        public SortingGroup sortGroup;
        public SpriteRenderer srFill;
        public SpriteRenderer srBack;
        public SpriteRenderer srFront;
        private SolmerenCookPulser _pulser;

        public void StartFill()
        {
            Action<float> pulse = f =>
            {
                srFill.transform.localScale = Vector3.one * f;
                srFront.transform.localScale = Vector3.one * f;

                // Finishes the fill half a second after the pulse reaches full scale. This needs f
                // to hit exactly 1.
                if (f == 1)
                    LeanTween.value(gameObject, _ => { }, 0f, 1f, 0.5f).setOnComplete(() => { DoneFill(); });
            };
            // Init must run before this, since DoneFill sets Model without a null check.
            LeanTween.value(gameObject, pulse, 0f, 1f, 0.5f);
        }

        public void DoneFill()
        {
            Model.Fill = true;
            // The fill runs on a tween of its own, so no pulser is set here.
            _pulser?.Destroy();
        }
        
        public void SetFillSprite(Sprite spr)
        {
            srFill.sprite = spr;
        }
        
        public void Show()
        {
            srBack.transform.localScale = Vector3.zero;
            srFill.transform.localScale = Vector3.zero;
            srFront.transform.localScale = Vector3.zero;
            // Starts every part at zero scale so the sequence grows the drink from nothing. The
            // fill stays at zero until StartFill pulses it.
            transform.localScale = Vector2.zero;

            ScaleTo(transform, Vector3.one, 0f);
            ScaleTo(srBack.transform, Vector3.one * 1.7f, 0.2f);
            ScaleTo(srFill.transform, Vector3.zero, 0.4f);
            ScaleTo(srFront.transform, Vector3.one * 1.7f, 0.6f);
        }

        /// <summary>
        /// Scales the part from zero to the given scale over 0.2 s after the delay.
        /// </summary>
        void ScaleTo(Transform t, Vector3 to, float delay)
        {
            LeanTween.value(gameObject, f => t.localScale = to * f, 0f, 1f, 0.2f).setDelay(delay);
        }

        public void Select(Action onDone)
        {
            onDone?.Invoke();
        }

        public virtual void Init(SolmerenCookDrinkModel model)
        {
            Model = model;
        }

        /// <summary>
        /// Copies the model's sorting order every frame, so changes to it show up without an
        /// explicit call.
        /// </summary>
        protected virtual void Update()
        {
            if (Model != null)
                sortGroup.sortingOrder = Model.SortingOrder;
        }

    }
}

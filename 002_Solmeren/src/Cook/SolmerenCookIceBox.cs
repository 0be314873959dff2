/*
 * A clickable ice cream source box. It shows a model's sprite and caption, passes clicks to the
 * controller given in Init, and pulses every frame until it is locked. Init must run before a
 * click arrives, because the click handler calls that controller directly. Once SetLocked runs,
 * clicks are ignored, the sprite fades and the idle pulse stops; the private setter means nothing
 * outside the class can unlock it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Solmeren.Cook
{
    public class SolmerenCookIceBox : MonoBehaviour, IPointerClickHandler
    {
        public bool IsLocked { get; private set; }
        
        public ACIceCreamModel Model { get; private set; }
        
        public string id;
        public SpriteRenderer sr;
        public UnityEngine.UI.Text label;

        /// <summary>
        /// Write-only alias that routes an assignment through SetModel, so the sprite and caption
        /// update too.
        /// </summary>
        public ACIceCreamModel model { set => SetModel(value); }
        
        private SolmerenCookIceCreamController _gc;
        private SolmerenCookPulser _pulser;
        
        public void OnPointerClick (PointerEventData ed)
        {
            if (IsLocked)
            { return; }
            
            _gc.OnSelectBox(this);
        }

        public void SetModel (ACIceCreamModel model)
        {
            Model = model;
            
            sr.sprite = model.Image;
            SetCaption();
        }

        public void SetCaption ()
        {
            // With no label assigned the caption is skipped; a null Model yields a null caption.
            if (label != null) label.text = Model?.name;
        }

        /// <summary>
        /// Pulses the box, then runs onDone.
        /// </summary>
        public void Select (Action onDone)
        {
            // Before the first unlocked Update the pulser does not exist yet, so the pulse is
            // skipped but onDone still runs.
            _pulser?.Pulse();
            onDone?.Invoke();
        }

        /// <summary>
        /// A scoop flies from the box to the ice cream.
        /// </summary>
        public void Fly (SolmerenCookIceCream target)
        {
            SolmerenCookFly.Fly(sr, target.transform.position, 0.3f);
        }

        public void SetLocked ()
        {
            IsLocked = true;
            // A locked box is shown at 30% alpha.
            sr.color = new Color (1, 1, 1, 0.3f);
        }

        /// <summary>
        /// Returns itself so creation and wiring can be chained.
        /// </summary>
        public SolmerenCookIceBox Init (SolmerenCookIceCreamController gc)
        {
            _gc = gc;
            
            return this;
        }

        private void Update ()
        {
            if (IsLocked)
            {
                return;
            }
            
            // The pulser is created lazily, so a box locked before its first frame never gets one.
            if (_pulser == null)
            { _pulser = new SolmerenCookPulser(this.gameObject, 0); }
            
            _pulser.Loop();
        }
    }
}

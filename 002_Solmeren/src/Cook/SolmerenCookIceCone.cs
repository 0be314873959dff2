/*
 * A clickable cone that forwards clicks to the controller given in Init, pulses on every frame,
 * and can fly onto an ice cream or bounce once. Unlike the box, it has no locked state, so every
 * click reaches the controller. Init must run before any click.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Solmeren.Cook
{
    public class SolmerenCookIceCone : MonoBehaviour, IPointerClickHandler
    {
        public ACIceConeModel Model { get; private set; }
        
        public SpriteRenderer sr;
        
        private SolmerenCookIceCreamController _gc;
        private SolmerenCookPulser _pulser;
        
        public void OnPointerClick (PointerEventData ed)
        {
            // There is no guard here, so clicks are accepted at any time.
            _gc.OnSelectCone(this);
        }

        public void SetModel (ACIceConeModel model)
        {
            Model = model;
        }

        public void Select (Action onDone)
        {
            // If no frame has run yet, the pulser is null and only onDone is called.
            _pulser?.Pulse();
            onDone?.Invoke();
        }

        /// <summary>
        /// The cone flies onto the ice cream; onDone runs when it lands.
        /// </summary>
        public void Fly (SolmerenCookIceCream target, Action onDone)
        {
            SolmerenCookFly.Fly(sr, target.transform.position, 0.3f, onDone);
        }

        public void MakeBounce (Action onStart, Action onDone)
        {
            // onStart fires before the pulse. The pulser is created here if MakeBounce comes
            // before the first Update, so onDone is passed on and not lost.
            onStart?.Invoke();
            (_pulser ??= new SolmerenCookPulser(this.gameObject, 0)).Pulse(onDone);
        }

        public SolmerenCookIceCone Init (SolmerenCookIceCreamController gc)
        {
            _gc = gc;
            
            return this;
        }

        private void Update ()
        {
            // The pulser is created on the first frame and shared by Select and MakeBounce.
            if (_pulser == null)
            { _pulser = new SolmerenCookPulser(this.gameObject, 0); }
            
            _pulser.Loop();
        }
    }
}

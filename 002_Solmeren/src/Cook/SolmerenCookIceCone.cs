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
        
        /// <summary>
        /// Init must be called before a tap, or _gc is null.
        /// </summary>
        public void OnPointerClick (PointerEventData ed)
        {
            _gc.PickIceCream(this);
        }

        public void SetModel (ACIceConeModel model)
        {
            Model = model;
        }

        public SolmerenCookIceCone Init (SolmerenCookIceCreamController gc)
        {
            _gc = gc;
            
            return this;
        }

        private void Update ()
        {
            // Cones have no lock, so they pulse on every frame once created.
            if (_pulser == null)
            { _pulser = new SolmerenCookPulser(this.gameObject, 0); }
            
            _pulser.Loop();
        }
    }
}

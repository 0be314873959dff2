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
        
        private SolmerenCookIceCreamController _gc;
        private SolmerenCookPulser _pulser;
        
        /// <summary>
        /// Locked boxes ignore taps; otherwise the tap goes to the controller.
        /// </summary>
        public void OnPointerClick (PointerEventData ed)
        {
            if (IsLocked)
            { return; }
            
            _gc.PickIce(this);
        }

        public void SetModel (ACIceCreamModel model)
        {
            Model = model;
            
            // Uses the first avatar entry that matches; with no match the sprite keeps its old
            // value.
            for (int i = 0; i < _gc.Avatars.Length; i++)
            {
                if (model.avatar == _gc.Avatars[i].avatar)
                {
                    sr.sprite = _gc.Avatars[i].content;
                    return;
                }
            }
        }

        public void SetLocked ()
        {
            IsLocked = true;
            // Dims the sprite to 30% alpha as a locked look; nothing shown here unlocks it.
            sr.color = new Color (1, 1, 1, 0.3f);
        }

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
            
            // Created lazily so Update can start pulsing without separate setup; locked boxes
            // never create or run it.
            if (_pulser == null)
            { _pulser = new SolmerenCookPulser(this.gameObject, 0); }
            
            _pulser.Loop();
        }
    }
}

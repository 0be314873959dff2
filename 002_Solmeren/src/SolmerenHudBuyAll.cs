/*
 * Drives a HUD button. Init gathers the child locale texts (inactive ones too), hands each one the
 * locale service, and builds a particle pool from the particle field under this transform. A press
 * inside btn plays a pooled particle at the button, plays a "UiConfirm" sound when an audio
 * controller is found, and punches the button's scale. The release then invokes the tap callback
 * if the press began inside btn. Init must run before any press, because the press handler uses
 * the pool it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Evdenex;
using Evdenex.Core;
using Evdenex.TwoDee;
using Evdenex.Tween;

namespace Solmeren
{ 
    [RequireComponent(typeof(RectTransform))]
    public class SolmerenHudBuyAll : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
#region INSPECTOR
        public RectTransform btn;
        public string particle;
#endregion

#region FIELDS
        private RectTransform _rt;
        private WParticlePool _particlePool;
        private Camera _camera;
        private Action _onTap;
        private WLocaleSystem _locale;
        private List<SolmerenLocaleText> _localeTexts;
#endregion

#region PUBLIC        
        /// <summary>
        /// Caches the RectTransform and toggles the object, returning this so Init can be chained
        /// after it.
        /// </summary>
        public SolmerenHudBuyAll Show(bool flag)
        {
            _rt = GetComponent<RectTransform>();
            gameObject.SetActive(flag);
            return this;   
        }
        
        public SolmerenHudBuyAll Init(ISceneStarter sceneStarter, Camera camera, Action onTap)
        {
            _camera = camera;

            _onTap = onTap;

            _localeTexts = new List<SolmerenLocaleText>();
            foreach (SolmerenLocaleText lt in GetComponentsInChildren<SolmerenLocaleText>(true))
            {
                _localeTexts.Add(lt);
                AssignLocale(lt);
            }

            _particlePool = new WParticlePool(particle, transform);
            return this;
        }

        public void OnPointerDown(PointerEventData ed)
        {
            // The hit test checks the pointer's current screen position against btn through the
            // given camera; a press outside btn gets no particle, sound or punch.
            if (!RectTransformUtility.RectangleContainsScreenPoint(btn, ed.position, _camera))
            {
                return;
            }

            ParticlePack single = _particlePool.Get();
            single.Transform.position = btn.position;
            single.P.Play();
            
            ISceneAudioController.FindAudioController()?.Play("UiConfirm");

            TweenUtils.Punch(gameObject, null, btn.transform, Vector3.one * 0.2f, 0.2f,null);
        }

        public void OnPointerUp(PointerEventData ed)
        {
            // Pointer up fires the callback only when the press started inside btn, by the same hit
            // test as the press.
            if (!RectTransformUtility.RectangleContainsScreenPoint(btn, ed.pressPosition, _camera))
            {
                return;
            }

            _onTap?.Invoke();
        }
#endregion

#region PRIVATE
        private void AssignLocale(SolmerenLocaleText lt)
        {
            // The service is fetched again for each text and kept in _locale.
            _locale = WServices.Get<WLocaleSystem>();
            lt.InitLocaleText(_locale);
        }
#endregion
    }
}

/*
 * One HUD marker whose filled image animates between empty and full. The owning container advances
 * its tween by calling UpdateBullet every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Evdenex.Core;
using Evdenex.TwoDee;
using Evdenex.Tween;

namespace Solmeren
{
    public class SolmerenHudBullet : MonoBehaviour
    {
        public Image imgFilled;
        
        private SolmerenHudBulletContainer _container;
        private WTween _tween;
        
        public SolmerenHudBullet Show(bool flag)
        {
            gameObject.SetActive(flag);
            return this;
        }
        
        public SolmerenHudBullet Fill(bool flag, float duration)
        {
            var from = imgFilled.fillAmount;
            var to = flag ? 1f : 0f;
            // Starts from the current fill amount, so reversing halfway keeps going from where it
            // was. The new tween replaces the old one, and the old one is no longer updated.
            _tween = WTween.Run(t => imgFilled.fillAmount = Mathf.Lerp(from, to, t)).Duration(duration).Restart();
            return this;
        }
        
        public void InitBullet(SolmerenHudBulletContainer container)
        {
            _container = container;
            imgFilled.fillAmount = 0f;
        }
        
        public void UpdateBullet(float dt)
        {
            _tween?.Update(dt);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
using Evdenex.Core;
using Evdenex.TwoDee;

namespace Solmeren
{
    /// <summary>
    /// One ammo marker with a filled image, owned by a container.
    /// </summary>
    public class SolmerenHudBullet : MonoBehaviour
    {
        public Image imgFilled;
        
        private SolmerenHudBulletContainer _container;
        
        /// <summary>
        /// Returns the marker itself, so calls can be chained.
        /// </summary>
        public SolmerenHudBullet Show(bool flag)
        {
            return null;
        }
        
        /// <summary>
        /// Returns the marker itself, so calls can be chained.
        /// </summary>
        public SolmerenHudBullet Fill(bool flag, float duration)
        {
            return null;
        }
        
        /// <summary>
        /// Links the marker back to its owning container.
        /// </summary>
        public void InitBullet(SolmerenHudBulletContainer container)
        {
        }
        
        public void UpdateBullet(float dt)
        {
        }
    }
}

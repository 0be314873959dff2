/*
 * Shows a row of HUD markers that fill one at a time and can be emptied again in reverse order.
 * InitContainer must run first because it creates the lists the other methods use. Markers are
 * cloned from a hidden prefab and kept in a pool that only grows. Empty markers wait in a list,
 * and filled ones go on a stack so the last fill is the first undone. UpdateContainer must be
 * called each frame to drive the fill animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Core;
using Evdenex.TwoDee;
using Evdenex.Monetization;

namespace Solmeren
{
    public class SolmerenHudBulletContainer : MonoBehaviour
    {
        public Action OnFull { get; set; }
        /// <summary>
        /// False before InitContainer runs. After Show(0) it is already true, because no marker is
        /// waiting to be filled.
        /// </summary>
        public bool IsFull => _availableBullets != null && _availableBullets.Count == 0;
        public ISceneStarter SceneStarter { get; private set; }
        public SolmerenHudBullet prefabBullet;
        public float durationFill;
        public string particleFill;
        
        private WParticlePool _particlePool;
        private List<SolmerenHudBullet> _poolBullets;
        private List<SolmerenHudBullet> _availableBullets;
        private Stack<SolmerenHudBullet> _filledBullets;
        
        public void FillLast(bool flag)
        {
            if (flag)
            {
                if (IsFull)
                    return;
                var bullet = _availableBullets[0];
                // The front marker is taken, so markers fill in pool order.
                _availableBullets.RemoveAt(0);
                _filledBullets.Push(bullet.Fill(true, durationFill));
                if (_particlePool != null)
                {
                    var fx = _particlePool.Get();
                    fx.Transform.position = bullet.transform.position;
                    fx.P.Play();
                }
                // OnFull fires only on the fill that uses up the last marker. Later fills return
                // early at the check above.
                if (IsFull)
                    OnFull?.Invoke();
            }
            else if (_filledBullets.Count > 0)
            {
                // Example: Show(3) gives available [A,B,C]. Two fills leave [C] with B on top of
                // the stack. One unfill gives [B,C], so B is the next to fill again.
                _availableBullets.Insert(0, _filledBullets.Pop().Fill(false, durationFill));
            }
        }
        
        /// <summary>
        /// Shows count empty markers and hides the rest.
        /// </summary>
        public void Show(int count)
        {
            // The pool only grows. Example: with 3 pooled markers, Show(5) clones 2 more, and a
            // later Show(2) keeps all 5 but hides 3.
            if (count > _poolBullets.Count)
                InitPool(count - _poolBullets.Count);
            _availableBullets.Clear();
            _filledBullets.Clear();
            for (var i = 0; i < _poolBullets.Count; i++)
            {
                // Every pooled marker is reset to empty with no animation, and any beyond count is
                // hidden.
                _poolBullets[i].Show(i < count).Fill(false, 0f);
                if (i < count)
                    _availableBullets.Add(_poolBullets[i]);
            }
        }
        
        public SolmerenHudBulletContainer Reset()
        {
            // Redisplays the same total number of markers with all of them empty.
            Show(_availableBullets.Count + _filledBullets.Count);
            return this;
        }
        
        public SolmerenHudBulletContainer InitContainer(ISceneStarter sceneStarter, int maxCount)
        {
            SceneStarter = sceneStarter;
            _poolBullets = new List<SolmerenHudBullet>();
            _availableBullets = new List<SolmerenHudBullet>();
            _filledBullets = new Stack<SolmerenHudBullet>();
            if (!string.IsNullOrEmpty(particleFill))
                _particlePool = new WParticlePool(particleFill, transform);
            // The prefab is only a template, so it stays hidden. Clones copy its inactive state
            // until Show activates them.
            prefabBullet.gameObject.SetActive(false);
            Show(maxCount);
            return this;
        }
        
        public void UpdateContainer(float dt)
        {
            // Hidden markers are updated too, so a fade-out that started before a Show still
            // finishes.
            _poolBullets.ForEach(b => b.UpdateBullet(dt));
        }
        
        private void InitPool(int i)
        {
            for (; i > 0; i--)
            {
                var bullet = Instantiate(prefabBullet, prefabBullet.transform.parent);
                bullet.InitBullet(this);
                _poolBullets.Add(bullet);
            }
        }
    }
}

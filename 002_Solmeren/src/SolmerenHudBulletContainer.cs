using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Core;
using Evdenex.TwoDee;
using Evdenex.Monetization;

namespace Solmeren
{
    /// <summary>
    /// Row of ammo markers that fill one by one and raise OnFull once every marker is full.
    /// </summary>
    public class SolmerenHudBulletContainer : MonoBehaviour
    {
        public Action OnFull { get; set; }
        public bool IsFull { get; }
        public ISceneStarter SceneStarter { get; private set; }
        public SolmerenHudBullet prefabBullet;
        public float durationFill;
        public string particleFill;
        
        private WParticlePool _particlePool;
        /// <summary>
        /// Pooled markers are split between those still available and a stack of filled ones.
        /// </summary>
        private List<SolmerenHudBullet> _poolBullets;
        private List<SolmerenHudBullet> _availableBullets;
        /// <summary>
        /// As a stack, the most recently filled marker is the first one to come off.
        /// </summary>
        private Stack<SolmerenHudBullet> _filledBullets;
        
        /// <summary>
        /// Acts on the last marker in the fill order.
        /// </summary>
        public void FillLast(bool flag)
        {
        }
        
        public void Show(int count)
        {
        }
        
        public SolmerenHudBulletContainer Reset()
        {
            return null;
        }
        
        /// <summary>
        /// Returns the container itself, so setup calls can be chained.
        /// </summary>
        public SolmerenHudBulletContainer InitContainer(ISceneStarter sceneStarter, int maxCount)
        {
            return null;
        }
        
        public void UpdateContainer(float dt)
        {
        }
        
        /// <summary>
        /// Builds the marker pool from the prefab.
        /// </summary>
        private void InitPool(int i)
        {
        }
    }
}

using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Evdenex.Core;
using Evdenex.Monetization.Inapp;

namespace Solmeren
{
    public class ReviewStatus
    {
        public bool Success { get; set; }
    }

    public class SolmerenReviewSystem : MonoBehaviour, ISystem
    {
        private IReviewController _reviewController;
        private SolmerenPlatformChecker _platformChecker;
        /// <summary>
        /// With [Optional], callers may omit stat, and it then arrives as null.
        /// </summary>
        public void Show([Optional] Action<ReviewStatus> stat) { }

        public void InitSystem() { }

        public void StartSystem(WEngine gameEngine) { }

        public void UpdateSystem(float dt) { }

    }
}

/*
 * Requests an app store review through a platform-specific IReviewController, which InitSystem
 * picks as the iOS or Android version. Show runs that controller's coroutine on this
 * MonoBehaviour, and the result arrives as a ReviewStatus, where Ready has Success true and
 * NotAvailable has it false.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using Evdenex.Core;

namespace Solmeren
{
    public class ReviewStatus
    {
        public static readonly ReviewStatus NotAvailable = new ReviewStatus();
        public static readonly ReviewStatus Ready = new ReviewStatus { Success = true };
        public bool Success { get; set; }
    }

    public interface IReviewController
    {
        IEnumerator RequestReview(Action<ReviewStatus> stat);
    }

    public class SolmerenReviewSystem : MonoBehaviour, ISystem
    {
        private IReviewController _reviewController;
        private SolmerenPlatformChecker _platformChecker;
        public void Show([Optional] Action<ReviewStatus> stat) {
            // A null callback becomes a no-op, so the controller can always invoke it; InitSystem
            // must run first.
            StartCoroutine(_reviewController.RequestReview(stat ?? (_ => { })));
        }

        public void InitSystem() {
            _platformChecker = new SolmerenPlatformChecker();
            _reviewController = _platformChecker.IsIos ? new SolmerenReview_iOS() : new SolmerenReview_Android();
        }

        public void StartSystem(WEngine gameEngine) { }

        public void UpdateSystem(float dt) { }

    }
}

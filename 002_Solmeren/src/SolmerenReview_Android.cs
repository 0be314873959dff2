/*
 * Runs the Google Play in-app review as a coroutine, so the caller must start it as one. It first
 * requests review info, then launches the review flow with it. If either step reports an error,
 * stat gets NotAvailable and the coroutine ends.
 */
using System;
using System.Collections;
using Google.Play.Common;
using Google.Play.Review;

namespace Solmeren {
    public class SolmerenReview_Android : IReviewController {
        private ReviewManager _reviewManager;

        public SolmerenReview_Android() {
            _reviewManager = new ReviewManager();
        }

        public IEnumerator RequestReview(Action<ReviewStatus> stat) {
            var playReviewInfoOperation = _reviewManager.RequestReviewFlow();
            // Suspends until the asynchronous request finishes.
            yield return playReviewInfoOperation;

            if (playReviewInfoOperation.Error != ReviewErrorCode.NoError) {
                stat(ReviewStatus.NotAvailable);
                yield break;
            }

            var playReviewInfo = playReviewInfoOperation.GetResult();
            var launchFlowOperation = _reviewManager.LaunchReviewFlow(playReviewInfo);
            yield return launchFlowOperation;

            if (launchFlowOperation.Error != ReviewErrorCode.NoError) {
                stat(ReviewStatus.NotAvailable);
                yield break;
            }

            // Ready means only that both steps returned no error.
            stat(ReviewStatus.Ready);
        }
    }
}

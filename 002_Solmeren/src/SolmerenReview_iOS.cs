using System;
using System.Collections;

namespace Solmeren {
    public class SolmerenReview_iOS : IReviewController {
        /// <summary>
        /// No review flow is available here: the coroutine reports NotAvailable at once.
        /// </summary>
        public IEnumerator RequestReview(Action<ReviewStatus> stat) {
            stat(ReviewStatus.NotAvailable);
            yield break;
        }
    }
}

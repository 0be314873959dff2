using System;
using System.Collections;

namespace Solmeren {
    public class SolmerenReview_iOS : IReviewController {
        /// <summary>
        /// The coroutine ends at once and never invokes the callback.
        /// </summary>
        public IEnumerator RequestReview(Action<ReviewStatus> stat) {
            yield break;
        }
    }
}

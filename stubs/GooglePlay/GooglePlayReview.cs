// Stand-in for Google Play In-App Review (Google.Play.Review, Google.Play.Common): every step completes at once without error.
using UnityEngine;

namespace Google.Play.Common
{
    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        private readonly TResult _result;

        internal PlayAsyncOperation(TResult result, TError error)
        {
            _result = result;
            Error = error;
        }

        public TError Error { get; }
        /// <summary>
        /// Always false, so yielding on it never waits, unlike the Play library's operation, which
        /// keeps waiting until the request finishes.
        /// </summary>
        public override bool keepWaiting => false;

        public TResult GetResult()
        {
            return _result;
        }
    }

    public class VoidResult
    {
    }
}

namespace Google.Play.Review
{
    using Google.Play.Common;

    public enum ReviewErrorCode
    {
        NoError
    }

    public class PlayReviewInfo
    {
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow()
        {
            return new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);
        }

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            Debug.Log("[review] review flow shown");
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(new VoidResult(), ReviewErrorCode.NoError);
        }
    }
}

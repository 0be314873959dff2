using System;

namespace Evdenex.Ads
{
    public interface IAdSystem
    {
        /// <summary>
        /// onRewarded runs only when the ad was watched to the end.
        /// </summary>
        void ShowRewardedAd(Action onRewarded);
    }
}

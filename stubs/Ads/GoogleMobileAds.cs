// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): every ad loads, shows (prints a line) and is watched to the end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class LoadAdError
    {
    }

    public class Reward
    {
    }

    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _shown;

        public event Action OnAdFullScreenContentClosed;

        private InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> adLoadCallback)
        {
            // Calls back at once with a new ad and no error, where the real SDK loads
            // asynchronously and can report a LoadAdError.
            adLoadCallback(new InterstitialAd(adUnitId), null);
        }

        public bool CanShowAd()
        {
            return !_shown;
        }

        public void Show()
        {
            _shown = true;
            Debug.Log("[ads] interstitial " + _adUnitId + " shown");
            // The closed event fires inside Show here.
            OnAdFullScreenContentClosed?.Invoke();
        }
    }

    public class RewardedAd
    {
        private readonly string _adUnitId;
        private bool _shown;

        private RewardedAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public static void Load(string adUnitId, AdRequest request, Action<RewardedAd, LoadAdError> adLoadCallback)
        {
            adLoadCallback(new RewardedAd(adUnitId), null);
        }

        public bool CanShowAd()
        {
            return !_shown;
        }

        /// <summary>The ad is watched to the end, so the reward is reported.</summary>
        public void Show(Action<Reward> userRewardEarnedCallback)
        {
            _shown = true;
            Debug.Log("[ads] rewarded " + _adUnitId + " shown, watched to the end");
            userRewardEarnedCallback?.Invoke(new Reward());
        }
    }
}

using System;
using GoogleMobileAds.Api;

namespace Evdenex.Ads.Admob
{
    /// <summary>
    /// An interstitial of the ad network; a closed ad is replaced by a new load.
    /// </summary>
    public class InterstitialAd
    {
        readonly string _unitId;
        GoogleMobileAds.Api.InterstitialAd _ad;

        public InterstitialAd(string unitId)
        {
            _unitId = unitId;
        }

        public void Load()
        {
            GoogleMobileAds.Api.InterstitialAd.Load(_unitId, new AdRequest(), (ad, error) =>
            {
                if (error != null) return;
                _ad = ad;
                _ad.OnAdFullScreenContentClosed += Load;
            });
        }

        /// <summary>
        /// False when no ad is loaded.
        /// </summary>
        public bool Show()
        {
            if (_ad == null || !_ad.CanShowAd()) return false;
            var ad = _ad;
            _ad = null;
            ad.Show();
            return true;
        }
    }

    /// <summary>
    /// A rewarded ad of the ad network; Me is the one last created.
    /// </summary>
    public class RewardedAd
    {
        public static RewardedAd Me { get; private set; }

        readonly string _unitId;
        GoogleMobileAds.Api.RewardedAd _ad;
        bool _isLoading;

        public bool CanRequest => _ad == null && !_isLoading;
        public bool IsReady => _ad != null && _ad.CanShowAd();

        public RewardedAd(string unitId)
        {
            _unitId = unitId;
            Me = this;
        }

        public void Load()
        {
            _isLoading = true;
            GoogleMobileAds.Api.RewardedAd.Load(_unitId, new AdRequest(), (ad, error) =>
            {
                _isLoading = false;
                if (error == null) _ad = ad;
            });
        }

        /// <summary>
        /// onReward runs when the network reports the reward; false when no ad is loaded.
        /// </summary>
        public bool ShowRewarded(Action onReward)
        {
            if (!IsReady) return false;
            var ad = _ad;
            _ad = null;
            ad.Show(_ => onReward?.Invoke());
            Load();
            return true;
        }
    }
}

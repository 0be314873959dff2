using System;
using UnityEngine;
using Evdenex.Core;
using Evdenex.Ads.Admob;

namespace Evdenex.Ads
{
    /// <summary>
    /// Engine system holding one interstitial and one rewarded ad of the ad network, each loaded
    /// again after it is shown.
    /// </summary>
    public class WAdSystem : MonoBehaviour, ISystem, IAdSystem
    {
        public string interstitialUnitId;
        public string rewardedUnitId;

        protected InterstitialAd interstitialAd;
        protected RewardedAd rewardedAd;

        public bool RewardedReady()
        {
            return rewardedAd != null && rewardedAd.IsReady;
        }

        public void ShowRewardedAd(Action onRewarded)
        {
            rewardedAd?.ShowRewarded(onRewarded);
        }

        public virtual void InitSystem()
        {
            interstitialAd = new InterstitialAd(interstitialUnitId);
            rewardedAd = new RewardedAd(rewardedUnitId);
        }

        public virtual void StartSystem(WEngine gameEngine)
        {
            interstitialAd.Load();
            rewardedAd.Load();
        }

        public virtual void UpdateSystem(float dt)
        {
        }
    }
}

/*
 * Exposes whether a rewarded ad is ready and shows interstitial or rewarded ads, reporting success
 * as a bool.
 */
using System;
using UnityEngine;
using Evdenex.Ads;
using Evdenex.Core;

namespace Solmeren.Cook.IceCream {
  public class ACICAdSystem : WAdSystem {

    public bool IsRewardedReady => RewardedReady();

    public bool ShowInterstitial() {
      return interstitialAd.Show();
    }

    public bool WatchAd(Action onDone) {
      return rewardedAd != null && rewardedAd.ShowRewarded(onDone);
    }
  }
}

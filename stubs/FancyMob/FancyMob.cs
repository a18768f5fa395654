// Stand-in for the Fancy.Mob ad SDK: ads always available, showing one logs it, rewarded videos are
// watched to the end at once unless RewardedVideoWatched is set false.
using System;
using UnityEngine;

namespace Fancy.Mob
{
    public static class FancyMob
    {
        public static bool RewardedVideoWatched = true;
        public static void Init(Action callback) { Debug.Log("Ads: init"); callback?.Invoke(); }
        public static bool IsAdsServiceEnabled() => true;
        public static bool IsRewardedVdieoAdAvailable(int placement) => true;
        public static bool IsInterstitialAdAvailable() => true;
        public static bool IsFullscreenVideoAdAvailable() => true;
        public static bool IsBannerAdAvailable() => true;
        public static bool IsSplashAdAvailable() => true;
        public static void ShowRewardedVideoAd(int placement, Action<bool> callback)
        {
            Debug.Log("Ads: show rewarded video " + placement);
            callback?.Invoke(RewardedVideoWatched);
        }
        public static void ShowInterstitialAd() => Debug.Log("Ads: show interstitial");
        public static void ShowFullscreenVideoAd() => Debug.Log("Ads: show full-screen video");
        public static void ShowBannerAd(bool show) => Debug.Log("Ads: show banner " + show);
        public static void HideBannerAd() => Debug.Log("Ads: hide banner");
        public static void ShowSplashAd(object container, bool show) => Debug.Log("Ads: show splash");
        public static bool IsAnalyticsEnabled() => true;
        public static void TrackCustomEvent(string name) => Debug.Log("Analytics: " + name);
        public static void TrackCustomEvent(string name, string value) => Debug.Log("Analytics: " + name + " " + value);
    }
}

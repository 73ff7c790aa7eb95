// Stand-in for the Chartboost SDK: caching an ad makes it ready, showing one logs it and raises
// the displayed and closed callbacks on later frames. No ad network is reached.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBImpressionError { NoAdFound }

    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        readonly string name;
        CBLocation(string name) => this.name = name;
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static bool interstitialCached;

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
        public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        /// <summary>
        /// Readiness is one flag shared by every location, and caching always succeeds, so
        /// didFailToLoadInterstitial is never raised. The real SDK caches per location and can fail
        /// to load.
        /// </summary>
        public static bool hasInterstitial(CBLocation location) => interstitialCached;

        public static void cacheInterstitial(CBLocation location)
        {
            interstitialCached = true;
            Engine.Later(() => didCacheInterstitial?.Invoke(location));
        }

        public static void cacheRewardedVideo(CBLocation location) => Engine.Later(() => didCacheRewardedVideo?.Invoke(location));

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: showing interstitial");
            interstitialCached = false;
            Engine.Later(() =>
            {
                didDisplayInterstitial?.Invoke(location);
                Engine.Later(() => didCloseInterstitial?.Invoke(location));
            });
        }
    }
}

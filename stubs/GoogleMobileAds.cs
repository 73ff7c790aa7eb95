// Stand-in for the AdMob SDK: loading an ad makes it ready, showing one logs it and raises the
// SDK's opened and closed callbacks on later frames. No ad network is reached.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>One ad unit, as the SDK's clients hold it.</summary>
    public class AdClient
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected readonly string what;
        protected bool loaded;

        protected AdClient(string what) => this.what = what;

        /// <summary>
        /// Loading always succeeds on the next frame and OnAdFailedToLoad is never raised; the real
        /// SDK can fail to fill a request.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Engine.Later(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        protected void Open()
        {
            Debug.Log("AdMob: showing " + what);
            Engine.Later(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Engine.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
            });
        }

        public void Destroy() => loaded = false;
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
    public enum Gender { Male }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        /// <summary>Targeting is for an ad network; none is reached here.</summary>
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("AdMob: initialized");
    }

    public class BannerView : Common.AdClient
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner " + position)
        {
        }

        /// <summary>
        /// Show and Hide only log, and loading does not display the banner, whereas the real SDK
        /// shows a banner once it loads.
        /// </summary>
        public void Show() => Debug.Log("AdMob: " + what + " shown");
        public void Hide() => Debug.Log("AdMob: " + what + " hidden");
    }

    public class InterstitialAd : Common.AdClient
    {
        public InterstitialAd(string adUnitId) : base("interstitial")
        {
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Open();
        }
    }
}

// Stand-in for the Google Mobile Ads SDK (AdMob), an ad service that is not rebuilt: ads load while
// hasAds is set, and what it shows it logs.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public abstract class AdMobAd
    {
        // Cleared, the network has no ad to give.
        public static bool hasAds = true;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected bool loaded;

        public void LoadAd(AdRequest request)
        {
            loaded = hasAds;
            if (loaded && OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            if (!loaded && OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        protected void Opened()
        {
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
        }

        protected void Closed()
        {
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    public class BannerView : AdMobAd
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void Show() { Debug.Log("AdMob banner shown"); }

        public void Hide() { Debug.Log("AdMob banner hidden"); }
    }

    public class InterstitialAd : AdMobAd
    {
        // The ad on screen, until the player closes it.
        public static InterstitialAd open;

        public InterstitialAd(string adUnitId) { }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Debug.Log("AdMob interstitial shown");
            open = this;
            Opened();
        }

        public void Close()
        {
            open = null;
            Closed();
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        // Nothing requests a video, so none is ever loaded.
        public bool IsLoaded() { return false; }

        public void Show() { Debug.Log("AdMob rewarded video shown"); }
    }
}

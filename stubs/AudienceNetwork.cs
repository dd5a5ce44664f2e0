// Stand-in for the Audience Network SDK, an ad service that is not rebuilt: ads load while hasAds is
// set, and what it shows it logs.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public abstract class AudienceNetworkAd
    {
        public static bool hasAds = true;
        protected GameObject owner;

        public void Register(GameObject gameObject) { owner = gameObject; }

        public void Dispose() { owner = null; }

        protected static void Load(Action loaded, Action<string> failed)
        {
            if (hasAds) loaded(); else failed("No fill");
        }
    }

    public class AdView : AudienceNetworkAd
    {
        public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public Action<string> AdViewDidFailWithError;

        /// <summary>
        /// Placement id and size are ignored in this stub, whereas the real AdView uses them to
        /// request and size its banner.
        /// </summary>
        public AdView(string placementId, AdSize size) { }

        public void LoadAd() { Load(AdViewDidLoad, AdViewDidFailWithError); }

        public bool Show(double y)
        {
            Debug.Log("Audience Network banner shown on " + owner.name);
            AdViewWillLogImpression();
            return true;
        }
    }

    public class InterstitialAd : AudienceNetworkAd
    {
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) { }

        public void LoadAd() { Load(InterstitialAdDidLoad, InterstitialAdDidFailWithError); }

        public bool Show()
        {
            Debug.Log("Audience Network interstitial shown on " + owner.name);
            InterstitialAdWillLogImpression();
            return true;
        }
    }
}

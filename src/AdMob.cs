using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Singleton that owns the AdMob banner and interstitial and routes rewarded video to Unity Ads,
/// then AdinCube; falls back to FacebookAudienceNetwork when AdMob has nothing loaded.
/// </summary>
public class AdMob : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    private bool isLoadedBanner;

    public static AdMob instance;
    public event Action<string> OnUnityAdFinished;
    public event Action OnCloseIntestitial;

    //Unique id witch we can get from admob account  
    private string bannerAdId = "YOUR_ADMOB_BANNER_AD_UNIT_ID_1";
    private string interstitialAdId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID_1";
    private string unityAddId = "YOUR_UNITY_ADS_GAME_ID_1";
    private void Awake()
    {
        // First we detect if there is an instance already of this singleton, there cannot be more than one.
        if (instance != null && instance != this)
        {
            // If that is the case, we destroy other instances
            Destroy(gameObject);
            return;
        }
        else
        {
            // Here we save our singleton instance
            instance = this;

            // Furthermore we make sure that we don't destroy between scenes (this is optional)
            DontDestroyOnLoad(gameObject);
        }

        // These overwrite the field initializers, so the values set here are the ones every
        // request uses.
        this.bannerAdId = "YOUR_ADMOB_BANNER_AD_UNIT_ID_2";
        this.interstitialAdId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID_2";
        this.unityAddId = "YOUR_UNITY_ADS_GAME_ID_2";


        RequestBanner();
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestInterstitial();

        //UnityAdd
        Advertisement.Initialize(this.unityAddId, true);
        AdinCube.SetAndroidAppKey("YOUR_ADINCUBE_APP_KEY");
        AdinCube.Interstitial.Init();
        AdinCube.Rewarded.Fetch();
        // Static event: only the kept instance reaches this line, so a completed AdinCube video
        // fires OnUnityAdFinished once.
        AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted;
    }

    /// <summary>
    /// Unity Ads is tried first; AdinCube is used only when Unity Ads is not ready. If neither is
    /// ready nothing is shown and no event fires.
    /// </summary>
    public void ShowUnityAdd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleAdResult };

            Advertisement.Show("rewardedVideo", options);
        }
        else if (AdinCube.Rewarded.IsReady())
        {
            AdinCube.Rewarded.Show();
        }
    }
    
    /// <summary>
    /// Only Finished raises OnUnityAdFinished; Failed and Skipped give no reward. Every result
    /// re-initializes Unity Ads for the next show.
    /// </summary>
    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("Add Load failed");
                Advertisement.Initialize(this.unityAddId, true);
                break;
            case ShowResult.Finished:
                Debug.Log("Add Compleated");
                if (OnUnityAdFinished != null)
                {
                    OnUnityAdFinished("WatchVideo");
                }

                Advertisement.Initialize(this.unityAddId, true);
                break;
            case ShowResult.Skipped:
                Debug.Log("Add skiped");
                Advertisement.Initialize(this.unityAddId, true);
                break;
        }
    }

    /// <summary>
    /// Fetches the next AdinCube video before raising the reward, so one is loading by the time
    /// another show is asked for.
    /// </summary>
    void OnAdCompleted()
    {
        AdinCube.Rewarded.Fetch();
        if (OnUnityAdFinished != null)
        {
            OnUnityAdFinished("WatchVideo");
        }
    }
    //banner
    #region
    private void RequestBanner()
    {
        // Destroying the old view first keeps only one native banner alive when a new one is
        // requested.
        if(this.bannerView != null)
        {
            this.bannerView.Destroy();
        }

        this.bannerView = new BannerView(this.bannerAdId, AdSize.SmartBanner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        //Delect banner state win banner Event
        this.bannerView.OnAdLoaded += HandleAdLoaded;
        //Delect banner state win banner Event
        this.bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        //Delect banner state win banner Event
        this.bannerView.OnAdOpening += HandleAdOpened;
        //Delect banner state win banner Event
        this.bannerView.OnAdClosed += HandleAdClosed;
        //Delect banner state win banner Event
        this.bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load the banner with the request.
        this.bannerView.LoadAd(request);
        // The banner loads hidden; it only appears when ShowBannerAd finds isLoadedBanner set.
        this.bannerView.Hide();
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
        isLoadedBanner = true;
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
        isLoadedBanner = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    /// <summary>
    /// Not subscribed in RequestBanner, so the banner reload here never runs.
    /// </summary>
    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
        isLoadedBanner = false;
        RequestBanner();
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    #endregion

    //interstitial ads
    #region
    private void RequestInterstitial()
    {
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        this.interstitial = new InterstitialAd(this.interstitialAdId);
        AdRequest request = new AdRequest.Builder().Build();

        //Add Event for interstial ads
        this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
        //Add Event for interstial ads
        this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        //Add Event for interstial ads
        this.interstitial.OnAdOpening += HandleInterstitialOpened;
        //Add Event for interstial ads
        this.interstitial.OnAdClosed += HandleInterstitialClosing;
        this.interstitial.OnAdClosed += HandleInterstitialClosed;
        //Add Event for interstial ads
        this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        // Restores normal time in case a failed load follows a pause.
        Time.timeScale = 1;
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
        // Pauses the game while the full-screen ad covers it; the closed handler sets timeScale
        // back to 1.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Runs on OnAdClosed before HandleInterstitialClosed and raises OnCloseIntestitial.
    /// </summary>
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
        Time.timeScale = 1;
        if (OnCloseIntestitial != null)
        {
            OnCloseIntestitial();
        }
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        Time.timeScale = 1;
        // An InterstitialAd is single use, so a fresh one is requested after each close.
        this.RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
    #endregion


    //Shaow banner ad
    public void ShowBannerAd()
    {
        // The AdMob banner takes priority; the FAN banner is hidden first so both are not on
        // screen together.
        if (isLoadedBanner)
        {
            FacebookAudienceNetwork.instance.HideBanner();
            this.bannerView.Show();
        }
        else
        {
            FacebookAudienceNetwork.instance.ShowBanner();
        }
    }

    //Show interstitial ads
    public void ShowInterstitial()
    {
        // Throws if called before Awake has created the interstitial.
        if (interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            FacebookAudienceNetwork.instance.ShowInterstitial();
        }
    }

    //Show reward based video ads
    public void ShowRewardBasedVideo()
    {
        // Does nothing when no video is loaded; this class never requests a RewardBasedVideoAd.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }
}

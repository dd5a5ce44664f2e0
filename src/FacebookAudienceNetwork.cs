using AudienceNetwork;
using UnityEngine;

/// <summary>
/// Singleton for Audience Network banner and interstitial; AdinCube is its fallback, making the
/// last link of the chain after AdMob.
/// </summary>
public class FacebookAudienceNetwork : MonoBehaviour
{
    // The AdView component we use to display the Banner Ad
    AdView adView;

    // Our interstitial ad instance
    InterstitialAd interstitialAd;
    public static FacebookAudienceNetwork instance;

    private string bannerPlacementID = string.Empty;
    private string interstitialPlacementID = string.Empty;
    bool isLoadedBanner;
    bool isLoadedInterstial;

    void Awake()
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

        bannerPlacementID = "YOUR_FAN_BANNER_PLACEMENT_ID";
        interstitialPlacementID = "YOUR_FAN_INTERSTITIAL_PLACEMENT_ID";

        LoadBanner();
        LoadInterstitial();
    }

    private void LoadBanner()
    {
        adView = new AdView(bannerPlacementID, AdSize.BANNER_HEIGHT_50);
        // Register the AdView component
        adView.Register(gameObject);

        // The AdView is not visible until it is loaded
        // Set a delegate to get a callback when it has loaded
        adView.AdViewDidLoad = (delegate ()
        {
            Debug.Log("Ad view loaded.");
            isLoadedBanner = true;
        });

        adView.AdViewDidFailWithError = delegate (string error)
        {
            Debug.Log("Ad view failed to load with error: " + error + "Id :"+ bannerPlacementID);

        };

        adView.AdViewWillLogImpression = delegate ()
        {
            Debug.Log("Ad view logged impression.");
        };

        adView.AdViewDidClick = delegate ()
        {
            Debug.Log("Ad view clicked.");
        };

        // Initiate a request to load an ad.
        adView.LoadAd();
    }

    public void ShowBanner()
    {
        Debug.Log("Show banner FAN : " + isLoadedBanner);
        if (isLoadedBanner)
        {
            AdinCube.Banner.Hide();
            // The 0 is the vertical placement passed to AdView.Show.
            adView.Show(0);
        }
        else
        {
            AdinCube.Banner.Show(AdinCube.Banner.Size.Banner_GNP, AdinCube.Banner.Position.Bottom);
        }
    }  
    /// <summary>
    /// Hiding disposes the view and loads a new one, so the banner is unloaded until AdViewDidLoad
    /// fires again. The AdinCube fallback banner is hidden too.
    /// </summary>
    public void HideBanner()
    {
        Debug.Log("Hide banner FAN : " + isLoadedBanner);
        AdinCube.Banner.Hide();
        if (isLoadedBanner)
        {
            adView.Dispose();
            isLoadedBanner = false;
            LoadBanner();
        }
    }

    //Load interstitial ad
    public void LoadInterstitial()
    {

        interstitialAd = new InterstitialAd(interstitialPlacementID);
        // Register the ad
        interstitialAd.Register(gameObject);

        // Set delegates to get notifications about the ad life cycle
        interstitialAd.InterstitialAdDidLoad = (delegate ()
        {
            Debug.Log("Interstitial ad loaded.");
            isLoadedInterstial = true;
        });

        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            Debug.Log("Interstitial ad failed to load with error: " + error);
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate ()
        {
            Debug.Log("Interstitial ad logged impression.");
        };

        interstitialAd.InterstitialAdDidClick = delegate ()
        {
            Debug.Log("Interstitial ad clicked.");
        };

        //Initiate a request to load an ad.
        interstitialAd.LoadAd();
    }

    public void ShowInterstitial()
    {
        Debug.Log("Show interstitial FAN : " + isLoadedInterstial);

        // The flag is cleared and a new ad loaded right after Show, because an interstitial is
        // shown only once.
        if (isLoadedInterstial)
        {
            interstitialAd.Show();
            isLoadedInterstial = false;
            LoadInterstitial();
        }
        else if (AdinCube.Interstitial.IsReady())
        {
            AdinCube.Interstitial.Show();
        }
    }

}

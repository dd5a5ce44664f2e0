// Stand-in for the AdinCube SDK, an ad service that is not rebuilt: ads are ready while hasAds is
// set; a shown video completes at once; what it shows it logs.
using System;
using UnityEngine;

public static class AdinCube
{
    public static bool hasAds = true;
    static string appKey;

    public static void SetAndroidAppKey(string key) { appKey = key; }

    public static class Interstitial
    {
        static bool initialized;

        public static void Init() { initialized = appKey != null; }

        public static bool IsReady() { return initialized && hasAds; }

        public static void Show() { Debug.Log("AdinCube interstitial shown"); }
    }

    public static class Rewarded
    {
        static bool fetched;

        public static void Fetch() { fetched = appKey != null && hasAds; }

        public static bool IsReady() { return fetched; }

        public static void Show()
        {
            fetched = false;
            Debug.Log("AdinCube video shown");
            AdinCubeRewardedEventManager.Completed();
        }
    }

    public static class Banner
    {
        public enum Size { Banner_GNP }

        public enum Position { Bottom }

        // Whether the banner is on screen.
        public static bool showing;

        public static void Show(Size size, Position position)
        {
            showing = true;
            Debug.Log("AdinCube banner shown");
        }

        public static void Hide() { showing = false; }
    }
}

public static class AdinCubeRewardedEventManager
{
    public static event Action OnAdCompleted;

    internal static void Completed()
    {
        if (OnAdCompleted != null) OnAdCompleted();
    }
}

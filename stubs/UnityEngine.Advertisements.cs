// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: ready after
// Initialize while hasAds is set; a shown video ends as outcome says (Finished unless a test sets it).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool hasAds = true;
        public static ShowResult outcome = ShowResult.Finished;
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized && hasAds; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads video shown: " + placementId);
            options.resultCallback(outcome);
        }
    }
}

// Stand-in for the Unity Ads SDK: no ad service is reached; an ad shown is printed, and a shown
// rewarded video always reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported => true;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId = null)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Debug.Log("Unity Ads: '" + placementId + "' ad shown");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

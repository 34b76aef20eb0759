// Stand-in for the Unity Ads video service: no ad network is reached; a shown test ad plays to its end.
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
        static bool testMode;

        public static void Initialize(string appId, bool testMode) => Advertisement.testMode = testMode;

        public static bool IsReady(string placementId) => testMode;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("[ad] video shown");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

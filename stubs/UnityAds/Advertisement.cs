// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; Show ends at once with Finished through the caller's callback.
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
        public static void Initialize(string gameId, bool testMode) { }
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId, ShowOptions options) => options?.resultCallback?.Invoke(ShowResult.Finished);
    }
}

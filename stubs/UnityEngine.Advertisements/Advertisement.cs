// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized, and every ad shown is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;

        static Advertisement()
        {
            Host.Resetting += () => ready = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            // Ready at once whatever the arguments, while Unity Ads becomes ready only after its
            // ads load.
            ready = true;
        }

        public static bool IsReady() => ready;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad " + placementId + (ready ? " shown to the end" : " not ready"));
            options.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service: no server. Initialize
// fills the default and the "rewardedVideo" placement at once; a show prints a line and uses the ad up.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        const string defaultPlacement = "video";
        static readonly HashSet<string> ready = new();
        static string gameId;

        public static void Initialize(string gameId, bool testMode)
        {
            if (Advertisement.gameId != gameId)
                Console.WriteLine("Unity Ads: initialized for game " + gameId);
            Advertisement.gameId = gameId;
            ready.Add(defaultPlacement);
            ready.Add("rewardedVideo");
        }

        public static bool IsReady() => IsReady(defaultPlacement);
        public static bool IsReady(string placementId) => ready.Contains(placementId);
        public static void Show() => Show(defaultPlacement, null);

        public static void Show(string placementId, ShowOptions options)
        {
            if (!ready.Remove(placementId))
                return;
            Console.WriteLine("Unity Ads: shows " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        /// <summary>No ad filled and no game initialized, as on a fresh start.</summary>
        public static void Reset()
        {
            ready.Clear();
            gameId = null;
        }
    }
}

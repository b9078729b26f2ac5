// Stand-in for the Chartboost SDK (ChartboostSDK), an ad service: no server. A cache fills at once;
// a show prints a line, uses the ad up and, for a rewarded video, raises the completion events.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new("Default");
        readonly string name;
        CBLocation(string name) => this.name = name;
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> interstitials = new(), rewardedVideos = new();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;

        public static void cacheInterstitial(CBLocation location) => interstitials.Add(location);
        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location))
                Console.WriteLine("Chartboost: shows interstitial at " + location);
        }

        public static void cacheRewardedVideo(CBLocation location) => rewardedVideos.Add(location);
        public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (!rewardedVideos.Remove(location))
                return;
            Console.WriteLine("Chartboost: shows rewarded video at " + location);
            didCompleteRewardedVideo?.Invoke(location, 1);
            didCloseRewardedVideo?.Invoke(location);
        }

        /// <summary>Nothing cached and no listeners, as on a fresh start.</summary>
        public static void Reset()
        {
            interstitials.Clear();
            rewardedVideos.Clear();
            didCompleteRewardedVideo = null;
            didCloseRewardedVideo = null;
        }
    }
}

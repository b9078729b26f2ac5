// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service: no server. Only what
// GoogleMobileAdsDemoScript calls. A load fills at once; a show prints a line and uses the ad up; a
// shown reward-based video raises OnAdRewarded.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new();
        }
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdPosition position) => (this.adUnitId, this.position) = (adUnitId, position);
        public void LoadAd(AdRequest request) => Console.WriteLine($"Google Mobile Ads: shows banner {adUnitId} at {position}");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("Google Mobile Ads: shows interstitial " + adUnitId);
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new();
        public event EventHandler<Reward> OnAdRewarded;
        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId) => this.adUnitId = adUnitId;
        public bool IsLoaded() => adUnitId != null;

        public void Show()
        {
            if (adUnitId == null)
                return;
            Console.WriteLine("Google Mobile Ads: shows reward-based video " + adUnitId);
            adUnitId = null;
            OnAdRewarded?.Invoke(this, new Reward());
        }

        /// <summary>Nothing loaded and no listener, as on a fresh start.</summary>
        public static void Reset()
        {
            Instance.adUnitId = null;
            Instance.OnAdRewarded = null;
        }
    }
}

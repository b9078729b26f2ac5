// Stand-in for the Heyzap SDK (Heyzap), an ad service: no server. A fetch fills at once; a show
// prints a line and uses the ad up; a shown incentivized ad reports "incentivized_result_complete".
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        static string publisherId;

        public static void Start(string publisherId, int flags)
        {
            if (HeyzapAds.publisherId != publisherId)
                Console.WriteLine("Heyzap: started for publisher " + publisherId);
            HeyzapAds.publisherId = publisherId;
        }

        /// <summary>No ad fetched and no listener, as on a fresh start.</summary>
        public static void Reset()
        {
            HZInterstitialAd.available = HZVideoAd.available = HZIncentivizedAd.available = false;
            HZIncentivizedAd.SetDisplayListener(null);
            publisherId = null;
        }
    }

    /// <summary>What the three Heyzap formats share: each keeps one fetched ad of its own.</summary>
    public abstract class HZAdFormat<TFormat>
    {
        internal static bool available;
        public static void Fetch() => available = true;
        public static bool IsAvailable() => available;

        public static void Show()
        {
            if (!available)
                return;
            available = false;
            Console.WriteLine("Heyzap: shows " + typeof(TFormat).Name);
            HZIncentivizedAd.Shown(typeof(TFormat));
        }
    }

    public class HZInterstitialAd : HZAdFormat<HZInterstitialAd>
    {
    }

    public class HZVideoAd : HZAdFormat<HZVideoAd>
    {
    }

    public class HZIncentivizedAd : HZAdFormat<HZIncentivizedAd>
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        internal static void Shown(Type format)
        {
            if (format == typeof(HZIncentivizedAd))
                listener?.Invoke("incentivized_result_complete", "default");
        }
    }
}

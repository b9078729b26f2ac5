// Stand-in for the StartApp SDK (StartApp), an ad service: no server. After init a load fills at once
// and tells the listener; a show prints a line and uses the ad up; a shown REWARDED_VIDEO ad tells the
// registered VideoListener that the video was completed.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum AdMode { AUTOMATIC, REWARDED_VIDEO }

        public interface AdEventListener
        {
            void onReceiveAd();
            void onFailedToReceiveAd();
        }

        public interface AdDisplayListener
        {
            void adHidden();
            void adDisplayed();
            void adClicked();
        }

        public interface VideoListener
        {
            void onVideoCompleted();
        }

        static bool initialized;
        static AdMode? loaded;
        static VideoListener videoListener;

        public static void init() => initialized = true;
        public static void setVideoListener(VideoListener listener) => videoListener = listener;
        public static void loadAd() => loadAd(AdMode.AUTOMATIC, null);

        public static void loadAd(AdMode mode, AdEventListener listener)
        {
            if (!initialized)
            {
                listener?.onFailedToReceiveAd();
                return;
            }
            loaded = mode;
            listener?.onReceiveAd();
        }

        public static void showAd()
        {
            if (loaded == null)
                return;
            Console.WriteLine("StartApp: shows " + loaded + " ad");
            if (loaded == AdMode.REWARDED_VIDEO)
                videoListener?.onVideoCompleted();
            loaded = null;
        }

        public static void showSplash() => Console.WriteLine("StartApp: shows splash");

        /// <summary>Not initialized, nothing loaded and no listener, as on a fresh start.</summary>
        public static void Reset()
        {
            initialized = false;
            loaded = null;
            videoListener = null;
        }
    }
}

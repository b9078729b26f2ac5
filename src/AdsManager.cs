/*
 * Routes ad requests for the game through one object that survives scene loads and drives several
 * ad networks: Unity Ads, AdMob through GoogleMobileAdsDemoScript, Chartboost, Heyzap and
 * StartApp. Start initializes or pre-loads each network and asks for a banner. After that, callers
 * pass an adLocation to showAd, which walks a priority list for that location, shows the first
 * network that reports a ready ad, and at once asks that network for the next one. Rewarded videos
 * pay out through adReward, which network callbacks reach through the static instance, including
 * the StartApp listener classes at the end. A small panel flow (isVideoReady, Yes, No, Ok) asks
 * the player before a rewarded video is shown.
 */
using System;
using StartApp;
using ChartboostSDK;
using Heyzap;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api.Mediation.AppLovin;
using GoogleMobileAds.Api.Mediation.UnityAds;
using GoogleMobileAds.Api.Mediation.Vungle;
using GoogleMobileAds.Api.Mediation.Tapjoy;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Makes Unity add GoogleMobileAdsDemoScript to the same GameObject; every AdMob call in this class
/// goes through GoogleMobileAdsDemoScript.instance.
/// </summary>
[RequireComponent(typeof(GoogleMobileAdsDemoScript))]

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector and read only by requestHeyzap.
    /// </summary>
    public string HeyzApPublisherID = string.Empty;
    /// <summary>
    /// Used by requestUnity and by every Advertisement.Initialize call that follows a Unity show.
    /// </summary>
    [Header("Unity ID")]
    public string UnityGameID = string.Empty;

    public bool startAppReturnAd = true;
    /// <summary>
    /// Unity Ads placement for rewarded videos; interstitial-style Unity shows call IsReady and
    /// Show with no placement instead.
    /// </summary>
    public const string placementID = "rewardedVideo";

    /// <summary>
    /// Passed with each StartApp loadAd that follows a show; its callbacks update startAppAdStatus
    /// through instance.
    /// </summary>
    StartAppWrapper.AdEventListener adEventListener = new AdEventListenerImplementation();
    /// <summary>
    /// Registered in initstartApp; its onVideoCompleted is the StartApp reward path.
    /// </summary>
    StartAppWrapper.VideoListener videoListener = new VideoListenerImplementation();
    /// <summary>
    /// Written only by StartAppAdListener: true after StartApp reports a received ad, false after a
    /// failed load. It gates StartApp in RewaredVideoStatus, the RewardedVideo branch,
    /// showStartAppRewarded and showStartAppAd, but not the StartApp fallbacks elsewhere in showAd.
    /// </summary>
    public bool startAppAdStatus = false;
    
    /// <summary>
    /// Set by the first AdsManager to wake; the listener classes below reach rewards and load
    /// status through it.
    /// </summary>
    public static AdsManager instance;

    /// <summary>
    /// Assigned in the Inspector; isVideoReady opens one of the two, and No and Ok close them.
    /// </summary>
    public GameObject videoNotReadyPanel,wantToSeeVideoAD;


    // Use this for initialization
    void Awake()
    {
        // The object is made persistent before the duplicate check, so the first AdsManager keeps
        // living across scene loads while any later one, such as a copy placed in another scene,
        // destroys its own GameObject.
        DontDestroyOnLoad(this.gameObject);
        if (instance == null)
            instance = this;
        else
            Destroy(this.transform.gameObject);
    }

    void OnEnable()
    {
         // Added on every enable and removed again in OnDisable, so a completed rewarded video
         // pays once, even after a destroyed duplicate.
         Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
         Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;        
    }

    void OnDisable()
    {
         Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
         Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
    }

    void Start()
    {
        
        // Initialization runs before the banner request; both that request and requestInterstitial
        // dereference GoogleMobileAdsDemoScript.instance, so it must already be set when Start
        // runs.
        InitializeAds();
        requestBanner();
    }

    /// <summary>
    /// Starts every network and queues its first ads, then attaches the Heyzap display listener.
    /// Because it is public, it can be called again, which re-runs every init and fetch.
    /// </summary>
    public void InitializeAds()
    {
        requestUnity();
        requestInterstitial();
        requestChartboost();
        requestHeyzap();
        initstartApp();

        RegisterHeyzApCallbacks();
    }

    public void requestUnity()
    {
        // The false argument turns off Unity Ads test mode.
        Advertisement.Initialize(UnityGameID, false);
    }

    public void requestBanner()
    {
        GoogleMobileAdsDemoScript.instance.RequestBanner();
    }

    public void requestInterstitial()
    {
        GoogleMobileAdsDemoScript.instance.RequestInterstitial();
    }

    public void initstartApp()
    {
        // Initialize, register the video listener, then request the first ad; this first loadAd
        // passes no event listener, unlike the reloads after a show.
        StartAppWrapper.init();
        StartAppWrapper.setVideoListener(videoListener);
        StartAppWrapper.loadAd();        
    }

    public void requestChartboost()
    {
        // Queues one interstitial and one rewarded video at the default location, the only
        // Chartboost location this class uses.
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default); 
    }

    public void requestHeyzap()
    {
        // Heyzap is started with no extra options, and all three formats are fetched right away so
        // the IsAvailable checks in showAd have something to find.
        HeyzapAds.Start(HeyzApPublisherID, HeyzapAds.FLAG_NO_OPTIONS);
        // Cache a video
        HZInterstitialAd.Fetch ();
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
    }
    
    /// <summary>
    /// Each location has its own ordered list of networks. The first ready one is shown and
    /// re-requested, so at most one ad appears per call. Splash, busSelection and Restart go
    /// straight to StartApp. MainMenu, GameStart, Loading and HalfTime show nothing when none of
    /// their networks is ready, and RewardedVideo shows nothing unless one of its five checks
    /// passes. The remaining locations end in a StartApp show that is made without a readiness
    /// check.
    /// </summary>
    public void showAd(adLocation Location)
    {
        if (Location == adLocation.splash)
        {
            StartAppWrapper.showSplash();
        }

        // This if begins a new chain separate from the splash check above; a splash value matches
        // none of the later branches, so only showSplash runs for it.
        if (Location == adLocation.MainMenu)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                // Caching straight after the show queues the next interstitial for whichever
                // location asks Chartboost next.
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
        }

        else if (Location == adLocation.busSelection)
        {
            StartAppWrapper.showSplash();
        }

        else if (Location == adLocation.GameStart)
        {
            // GameStart uses AdMob only; when no interstitial is loaded, nothing is shown and
            // nothing is requested.
            if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            }
        }

        else if (Location == adLocation.LevelSelection)
        {
            // Example: at LevelSelection with no Chartboost interstitial cached but Unity Ads
            // ready, Unity shows and is re-initialized, and Heyzap and StartApp are not touched.
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                HZVideoAd.Fetch();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
                HZInterstitialAd.Fetch();
            }
            else
            {
                // Last resort. StartApp is shown without checking startAppAdStatus.
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
            }
        }

        else if (Location == adLocation.Back)
        {
            // Back tries Chartboost, AdMob, Heyzap interstitial, Heyzap video, Unity, then
            // StartApp.
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
            else if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
                HZInterstitialAd.Fetch();
            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                HZVideoAd.Fetch();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
            }
        }

        else if (Location == adLocation.Loading)
        {
            // Loading tries only AdMob, Unity and Chartboost and has no StartApp fallback.
            if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
        }

        else if (Location == adLocation.Pause)
        {
            // Pause, LevelFail and HalfTime share this order: Unity, Chartboost, Heyzap video,
            // Heyzap interstitial, then AdMob. Only HalfTime lacks the final StartApp show.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                HZVideoAd.Fetch();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
                HZInterstitialAd.Fetch();
            }
            else if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
            }
        }

        else if (Location == adLocation.LevelComplete)
        {
            // LevelComplete skips Heyzap entirely and goes from AdMob straight to StartApp.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
            else if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();                
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
            }
        }

        else if (Location == adLocation.LevelFail)
        {   
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);

            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                HZVideoAd.Fetch();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
                HZInterstitialAd.Fetch();
            }
            else if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
            }
        }

        else if (Location == adLocation.HalfTime)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);

            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                HZVideoAd.Fetch();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
                HZInterstitialAd.Fetch();
            }
            else if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();                
            }
        }

        else if (Location == adLocation.NextLevel)
        {
            // NextLevel puts AdMob first, then Chartboost, both Heyzap formats, Unity and
            // StartApp.
            if (GoogleMobileAdsDemoScript.instance.isInterstitialLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
                HZInterstitialAd.Fetch();
            }
            else if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
                HZVideoAd.Fetch();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
                Advertisement.Initialize(UnityGameID, false);
            }
            else
            {
                StartAppWrapper.showAd();
                StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
            }
        }

        else if (Location == adLocation.Restart)
        {
            // Shown without any readiness check; the reload passes adEventListener, so its result
            // updates startAppAdStatus.
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
        }

        else if (Location == adLocation.RewardedVideo)
        {
            // The order matches RewaredVideoStatus: AdMob, the Unity placement, Heyzap
            // incentivized, Chartboost rewarded, then StartApp only if its last load succeeded.
            if (GoogleMobileAdsDemoScript.instance.isRewardedVideoLoaded())
            {
                GoogleMobileAdsDemoScript.instance.ShowRewardBasedVideo();
                GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
            }
            else if (Advertisement.IsReady(placementID))
            {
                // HandleShowResult pays the reward only when the result is Finished.
                Advertisement.Show(placementID, new ShowOptions { resultCallback = HandleShowResult });
                Advertisement.Initialize(UnityGameID, false);
            }
            else if (HZIncentivizedAd.IsAvailable())
            {
                HZIncentivizedAd.Show();
                HZIncentivizedAd.Fetch();
            }
            else if (Chartboost.hasRewardedVideo(CBLocation.Default))
            {
                Chartboost.showRewardedVideo(CBLocation.Default);
                Chartboost.cacheRewardedVideo(CBLocation.Default);
            }
            else if (startAppAdStatus)
            {
                StartAppWrapper.showAd();
                // Reloads in REWARDED_VIDEO mode, unlike the AUTOMATIC reloads in the interstitial
                // fallbacks.
                StartAppWrapper.loadAd(StartAppWrapper.AdMode.REWARDED_VIDEO, adEventListener);
            }
        } 
    }

    /// <summary>
    /// Entry point for the reward button: opens the confirm panel when any rewarded source is
    /// ready, otherwise the not-ready panel.
    /// </summary>
    public void isVideoReady()
    {
        Debug.Log("Inside IsVideoReady--->>>");
        if (RewaredVideoStatus())
        {
            wantToSeeVideoAD.SetActive(true);
        }
        else
        {
            videoNotReadyPanel.SetActive(true);
        }
    }

    public void Ok()
    {
        videoNotReadyPanel.SetActive(false);
    }

    /// <summary>
    /// Runs the RewardedVideo chain of showAd; it does not hide wantToSeeVideoAD itself.
    /// </summary>
    public void Yes()
    {
        showAd(adLocation.RewardedVideo);        
    }

    public void No()
    {
        wantToSeeVideoAD.SetActive(false);
    }

    /// <summary>
    /// Checks the same sources in the same order as the RewardedVideo branch of showAd, so a true
    /// result means that branch had something to show at the moment of the check.
    /// </summary>
    public bool RewaredVideoStatus()
    {
        if (GoogleMobileAdsDemoScript.instance.isRewardedVideoLoaded())
        {
            return true;
        }

        else if (Advertisement.IsReady(placementID))
        {
            return true;
        }
        else if (HZIncentivizedAd.IsAvailable())
        {
            return true;
        }        
        else if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            return true;
        }
        else if (startAppAdStatus)
        {
            return true;
        }
        return false;                
    }

    public void adReward()
    {
        // GetInt returns 0 when Cash has never been saved, so the first reward stores 300; with
        // Cash at 1200, it becomes 1500. The Chartboost, Unity, Heyzap and StartApp completion
        // callbacks in this file all call it.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 300);
    }

    public void StartAppAdListener(bool adStatus)
    {
        // Called from AdEventListenerImplementation with the result of each StartApp load.
        startAppAdStatus = adStatus;
    }

    /// <summary>
    /// The single-network show methods from here on show only when their own network is ready,
    /// re-request afterwards, and otherwise do nothing, with no fallback to another network.
    /// </summary>
    public void showUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
            Advertisement.Initialize(UnityGameID, false);
        }
    }

    /// <summary>
    /// The reward comes from HandleShowResult, only when the ad finishes.
    /// </summary>
    public void showUnityRewarded()
    {
        if (Advertisement.IsReady(placementID))
        {
            Advertisement.Show(placementID, new ShowOptions { resultCallback = HandleShowResult });
            Advertisement.Initialize(UnityGameID, false);
        }
    }

    public void showAdmobRewaredVideo()
    {
        if (GoogleMobileAdsDemoScript.instance.isRewardedVideoLoaded())
        {
            GoogleMobileAdsDemoScript.instance.ShowRewardBasedVideo();
            GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
        }
    }

    public void showHeyzApRewarded()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
            HZIncentivizedAd.Fetch();

        }
    }

    public void showStartAppRewarded()
    {
        if (startAppAdStatus)
        {
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd(StartAppWrapper.AdMode.REWARDED_VIDEO, adEventListener);
        }
    }

    public void showStartAppAd()
    {
        if (startAppAdStatus)
        {
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
        }
    }

    public void showChartboostRewarded()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }
    }

    /// <summary>
    /// The reward amount Chartboost passes is ignored; each completion adds adReward's fixed 300.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        adReward();
    }

    void didCloseRewardedVideo(CBLocation location)
    {
        // Only logs; closing a Chartboost video pays nothing unless the completion callback also
        // fired.
        Debug.Log("didCloseRewardedVideo: " + location);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                adReward();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public void RegisterHeyzApCallbacks()
    {
        // adState is compared with the two incentivized result strings. Only the complete state
        // pays; the incomplete branch is empty, and adTag is not read.
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            if (adState.Equals("incentivized_result_complete"))
            {
                adReward();
            }

            if (adState.Equals("incentivized_result_incomplete"))
            {

            }
        };

        // Set the listener for Incentivized ad specific events, using the method defined above
        HZIncentivizedAd.SetDisplayListener(listener);
    }
}

/// <summary>
/// Carries StartApp load results into AdsManager.startAppAdStatus through the static instance.
/// </summary>
public class AdEventListenerImplementation : StartAppWrapper.AdEventListener
{
    StartAppWrapper.AdDisplayListener adDisplayListener = new AdDisplayListenerImplementation();

    public void onReceiveAd()
    {
        AdsManager.instance.StartAppAdListener(true);
    }

    public void onFailedToReceiveAd()
    {
        AdsManager.instance.StartAppAdListener(false);
    }
}

/// <summary>
/// All three display handlers are empty, so display, click and hide events have no effect.
/// </summary>
public class AdDisplayListenerImplementation : StartAppWrapper.AdDisplayListener
{
    public void adHidden()
    {

    }

    public void adDisplayed()
    {

    }

    public void adClicked()
    {

    }
}

public class VideoListenerImplementation : StartAppWrapper.VideoListener
{
    public void onVideoCompleted()
    {
        // Pays on each completed StartApp video. AdsManager.initstartApp registers this listener.
        AdsManager.instance.adReward();
    }
}
//EOF

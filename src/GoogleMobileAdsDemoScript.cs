using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Drives the Google Mobile Ads banner, interstitial and reward-based video for AdsManager, which
/// sits on the same GameObject. A watched rewarded video pays through AdsManager.adReward.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public string BannerID = string.Empty;
    public string InterstitialID = string.Empty;
    public string RewardedVideoID = string.Empty;

    public static GoogleMobileAdsDemoScript instance;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

    void Awake()
    {
        // A duplicate from a reloaded scene leaves the first instance in place, as AdsManager does.
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RequestRewardBasedVideo();
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void RequestBanner()
    {
        bannerView = new BannerView(BannerID, AdPosition.Bottom);
        bannerView.LoadAd(CreateAdRequest());
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(InterstitialID);
        interstitial.LoadAd(CreateAdRequest());
    }

    public bool isInterstitialLoaded()
    {
        return interstitial.IsLoaded();
    }

    public void ShowInterstitial()
    {
        interstitial.Show();
    }

    public void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(CreateAdRequest(), RewardedVideoID);
    }

    public bool isRewardedVideoLoaded()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public void ShowRewardBasedVideo()
    {
        rewardBasedVideo.Show();
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        AdsManager.instance.adReward();
    }
}

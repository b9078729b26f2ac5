/*
 * Drives AdsManager through its handlers and checks which network each call reaches and when a
 * reward is paid, using the networks' printed lines and the saved Cash. The first test follows an
 * interstitial screen falling back to the next network, and Restart's StartApp ad. The second
 * follows the rewarded-video prompt, the per-network rewarded calls and what changes once the
 * networks are reset.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void AScreenFallsBackToItsNextNetworkAndRestartShowsStartApp()
    {
        Do("wait 6", "click AdsManager.showAd LevelFail");
        Assert.EndsWith("Unity Ads: shows video\n", Printed);
        // Once Advertisement is reset, the same LevelFail screen reaches Chartboost instead.
        Advertisement.Reset();
        Do("click AdsManager.showAd LevelFail");
        Assert.EndsWith("Chartboost: shows interstitial at Default\n", Printed);

        Assert.False(AdsManager.instance.startAppAdStatus);
        Do("click AdsManager.showAd Restart");
        Assert.EndsWith("StartApp: shows AUTOMATIC ad\n", Printed);
        Assert.True(AdsManager.instance.startAppAdStatus);
    }

    [Fact]
    public void RewardedVideoAsksFirstThenPaysThroughTheFirstReadyNetwork()
    {
        Do("wait 6", "click AdsManager.isVideoReady");
        var ads = AdsManager.instance;
        Assert.True(ads.wantToSeeVideoAD.activeSelf);
        Do("click AdsManager.No", "click AdsManager.Yes");
        Assert.False(ads.wantToSeeVideoAD.activeSelf);
        Assert.EndsWith("Google Mobile Ads: shows reward-based video rewarded-unit\n", Printed);
        // Cash starts at the first-run default of 500, so Yes paid 300.
        Assert.Equal(800, PlayerPrefs.GetInt("Cash"));

        // Each network's own rewarded call pays only through its callback, once its video is shown.
        var rewarded = new[] { "click AdsManager.showUnityRewarded", "click AdsManager.showAdmobRewaredVideo",
            "click AdsManager.showHeyzApRewarded", "click AdsManager.showChartboostRewarded", "click AdsManager.showStartAppRewarded" };
        Do(rewarded);
        Assert.Equal(2000, PlayerPrefs.GetInt("Cash"));

        RewardBasedVideoAd.Reset();
        Advertisement.Reset();
        HeyzapAds.Reset();
        Chartboost.Reset();
        // With these four networks reset, isVideoReady shows the not-ready panel and the same
        // rewarded calls pay nothing.
        Do("click AdsManager.isVideoReady");
        Assert.True(ads.videoNotReadyPanel.activeSelf);
        Do("click AdsManager.Ok");
        Assert.False(ads.videoNotReadyPanel.activeSelf);
        Do(rewarded);
        Assert.Equal(2000, PlayerPrefs.GetInt("Cash"));

        Do("click AdsManager.showAd Restart", "click AdsManager.Yes");
        Assert.Equal(2000, PlayerPrefs.GetInt("Cash"));
        Do("click AdsManager.Yes");
        Assert.EndsWith("StartApp: shows REWARDED_VIDEO ad\n", Printed);
        Assert.Equal(2300, PlayerPrefs.GetInt("Cash"));
    }
}

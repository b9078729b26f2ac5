/// <summary>
/// The screens that AdsManager.showAd picks an ad network for.
/// </summary>
public enum adLocation
{
    splash,
    MainMenu,
    busSelection,
    GameStart,
    LevelSelection,
    Back,
    Loading,
    Pause,
    LevelComplete,
    LevelFail,
    HalfTime,
    NextLevel,
    Restart,
    RewardedVideo
}

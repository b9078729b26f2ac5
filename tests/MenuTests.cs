/*
 * Runs the game from the splash into the menu and level select. It checks panels, saved settings,
 * sounds, links, the exit prompt, level unlocking and scrolling, and the start of a level load,
 * mostly through PlayerPrefs and the text printed by the ads and OpenURL.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashLoadsTheMenuAfterFiveSecondsAndKeepsOneAdsManager()
    {
        var first = AdsManager.instance;
        Do("wait 4.9");
        // By 4.9 s Unity Ads and Heyzap have started and the splash still shows; the menu replaces
        // it by 5.2 s.
        Assert.Contains("Unity Ads: initialized for game unity-game\nHeyzap: started for publisher heyzap-publisher\n", Printed);
        Assert.Equal("Splash", Scene);
        Do("wait 0.3");
        Assert.Equal("MainMenu", Scene);

        SceneManager.LoadScene("Splash");
        Do("wait 0.1");
        // Loading the splash again leaves exactly one AdsManager, the first, and
        // GoogleMobileAdsDemoScript.instance still points at the component on it.
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<AdsManager>()));
        Assert.Same(first.GetComponent<GoogleMobileAdsDemoScript>(), GoogleMobileAdsDemoScript.instance);
        Do("click AdsManager.showChartboostRewarded");
        // The kept AdsManager still pays: 500 default Cash plus 300.
        Assert.Equal(800, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void FirstRunSavesDefaultsAndTheMenuFollowsTheSavedSettings()
    {
        Do("wait 6");
        // The first run writes Sound, Music and First Play as 1, Cash as 500 and Level_Comp as 2,
        // which unlocks level 1 only.
        Assert.Equal(new[] { 1, 1, 500, 1, 2 }, new[] { "Sound", "Music", "Cash", "First Play", "Level_Comp" }.Select(k => PlayerPrefs.GetInt(k)));
        var menu = Active<MenuManager>();
        Assert.True(menu.Sound.isOn && menu.Music.isOn && menu.MainMenuSound.isPlaying);

        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("Music", 0);
        PlayerPrefs.SetInt("Cash", 800);
        SceneManager.LoadScene("MainMenu");
        Do("wait 0.1");
        menu = Active<MenuManager>();
        Assert.False(menu.Sound.isOn || menu.Music.isOn || menu.MainMenuSound.isPlaying);
        // With First Play already saved, reloading the menu reads the changed settings and does
        // not write the defaults again, so Cash stays 800.
        Assert.Equal(800, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void PlaySettingAndBackSwitchThePanels()
    {
        Do("wait 6", "click MenuManager.Play");
        var menu = Active<MenuManager>();
        Assert.True(menu.LevelSelection.activeSelf);
        Assert.False(menu.MainMenu.activeSelf);
        Assert.Contains("Chartboost: shows interstitial", Printed);

        Do("click MenuManager.Back");
        Assert.True(menu.MainMenu.activeSelf);
        Assert.False(menu.LevelSelection.activeSelf);
        Do("click MenuManager.Setting");
        Assert.True(menu.SettingPanel.activeSelf);
        Assert.False(menu.MainMenu.activeSelf);
        Do("click MenuManager.Back");
        Assert.False(menu.SettingPanel.activeSelf);
    }

    [Fact]
    public void TogglesSaveTheirSettingAndTheClickSoundNeedsSoundOn()
    {
        Do("wait 6");
        var menu = Active<MenuManager>();
        menu.Music.isOn = false;
        // MusicButton saves the toggle's isOn as 0 or 1 and stops or starts the menu music to
        // match.
        Do("click MenuManager.MusicButton");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.False(menu.MainMenuSound.isPlaying);
        menu.Music.isOn = true;
        Do("click MenuManager.MusicButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.True(menu.MainMenuSound.isPlaying);

        menu.Sound.isOn = false;
        Do("click MenuManager.SoundButton", "click MenuManager.Setting");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(menu.ClickSound.isPlaying);
        menu.Sound.isOn = true;
        Do("click MenuManager.SoundButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // With sound back on, SoundButton itself plays no click; Back does, and isPlaying then
        // stays true until Stop.
        Assert.False(menu.ClickSound.isPlaying);
        Do("click MenuManager.Back");
        Assert.True(menu.ClickSound.isPlaying);
    }

    [Fact]
    public void LinksOpenTheirUrls()
    {
        Do("wait 6", "click MenuManager.Rate", "click MenuManager.More", "click MenuManager.PrivacyPolicy",
            "key Escape", "click MenuManager.BtnExitYesNo LinkOne", "click MenuManager.BtnExitYesNo LinkTwo");
        // The three menu links and the exit prompt's LinkOne and LinkTwo each print an OpenURL
        // line, giving five distinct https URLs.
        var urls = Regex.Matches(Printed, "^OpenURL https://.+$", RegexOptions.Multiline).Select(m => m.Value);
        Assert.Equal(5, urls.Distinct().Count());
    }

    [Fact]
    public void EscapeOpensTheExitPromptOnceNoClosesItAndYesOrHomeQuits()
    {
        Do("wait 6", "key Escape");
        var menu = Active<MenuManager>();
        Assert.True(menu.ExitMenu.activeSelf);
        menu.ExitMenu.SetActive(false);
        // Once the prompt has been opened, Escape does not open it again until No is pressed, as
        // the next steps show.
        Do("key Escape");
        Assert.False(menu.ExitMenu.activeSelf);

        Do("click MenuManager.BtnExitYesNo ENo", "key Escape");
        Assert.True(menu.ExitMenu.activeSelf);
        Assert.False(Application.quitRequested);
        Do("click MenuManager.BtnExitYesNo EYes");
        Assert.True(Application.quitRequested);

        Scenes.NewGame();
        Do("wait 6", "key Home");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelSelectUnlocksFromProgressAndScrollsWithinBounds()
    {
        Do("wait 6");
        PlayerPrefs.SetInt("Level_Comp", 4);
        Do("click MenuManager.Play");
        var loader = Active<LevelLoader>();
        Assert.Equal(new[] { true, true, true, false }, loader.Levels.Take(4).Select(b => b.interactable));
        // Level_Comp 4 unlocks only the first three level buttons; at 15 every button is unlocked,
        // with no exception printed.
        Assert.DoesNotContain(loader.Levels.Skip(3), b => b.interactable);

        Do("click MenuManager.Back");
        PlayerPrefs.SetInt("Level_Comp", 15);
        SceneManager.LoadScene("MainMenu");
        Do("wait 0.1", "click MenuManager.Play");
        Assert.All(Active<LevelLoader>().Levels, b => Assert.True(b.interactable));
        Assert.DoesNotContain("Exception", Printed);

        loader = Active<LevelLoader>();
        // Holding RightBtn for 3 s leaves the strip between x 390 and 396, and holding LeftBtn for
        // 5 s leaves it at the mirror position, so it moves only within its bounds.
        Do("click LevelLoader.RightBtn true", "wait 3");
        Assert.InRange(loader.ScrolImage.localPosition.x, 390f, 396f);
        Do("click LevelLoader.RightBtn false", "click LevelLoader.LeftBtn true", "wait 5");
        Assert.InRange(loader.ScrolImage.localPosition.x, -396f, -390f);
    }

    [Fact]
    public void ChoosingALevelStoresItLoadsGamePlayAndShowsTheLoadingAdASecondIntoTheLoad()
    {
        Do("wait 6", "click MenuManager.Play");
        var before = Printed.Length;
        // Printed[before..] looks only at output after the level is chosen, so earlier steps are
        // not counted.
        Do("click LevelLoader.SelectLevel 3", "wait 0.6");
        Assert.Equal(3, PlayerPrefs.GetInt("Level Number"));
        Assert.Contains("Loading screen: GamePlay", Printed[before..]);
        Do("wait 0.8");
        Assert.DoesNotContain("Google Mobile Ads: shows interstitial", Printed[before..]);
        Do("wait 0.3");
        // The Google interstitial is printed between 1.4 and 1.7 s after the level is chosen,
        // while the menu scene is still active; GamePlay replaces it by 2.7 s.
        Assert.Contains("Google Mobile Ads: shows interstitial", Printed[before..]);
        Assert.Equal("MainMenu", Scene);
        Do("wait 1");
        Assert.Equal("GamePlay", Scene);
    }
}

/*
 * Runs the main menu. Awake seeds first-run defaults in PlayerPrefs and syncs the Sound and Music
 * toggles with them. UI callbacks switch between the main, level-selection and settings panels,
 * open store pages, and save the sound and music settings the other scenes read. Escape opens an
 * exit confirmation that BtnExitYesNo answers.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

using bl_SceneLoadStatesManager;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine;

public class MenuManager : MonoBehaviour
{

    public GameObject MainMenu;
    public GameObject LevelSelection;
    public GameObject SettingPanel;
    public GameObject ExitMenu;
    public Button BtnExitYes, BtnExitNo;
    public bool isExit = false;
    private bool isShow;

    public Toggle Sound;
    public Toggle Music;
    public AudioSource MainMenuSound, ClickSound;

   
    private void Awake()
    {
        AdsManager.instance.InitializeAds();

        // Needed because pausing in gameplay sets timeScale to 0, and leaving through MainMenu
        // does not reset it.
        Time.timeScale = 1;
        // First Play reads 0 only before it has ever been stored, so these defaults are written
        // once and later launches keep the player's choices.
        if (PlayerPrefs.GetInt("First Play") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Cash", 500);
            PlayerPrefs.SetInt("First Play", 1);
        }     //Set default setting 
        MainMenu.SetActive(true);
        LevelSelection.SetActive(false);

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Sound.isOn = true;
        }

        else
        {
            Sound.isOn = false;
        }

        if (PlayerPrefs.GetInt("Music") == 1)
        {
            Music.isOn = true;
            MainMenuSound.Play();
        }

        else
        {
            Music.isOn = false;
            MainMenuSound.Stop();
        }

        // Seeded only when missing. Level_Comp 2 leaves only the first level unlocked.
        if (PlayerPrefs.GetInt("LevelNum") == 0)
        {
            PlayerPrefs.SetInt("LevelNum", 1);
        }

        if (PlayerPrefs.GetInt("Level_Comp") == 0)
        {
            PlayerPrefs.SetInt("Level_Comp", 2);
        }
       
    }
    void Start()
    {


        AdsManager.instance.showAd(adLocation.MainMenu);

        PlayerPrefs.SetInt("isfirst", 0);
    
        isShow = false;


    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so isExit keeps the panel from reopening
        // until ENo clears it.
        if (Input.GetKey(KeyCode.Escape) && isExit == false)
        {
            ExitMenu.SetActive(true);
            isExit = true;

            
        }

        if (Input.GetKey(KeyCode.Home))
        {
            OnApplicationQuit();
        }
    }

  

    public void Play()
    {
        ButtonClick();
        MainMenu.SetActive(false);
        LevelSelection.SetActive(true);
        AdsManager.instance.showAd(adLocation.LevelSelection);

    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://docs.google.com/document/d/PRIVACY_POLICY_DOCUMENT_ID/edit");
    }
    public void Setting()
    {
        ButtonClick();
        MainMenu.SetActive(false);
        SettingPanel.SetActive(true);
    }


    public void Rate()
    {
        ButtonClick();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.oreogames.us.police.car.robot.war.wild.horse.robot.transform");
    }
    public  void More()
    {
        ButtonClick();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Lantezo+Studio+-+Best+Shooting+Games+For+Free");
    }
    /// <summary>
    /// Called when the Sound toggle changes. ButtonClick reads the stored value before it is set to
    /// 1, so the click only sounds if Sound was already saved as 1.
    /// </summary>
    public void SoundButton()
    {
        if(Sound.isOn == true)
        {
            ButtonClick();
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
    }
    /// <summary>
    /// Starts or stops the menu music at once and saves the choice, which GameManager.Start reads
    /// to enable gameplay audio.
    /// </summary>
    public void MusicButton()
    {
        if (Music.isOn == true)
        {
            MainMenuSound.Play();
            PlayerPrefs.SetInt("Music", 1);
        }
        else
        {
            MainMenuSound.Stop();
            PlayerPrefs.SetInt("Music", 0);
        }
    }

    public void ButtonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ClickSound.Play();
        }
    }
   
    public void SelectLevel(int LevelNum)
    {

        ButtonClick();
        

        Debug.Log(LevelNum);
        StartCoroutine(waitforadd(LevelNum));
    }

    /// <summary>
    /// Stores the chosen Level Number after two half-second waits. Unlike LevelLoader, it loads no
    /// scene.
    /// </summary>
    public IEnumerator waitforadd(int LevelNum)
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        
        PlayerPrefs.SetInt("Level Number", LevelNum);
    }

    public void Back()
    {
        ButtonClick();
        MainMenu.SetActive(true);
        SettingPanel.SetActive(false);
        LevelSelection.SetActive(false);
       
    }
    

    /// <summary>
    /// Unity also sends this message when the application quits. Here the Home key calls it
    /// directly.
    /// </summary>
    public void OnApplicationQuit()
    {
        ButtonClick();

        Application.Quit();
       
    }


    /// <summary>
    /// EYes quits, ENo hides the dialog and re-arms Escape, and the two link names open store
    /// pages.
    /// </summary>
    public void BtnExitYesNo(string btnName)
    {
        if (btnName == "EYes")
        {

            
            ButtonClick();

            Application.Quit();
            Debug.Log("Exit");
        }

        else if (btnName == "ENo")
        {
            ButtonClick();
            ExitMenu.SetActive(false);
            isExit = false;

        }
        else if(btnName=="LinkOne")
        {
           
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.soldavia.secret.agent.crime.operation");
        }
        else if (btnName == "LinkTwo")
        {

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.soldavia.archery.king.animal.hunting");
        }
    }

}

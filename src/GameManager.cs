/*
 * Runs one gameplay level and its countdown, and ends the level as failed when health drops below
 * 1 or time runs out, or as complete when the active form comes within 5 units of the level's
 * destination. The player has three forms in Player[0..2], robot, car and horse, and the Transform
 * methods swap between them by copying position and rotation across. IsStop gates the timer and
 * end checks. It stays true until the objective panel closes and is set again by the first
 * outcome, so only one outcome fires. In-game buttons route through BtnAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject[] Player;
    public GameObject RobotCanvas;
    public GameObject CarCanvas, CarCamera;
    public GameObject Hud;
    /// <summary>
    /// PlayerPostion, DestinationPoints and Levels are read at index Level Number - 1, so each
    /// needs an entry for every level LevelController handles.
    /// </summary>
    public GameObject[] PlayerPostion;
    public GameObject[] DestinationPoints;
    /// <summary>
    /// Indexed by purpose: 0 level complete, 1 level failed, 2 pause, 4 objective, 5 shown while
    /// the next level loads.
    /// </summary>
    public GameObject[] Panels;
    public GameObject[] Levels;
    public Slider HealthSlider;
    public Button RobotToCar;
    public Button CarToHorse;
    public Button HorseToRobot;

    public Text Timer;
    public Text distanceMeter;
    /// <summary>
    /// Seconds remaining. LevelController sets it from the level number, and Update decrements it
    /// only while IsStop is false.
    /// </summary>
    private float TimeLeft;
    /// <summary>
    /// Picks Player[0] or Player[1] for the distance check in Update. The isHorse branch runs
    /// afterwards and overrides that choice.
    /// </summary>
    private bool isRobot = true;
    private float minutes;
    private float seconds;
    private bool IsStop;
    public float distance;
    public AudioSource ClickSound;
    public GameObject minimape;
    private bool isHorse;
    /// <summary>
    /// Static, so it keeps its value across scene loads. BtnAction reads it on Resume and Retry to
    /// choose between CarCanvas and the joystick.
    /// </summary>
    public static bool transformer_Car;
    public GameObject canvesJoystic,RobotShootBtn,CarShootBtn,HorseShootBtn,RobotJumpBtn,isNec;

    // Start is called before the first frame update
    void Start()
    {
        AdsManager.instance.InitializeAds();
        RobotShootBtn.SetActive(true);
        RobotJumpBtn.SetActive(true);
        minimape.SetActive(true);
        Hud.SetActive(true);
        canvesJoystic.SetActive(true);
        // Reset on every scene start, because the static would otherwise carry the car flag into a
        // reloaded level.
        transformer_Car = false;
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
        }
        PlayerPrefs.SetInt("Robot", 1);
        Player[0].SetActive(true);
        // LevelController must run before the coroutine so TimeLeft is set. IsStop holds the timer
        // idle until ObjectivePanelWait clears it three seconds later.
        LevelController();

        IsStop = true;
        StartCoroutine (ObjectivePanelWait());
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeLeft > 0 && IsStop == false)
        {
            TimeLeft -= Time.deltaTime;


            // Example: TimeLeft 95.4 gives minutes 1 and seconds floor(95.4 - 60) = 35, shown as
            // 01:35.
            minutes = Mathf.Floor(TimeLeft / 60);
            seconds = Mathf.Floor(TimeLeft - minutes * 60);
            Timer.text = string.Format("{00:00}:{01:00}", minutes, seconds);

        }
        // Health is checked before time, so when both hold in the same frame the death path wins.
        // The robot's Animator is disabled and its Animation component enabled before the death
        // clip plays.
        if (HealthSlider.value < 1 && IsStop == false)
        {
            IsStop = true;
            if (Player[0])
            {
                Player[0].GetComponent<Animator>().enabled = false;
                Player[0].GetComponent<Animation>().enabled = true;
                Player[0].GetComponent<Animation>().Play("death4");
            }

            GameFail();



        }
        else if (TimeLeft < 0 && IsStop == false)
        {
            // The display is pinned to 00:00 because it is only refreshed while TimeLeft is
            // positive, and the last decrement can leave it below zero.
            IsStop = true;

            Timer.text = string.Format("{00:00}:{01:00}", 00, 00);

            GameFail();

        }

        if (isRobot == true)
        {
            // Measures to the destination of the current level, where a missing Level Number reads
            // as 1. For the horse isRobot is also false, so the car distance is computed first and
            // then overwritten below.
            distance = Vector3.Distance(DestinationPoints[PlayerPrefs.GetInt("Level Number", 1) - 1].transform.position, Player[0].transform.position);
            distanceMeter.text = "Distance = " + distance.ToString("F1");
        }
        else if (isRobot == false)
        {
            distance = Vector3.Distance(DestinationPoints[PlayerPrefs.GetInt("Level Number", 1) - 1].transform.position, Player[1].transform.position);
            distanceMeter.text = "Distance = " + distance.ToString("F1");
        }
        if (isHorse)
        {

            distance = Vector3.Distance(DestinationPoints[PlayerPrefs.GetInt("Level Number", 1) - 1].transform.position, Player[2].transform.position);
            distanceMeter.text = "Distance = " + distance.ToString("F1");
        }


        // Checked after the fail branches. If the level already failed this frame, IsStop blocks
        // completion.
        if (distance < 5 && IsStop == false)
        {
            IsStop = true;
           
           
            GameComplete();
           
        }


    }


    public void GameComplete()    // complete the level
    {

        // LevelLoader unlocks Level_Comp - 1 buttons, so progress only advances when the finished
        // level is the newest unlocked one, and replaying an older level changes nothing. Example:
        // Level_Comp 4 with Level Number 3 raises it to 5.
        if (PlayerPrefs.GetInt("Level_Comp") - 1 == PlayerPrefs.GetInt("Level Number"))
        {
            PlayerPrefs.SetInt("Level_Comp", PlayerPrefs.GetInt("Level_Comp") + 1);
        }
        Panels[0].SetActive(true);
        minimape.SetActive(false);
        AdsManager.instance.showAd(adLocation.LevelComplete);
        CarCanvas.SetActive(false);
        Hud.SetActive(false);
        canvesJoystic.SetActive(false);


    }
    public void GameFail()    // level failed
    {
        Panels[1].SetActive(true);
        minimape.SetActive(false);
        CarCanvas.SetActive(false);
        AdsManager.instance.showAd(adLocation.LevelFail);
        Hud.SetActive(false);
        canvesJoystic.SetActive(false);


    }

    public void LevelController()    // controll the level number 
    {

        // Level N from 1 to 10 activates Levels[N-1], moves the robot to PlayerPostion[N-1] and
        // shows DestinationPoints[N-1], with time limits growing from 60 to 270 seconds. A number
        // outside 1 to 10 matches no branch and leaves TimeLeft at 0, so neither the countdown nor
        // the time-out branch runs.
        if (PlayerPrefs.GetInt("Level Number", 1) == 1)
        {
            Levels[0].SetActive(true);
            Player[0].transform.position = PlayerPostion[0].transform.position;
            DestinationPoints[0].SetActive(true);
            TimeLeft = 60;
        }

        else if (PlayerPrefs.GetInt("Level Number", 1) == 2)
        {
            Levels[1].SetActive(true);
            Player[0].transform.position = PlayerPostion[1].transform.position;
            DestinationPoints[1].SetActive(true);
            TimeLeft = 90;
        }

        else if (PlayerPrefs.GetInt("Level Number", 1) == 3)
        {
            Levels[2].SetActive(true);
            Player[0].transform.position = PlayerPostion[2].transform.position;
            DestinationPoints[2].SetActive(true);
            TimeLeft = 120;
        }

        else if (PlayerPrefs.GetInt("Level Number", 1) == 4)
        {
            Levels[3].SetActive(true);
            Player[0].transform.position = PlayerPostion[3].transform.position;
            DestinationPoints[3].SetActive(true);
            TimeLeft = 150;
        }

        else if (PlayerPrefs.GetInt("Level Number", 1) == 5)
        {
            Levels[4].SetActive(true);
            Player[0].transform.position = PlayerPostion[4].transform.position;
            DestinationPoints[4].SetActive(true);
            TimeLeft = 180;
        }
        else if (PlayerPrefs.GetInt("Level Number", 1) == 6)
        {
            Levels[5].SetActive(true);
            Player[0].transform.position = PlayerPostion[5].transform.position;
            DestinationPoints[5].SetActive(true);
            TimeLeft = 210;
        }
        else if (PlayerPrefs.GetInt("Level Number", 1) == 7)
        {
            Levels[6].SetActive(true);
            Player[0].transform.position = PlayerPostion[6].transform.position;
            DestinationPoints[6].SetActive(true);
            TimeLeft = 240;
        }
        else if (PlayerPrefs.GetInt("Level Number", 1) == 8)
        {
            Levels[7].SetActive(true);
            Player[0].transform.position = PlayerPostion[7].transform.position;
            DestinationPoints[7].SetActive(true);
            TimeLeft = 240;
        }
        else if (PlayerPrefs.GetInt("Level Number", 1) == 9)
        {
            Levels[8].SetActive(true);
            Player[0].transform.position = PlayerPostion[8].transform.position;
            DestinationPoints[8].SetActive(true);
            TimeLeft = 270;
        }
        else if (PlayerPrefs.GetInt("Level Number", 1) == 10)
        {
            Levels[9].SetActive(true);
            Player[0].transform.position = PlayerPostion[9].transform.position;
            DestinationPoints[9].SetActive(true);
            TimeLeft = 270;
        }


    }
    /// <summary>
    /// The car is steered from CarCanvas, so the joystick is hidden and transformer_Car records
    /// this for BtnAction. The robot's pose is read before it is deactivated and applied after the
    /// car is activated. playerindex 1 makes enemies chase the car.
    /// </summary>
    public void TransformIntoCar()     // robot transform into car
    {
        isNec.SetActive(false);
        PlayerPrefs.SetInt("Robot", 0);
        isRobot = false;
        RobotToCar.gameObject.SetActive(false);
        CarToHorse.gameObject.SetActive(true);
        HorseToRobot.gameObject.SetActive(false);
        canvesJoystic.SetActive(false);
        Vector3 tempPosition = Player[0].transform.position;
        Quaternion tempRotation = Player[0].transform.rotation;
        Player[0].SetActive(false);
        CarCamera.SetActive(true);
        Player[1].SetActive(true);
        Player[1].transform.position = tempPosition;
        Player[1].transform.rotation = tempRotation;
        CarCanvas.SetActive(true);
        RobotShootBtn.SetActive(false);
        CarShootBtn.SetActive(true);
        HorseShootBtn.SetActive(false);
        RobotCanvas.SetActive(false);
        MovetoWayPoint.playerindex = 1;
        transformer_Car = true;

    }
    /// <summary>
    /// Takes its pose from the car, so it expects the car form to be active. CarCamera stays on for
    /// the horse. Setting isHorse makes Update measure from Player[2], and playerindex 2 redirects
    /// enemy chases.
    /// </summary>
    public void TransformIntoHorse()   // car transform into horse
    {
        isNec.SetActive(true);
        PlayerPrefs.SetInt("Robot", 0);
        isRobot = false;
   
        RobotToCar.gameObject.SetActive(false);
        CarToHorse.gameObject.SetActive(false);
        HorseToRobot.gameObject.SetActive(true);
        canvesJoystic.SetActive(true);
        Vector3 tempPosition = Player[1].transform.position;
        Quaternion tempRotation = Player[1].transform.rotation;
        Player[0].SetActive(false);
        CarCamera.SetActive(true);
        Player[1].SetActive(false);
        isHorse = true;
        Player[2].SetActive(true);
        Player[2].transform.position = tempPosition;
        Player[2].transform.rotation = tempRotation;
        CarCanvas.SetActive(false);
        RobotCanvas.SetActive(true);
        RobotShootBtn.SetActive(false);
        CarShootBtn.SetActive(false);
        HorseShootBtn.SetActive(true);
        RobotJumpBtn.SetActive(false);
        MovetoWayPoint.playerindex = 2;
        // The horse rides with the joystick, so Resume gives it the joystick and HUD back, not
        // CarCanvas.
        transformer_Car = false;
    }
    /// <summary>
    /// Takes its pose from the horse. Each Transform method reveals only the button for the next
    /// step: robot to car, car to horse, horse to robot. Clearing isHorse and setting isRobot
    /// returns the distance check to Player[0].
    /// </summary>
    public void TransformIntoRobot()    // horse transform into robot
    {
        isNec.SetActive(false);
        PlayerPrefs.SetInt("Robot", 1);
        isRobot = true;
        canvesJoystic.SetActive(true);
        RobotToCar.gameObject.SetActive(true);

        HorseToRobot.gameObject.SetActive(false);
        Vector3 tempPosition = Player[2].transform.position;
        Quaternion tempRotation = Player[2].transform.rotation;
        Player[1].SetActive(false);
        Player[2].SetActive(false);
        CarCamera.SetActive(false);
        isHorse = false;
        Player[0].SetActive(true);
        MovetoWayPoint.playerindex = 0;

        Player[0].transform.position = tempPosition;
        Player[0].transform.rotation = tempRotation;
        RobotCanvas.SetActive(true);
        CarCanvas.SetActive(false);
        RobotShootBtn.SetActive(true);
        CarShootBtn.SetActive(false);
        HorseShootBtn.SetActive(false);
        RobotJumpBtn.SetActive(true);
        transformer_Car = false;
    }

    /// <summary>
    /// The UI passes a button name string, and unrecognised names do nothing.
    /// </summary>
    public void BtnAction(string btnName)   // in game menu button action
    {
        if(btnName == "Pause")     // pause the game
        {
            ButtonClick();
            Panels[2].SetActive(true);
            minimape.SetActive(false);
            AdsManager.instance.showAd(adLocation.Pause);
            CarCanvas.SetActive(false);
            Hud.SetActive(false);
            canvesJoystic.SetActive(false);
            // With timeScale 0, Time.deltaTime is zero, so the countdown in Update stops. Resume
            // and Retry set it back to 1.
            Time.timeScale = 0;
        }
        else if (btnName == "Resume")    // resume the game
        {

            ButtonClick();
            Time.timeScale = 1;
            
           
            Panels[2].SetActive(false);
            minimape.SetActive(true);
            // Restores the controls that match the active form: CarCanvas for the car, the
            // joystick for the robot and horse.
            if(transformer_Car == true)
            {
                CarCanvas.SetActive(true);
                Hud.SetActive(true);
            }
            else if(transformer_Car == false)
            {
                Hud.SetActive(true);
                canvesJoystic.SetActive(true);
            }
        }
        else if (btnName == "MainMenu")    // go to main menu
        {
            ButtonClick();
            // Time scale is not restored here. MenuManager.Awake sets it back to 1 when the menu
            // starts.
            SceneManager.LoadScene("MainMenu");
        }
        else if (btnName == "Retry")    // retry 
        {
            ButtonClick();
            Time.timeScale = 1;
            
            // Reloads the same scene, whose Start reads the unchanged Level Number. LoadScene
            // completes at the end of the frame, so the lines after it still act on this scene's
            // objects.
            SceneManager.LoadScene("GamePlay");
            minimape.SetActive(true);
          
            if(transformer_Car == true)
            {
                CarCanvas.SetActive(true);
            }
            else if(transformer_Car == false)
            {
                Hud.SetActive(true);
                canvesJoystic.SetActive(false);
            }
          
        }
        else if (btnName == "Next")  // level complete and goto next level
        {
            ButtonClick();
            // Incremented before the reload so the new scene's LevelController picks the next
            // level. A missing key reads as 0 and becomes 1.
            PlayerPrefs.SetInt("Level Number", PlayerPrefs.GetInt("Level Number") + 1);
            StartCoroutine(AdOnNextBtn());

        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so pausing during the objective panel also delays the start
    /// of the countdown.
    /// </summary>
    private IEnumerator ObjectivePanelWait()
    {
        
        Panels[4].SetActive(true);
      
        yield return new  WaitForSeconds(3f);
        IsStop = false;
    
        Panels[4].SetActive(false);
    }

    /// <summary>
    /// Runs only when the saved Sound setting is 1. It plays ClickSound and also plays its clip
    /// once through this object's AudioSource.
    /// </summary>
    public void ButtonClick()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ClickSound.Play();
            GetComponent<AudioSource>().PlayOneShot(ClickSound.clip);
        }
    }

    /// <summary>
    /// Shows Panels[5] for two waits totalling six seconds, then reloads GamePlay with the Level
    /// Number the Next button just incremented.
    /// </summary>
    IEnumerator AdOnNextBtn()
    {
        Panels[5].SetActive(true);
        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("GamePlay");
    }
}

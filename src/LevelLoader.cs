/*
 * Runs the level-selection screen. Start unlocks level buttons from the saved Level_Comp progress.
 * Selecting a level saves Level Number and, after a short delay, hands GamePlay to the scene
 * loader found by the Loading tag. Held left and right buttons scroll a panel between fixed limits
 * each frame.
 */
using bl_SceneLoadStatesManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    public Button[] Levels;

   
    public static bool isLoading;
    public AudioSource ClickSound;
    bl_SceneLoader SceneLoading;

    public GameObject ScrolViewBg;
    public float PositivePositionChangeSpeed;
    public RectTransform ScrolImage;
    private bool Isright;
    private bool Isleft;

    // Start is called before the first frame update
    void Start()
    {
        AdsManager.instance.InitializeAds();
         SceneLoading = GameObject.FindWithTag("Loading").GetComponent<bl_SceneLoader>();
        isLoading = false;
        // A missing Level_Comp reads as 0 and is seeded to 2, which unlocks only the first level.
        // The loop enables Level_Comp - 1 buttons, capped at ten; for example, Level_Comp 5
        // enables Levels[0] to Levels[3].
        if (PlayerPrefs.GetInt("Level_Comp")== 0)
        {
            PlayerPrefs.SetInt("Level_Comp", 2);
        }
        if(PlayerPrefs.GetInt("level")==0)
        {
            PlayerPrefs.SetInt("level", 1);
        }

        for (int i = 0; i < PlayerPrefs.GetInt("Level_Comp") - 1; i++)
        {
            if (i < 10)
            {
                Levels[i].interactable = true;
            }
        }

    }

    private void Update()
    {
        // RightBtn and LeftBtn only set flags. Movement happens here, scaled by Time.deltaTime,
        // and stops once localPosition.x passes 390 or -390.
        if (Isright == true)
        {
            if (ScrolImage.localPosition.x < 390f)
                ScrolImage.Translate(Vector2.right * Time.deltaTime * PositivePositionChangeSpeed);

        }
        if (Isleft == true)
        {
            if (ScrolImage.localPosition.x > -390f)
                ScrolImage.Translate(Vector2.left * Time.deltaTime * PositivePositionChangeSpeed);
        }
    }



    public void SelectLevel(int LevelNum)
    {

        ButtonClick();
        isLoading = true;

        Debug.Log(LevelNum);
        StartCoroutine(waitforadd(LevelNum));
    }

    /// <summary>
    /// Waits half a second before starting the load, then after one more second calls showAd with
    /// the Loading location.
    /// </summary>
    public IEnumerator waitforadd(int LevelNum)
    {
        yield return new WaitForSeconds(0.5f);
        LevelToLoad(LevelNum);
        yield return new WaitForSeconds(1f);
        AdsManager.instance.showAd(adLocation.Loading);

    }

    public void LevelToLoad(int LevelNum)
    {
        PlayerPrefs.SetInt("Level Number", LevelNum);
        SceneLoading.LoadLevel("GamePlay");
    }

    public void ButtonClick()
    {

        if (PlayerPrefs.GetInt("Sound") == 1)
        {

            GetComponent<AudioSource>().PlayOneShot(ClickSound.clip);
        }
    }

    public void RightBtn(bool isRight)
    {
        if (isRight == true)
        {
            if (ScrolImage.localPosition.x < 390f)
                Isright = true;
        }
        else
        {
            Isright = false;
        }
    }
    public void LeftBtn(bool isLeft)
    {
        if (isLeft == true)
        {

            Isleft = true;
        }
        else
        {
            Isleft = false;
        }

    }

}

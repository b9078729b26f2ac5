/*
 * Holds the opening scene for five seconds, as two 2.5-second waits in a coroutine started by
 * Start, then loads MainMenu asynchronously.
 */
using bl_SceneLoadStatesManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
      
        StartCoroutine(loading());

    }
    IEnumerator loading()
    {
       yield return new WaitForSeconds(2.5f);
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadSceneAsync("MainMenu");
    }
}

// Stand-in for the scene-loader asset (bl_SceneLoadStatesManager): shows a loading screen for about
// two seconds, then loads the scene.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace bl_SceneLoadStatesManager
{
    public class bl_SceneLoader : MonoBehaviour
    {
        public float LoadingTime = 2f;

        public void LoadLevel(string level)
        {
            StartCoroutine(Load(level));
        }

        IEnumerator Load(string level)
        {
            Debug.Log("Loading screen: " + level);
            yield return new WaitForSeconds(LoadingTime);
            SceneManager.LoadScene(level);
        }
    }
}

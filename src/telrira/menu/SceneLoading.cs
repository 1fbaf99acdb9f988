/*
 * Starts loading the scene at sceneBuildIndex asynchronously as soon as this object starts. The
 * scene activates by itself once loaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace telrira.menu
{
    public class SceneLoading : MonoBehaviour
    {
        [Header("Play")]
        public int sceneBuildIndex = 1;

        void Start()
        {
            StartCoroutine(LoadAsyncOperation());
        }

        IEnumerator LoadAsyncOperation()
        {
            SceneManager.LoadSceneAsync(sceneBuildIndex);

            yield return new WaitForEndOfFrame();
        }
    }
}

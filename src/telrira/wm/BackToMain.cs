/*
 * Loads the main scene by its build index when Load is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace telrira.wm
{
    public class BackToMain : MonoBehaviour
    {
        public void Load()
        {
            SceneManager.LoadScene((int)Scenes.MAIN);
        }
    }
}

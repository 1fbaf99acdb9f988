/*
 * Game-over screen that shows the score passed to Init and offers a restart of the current scene
 * or a return to build index 1. The restart button takes focus whenever the screen is enabled.
 * Update redraws the text each frame from the stored value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverHUD : MonoBehaviour
{
    public Text score;

    public Button backButton;
    public Button restartButton;

    Selectable preSel;

    float scoreValue;

    public void Init(float scoreValue = 0)
    {
        this.scoreValue = scoreValue;
    }


    void Awake()
    {
        preSel = restartButton.GetComponent<Selectable>();
    }

    void OnEnable()
    {
        preSel.Select();
        preSel.OnSelect(null);
    }

    // Update is called once per frame
    void Update()
    {
        score.text = string.Format("Score: {0:0}",scoreValue);
    }

    public void RestartButton()
    {
        // Reloads the active scene by build index in Single mode, which replaces every loaded
        // scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
    }

    public void ExitButton()
    {
        SceneManager.LoadScene(1);
    }
}

/*
 * Pause screen that holds a copy of the score, flags, health and boost flags while the game is
 * frozen, and shows the score. It offers a return to build index 1 or quitting. HUDManager fills
 * it with Init and reads the fields back on resume. The resume button takes focus whenever the
 * screen is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseHUD : MonoBehaviour
{
    public Text score;
    
    public Button resumeButton;
    public Button menuButton;
    public Button quitButton;

    Selectable preSel;

    [HideInInspector]
    public float scoreValue;
    public int nFlags;
    public int nHP = 3;
    public bool hasSpeedBoost;
    public bool hasBulletBoost;
    public void Init(float scoreValue = 0, int nFlags = 0, int nHP = 0, bool speedBoost = false, bool bulletBoost = false)
    {
        this.scoreValue = scoreValue;
        this.nFlags = nFlags;
        this.nHP = nHP;

        hasSpeedBoost = speedBoost;
        hasBulletBoost = bulletBoost;
    }


    void Awake()
    {
        preSel = resumeButton.GetComponent<Selectable>();
    }

    void OnEnable()
    {
        preSel.Select();
        preSel.OnSelect(null);
    }

    void Update()
    {
        score.text = string.Format("Score: {0:0}",scoreValue);
    }

    public void LoadMenu()
    {
        // Time scale is a global setting that stays across scene loads, so it is restored from the
        // paused 0 before loading.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        // Application.Quit does nothing inside the Unity editor.
        Application.Quit();
    }   
}

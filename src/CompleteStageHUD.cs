/*
 * End-of-stage screen that shows the final score, or the high score when it beats the best so far,
 * and fills a row of stars. HUDManager enables the object and then calls Init. Update rewrites
 * both texts every frame from the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CompleteStageHUD : MonoBehaviour
{
    public Text score;
    public Text highscore;

    public Button backButton;

    Selectable preSel;

    public GameObject[] stars;
    public GameObject[] emptyStars;

    float scoreValue;
    static float highscoreValue;
    
    public void Init(float scoreValue = 0)
    {

        this.scoreValue = scoreValue;

        // Stars: up to 10000 gives one, above 10000 two, above 20000 three; for example, 15000
        // gives two.
        int beginStars = 1;

        if (scoreValue > 10000)
            beginStars = 2;

        if (scoreValue > 20000)
            beginStars = 3;

        // The high score is static, so it is kept across scene loads for the life of the process.
        if(scoreValue > highscoreValue)
        {
            score.gameObject.SetActive(false);
            highscore.gameObject.SetActive(true);

            highscoreValue = scoreValue;
        }
        else
        {
            // A tie also lands here, since only a strictly greater score replaces the high score.
            highscore.gameObject.SetActive(false);
            score.gameObject.SetActive(true);
        }

        foreach(GameObject star in stars)
            star.gameObject.SetActive(false);

        foreach(GameObject emptyStar in emptyStars)
            emptyStar.gameObject.SetActive(false);

        // Positions up to beginStars light a full star and the rest an empty one, so emptyStars
        // must be at least as long as stars.
        for(int i = 1; i <= stars.Length; i++)
        {
            if(i <= beginStars)
                stars[i-1].gameObject.SetActive(true);
            else
                emptyStars[i - 1].gameObject.SetActive(true);
        }
    }

    void Awake()
    {
        preSel = backButton.GetComponent<Selectable>();
    }

    void OnEnable()
    {
        preSel.Select();
        preSel.OnSelect(null);
    }

    // Update is called once per frame
    void Update()
    {
        highscore.text = string.Format("High Score: {0:0}", highscoreValue);
        score.text = string.Format("Score: {0:0}",scoreValue);
    }

    public void BackToWorldMap()
    {
        // Loads build index 1, the same scene GameOverHUD.ExitButton and PauseHUD.LoadMenu load.
        SceneManager.LoadScene(1);
    }
}

/*
 * Shows one of four overlays by hiding all of them first. Game-over and complete-stage screens
 * receive the score read from the in-game HUD before it is hidden. Pausing copies score, flags,
 * health and boosts into the pause screen and freezes time. Resuming copies them back and restores
 * normal time.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour
{
    [Header("HUD Manager Configuration")]
    public HUD hud;

    public GameOverHUD gameOverHud;
    public CompleteStageHUD completeStageHud;
    public PauseHUD pauseHud;

    // Start is called before the first frame update
    void Start()
    {
        DeactivateAllHUDs();
        
        hud.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void DeactivateAllHUDs()
    {
        hud.gameObject.SetActive(false);
        gameOverHud.gameObject.SetActive(false);
        completeStageHud.gameObject.SetActive(false);
        pauseHud.gameObject.SetActive(false);
    }

    public void ActivateInGameHUD()
    {
        DeactivateAllHUDs();

        hud.gameObject.SetActive(true);
    }

    public void ActivateGameOverHUD()
    {
        // The score is read before the in-game HUD is hidden, and Init is called after enabling,
        // so the shown screen holds the value its Update draws.
        float scoreValue = hud.scoreValue;
        
        DeactivateAllHUDs();

        gameOverHud.gameObject.SetActive(true);

        gameOverHud.Init(scoreValue);
    }

    public void ActivateCompleteStageHUD()
    {
        float scoreValue = hud.scoreValue;

        DeactivateAllHUDs();

        completeStageHud.gameObject.SetActive(true);

        completeStageHud.Init(scoreValue);
    }

    public void ActivePauseHUD()
    {
        float scoreValue = hud.scoreValue;
        int nFlags = hud.nFlags;
        int nHP = hud.nHP;
        bool hasSpeedBoost = hud.hasSpeedBoost;
        bool hasBulletBoost = hud.hasBulletBoost;

        DeactivateAllHUDs();

        pauseHud.gameObject.SetActive(true);

        pauseHud.Init(scoreValue, nFlags, nHP, hasSpeedBoost, hasBulletBoost);

        // At a time scale of 0, Time.deltaTime is 0, so pickups, enemy states and spawn timers
        // stand still until DeactivePauseHUD or PauseHUD.LoadMenu sets it back to 1.
        Time.timeScale = 0;
    }

    public void DeactivePauseHUD()
    {
        // Values come from the pause screen, so whatever it holds is what the in-game HUD resumes
        // with.
        float scoreValue = pauseHud.scoreValue;
        int nFlags = pauseHud.nFlags;
        int nHP = pauseHud.nHP;
        bool hasSpeedBoost = pauseHud.hasSpeedBoost;
        bool hasBulletBoost = pauseHud.hasBulletBoost;

        DeactivateAllHUDs();

        hud.gameObject.SetActive(true);

        hud.Init(scoreValue, nFlags, nHP, hasSpeedBoost, hasBulletBoost);

        // Resets to exactly 1, not to any scale in effect before pausing.
        Time.timeScale = 1;
    }

}

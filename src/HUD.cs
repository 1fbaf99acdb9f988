/*
 * In-game overlay that holds the live score, health, flag count and boost flags. It draws them as
 * text and as icons switched on or off. Collectables feed it through AddScore and GetFlag.
 * HUDManager copies the values out when pausing and back through Init when resuming. Icons are lit
 * by index from the first, so no count may exceed its array's length.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Text score;
    public GameObject[] healthPoints;
    public GameObject[] flags;
    public GameObject speedBoost;
    public GameObject shootBoost;

    [HideInInspector]
    public float scoreValue;
    public int nFlags;
    public int nHP = 3;
    public bool hasSpeedBoost;
    public bool hasBulletBoost;

    /// <summary>
    /// Every health icon is shown regardless of nHP, and flags and boosts start hidden.
    /// </summary>
    void Start()
    {
        foreach(GameObject hp in healthPoints)
            hp.gameObject.SetActive(true);

        foreach(GameObject flag in flags)
            flag.gameObject.SetActive(false);

        speedBoost.gameObject.SetActive(false);
        shootBoost.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only stores values; no icon is redrawn, so health, flag and boost icons keep whatever they
    /// showed.
    /// </summary>
    public void Init(float scoreValue = 0, int nFlags = 0, int nHP = 0, bool speedBoost = false, bool bulletBoost = false)
    {
        this.scoreValue = scoreValue;
        this.nFlags = nFlags;
        this.nHP = nHP;

        hasSpeedBoost = speedBoost;
        hasBulletBoost = bulletBoost;
    }

    void Update()
    {
        score.text = string.Format("Score: {0:0}",scoreValue);
    }

    /// <summary>
    /// Hides all health icons, then lights the first hp of them; hp 2 with three icons shows two.
    /// nHP is left unchanged.
    /// </summary>
    public void DrawHP(int hp = 0)
    {
        foreach (GameObject hpObject in healthPoints)
            hpObject.gameObject.SetActive(false);

        for(int i = 0; i < hp; i++)
            healthPoints[i].gameObject.SetActive(true);
    }

    void DrawFlag(int nFlag = 0)
    {
        foreach (GameObject flag in flags)
            flag.gameObject.SetActive(false);

        for (int i = 0; i < nFlag; i++)
            flags[i].gameObject.SetActive(true);
    }

    public void SetSpeedBoost(bool boost = true)
    {
        speedBoost.gameObject.SetActive(boost);
    }

    public void SetShootBoost(bool boost = true)
    {
        shootBoost.gameObject.SetActive(boost);
    }

    /// <summary>
    /// Non-positive amounts are ignored, so this never lowers the score and expired coins or stars
    /// add nothing.
    /// </summary>
    public void AddScore(float scoreValue)
    {
        if(scoreValue > 0)
            this.scoreValue += scoreValue;
    }

    /// <summary>
    /// Each call lights one more flag icon, counting from the first.
    /// </summary>
    public void GetFlag()
    {
        nFlags++;

        DrawFlag(nFlags);
    }
}

/*
 * A pickup that spins, bobs and pulses in size at randomized per-item speeds. On contact with an
 * object tagged Player it plays a sound, spawns a short-lived effect, applies a reward by type and
 * destroys itself. Animation runs off elapsedTime, which also prices coin and star pickups: their
 * score falls linearly and reaches zero at 60 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Collectables : MonoBehaviour
{
    public enum CollectibleTypes { NoType, Coin, Heart, Star, Hourglass, Bullet};
    public CollectibleTypes CollectibleType;

    [Header("Rotation Config")]
    public bool rotate = true;

    float rotationSpeed;

    [Header("Up and Down Config")]
    public bool upDown = true;
        
    float speedUpDown;
    float distanceUpDown = 1;

    [Header("Up and Down Config")]
    public bool breathing = true;

    float breathSpeed;
    float breathDistance;

    float startHeight;

    [Header("Effects Config")]
    public AudioClip collectSound;
    public GameObject collectEffect;

    Vector3 startScale;

    Player player;

    float elapsedTime = 0;
    // Start is called before the first frame update
    void Start()
    {
        startHeight = transform.position.y;
        startScale = transform.localScale;

        // Rotation lies between 60 and 80 degrees per second and bob frequency between 3 and 5, so
        // neighbouring pickups drift out of step.
        rotationSpeed = Random.value * 20 + 60;
        speedUpDown = Random.value * 2 + 3;
        // Breath frequency lies between 0 and 1, so the pulse is slow; an amplitude of 0.2 adds up
        // to ±0.2 to each scale axis.
        breathSpeed = Random.value;
        breathDistance = 0.2f;

        player = (Player) FindObjectOfType(typeof(Player));
    }

    // Update is called once per frame
    void Update()
    {
        if (rotate)
            transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);

        if(upDown)
            transform.position = new Vector3(transform.position.x, startHeight + Mathf.Sin(speedUpDown * elapsedTime) * distanceUpDown, transform.position.z);

        if(breathing)
            transform.localScale = startScale + Vector3.one * Mathf.Sin(breathSpeed * elapsedTime) * breathDistance;

        elapsedTime += Time.deltaTime;

        // Wraps the clock back to 60 seconds so it never grows without bound; coin and star
        // scores read this same clock and are already spent at 60, so they stay spent.
        if(elapsedTime > 360)
            elapsedTime = 60;
    }

    private void OnTriggerEnter(Collider col) 
    {
        if(col.tag == "Player")
            Collect();
    }

    public void Collect()
    {
        if(collectSound)
            AudioSource.PlayClipAtPoint(collectSound, transform.position);

        if (collectEffect)
            Destroy(Instantiate(collectEffect, transform.position, Quaternion.identity), 1);

        if (CollectibleType == CollectibleTypes.Coin)
            player.hudManager.hud.AddScore((60 - elapsedTime) * 10);

        if (CollectibleType == CollectibleTypes.Heart)
            player.RecoveringHitPoint();

        if (CollectibleType == CollectibleTypes.Star)
        {
            // A star is worth ten times a coin at the same moment and also lights one more flag
            // icon.
            player.hudManager.hud.AddScore((60 - elapsedTime) * 100);
            player.GetFlag();
        }

        if (CollectibleType == CollectibleTypes.Hourglass)
            player.ApplyBoost(true);

        if (CollectibleType == CollectibleTypes.Bullet)
            player.ApplyShootingBoost(true);

        // The pickup removes itself after applying rewards, so each one pays out once.
        Destroy(gameObject);
    }
}

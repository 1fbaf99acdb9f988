/*
 * Shared tank component that turns tiers chosen in the inspector into movement speeds, fire
 * cooldowns and awareness ranges, and also handles health and firing. Each frame it cancels any
 * rigidbody motion and pins the tank flat at y = 0, so forces and collisions leave no lasting
 * motion. Each collision with an object tagged Shell costs one health point. At zero the tank
 * explodes and is destroyed, or it is moved to (-5,-5,-5) if it is tagged Player. Firing is
 * blocked by a flag that a delayed Invoke sets again after the cooldown. Subclasses shift speed
 * tiers with the Half, Standard and Double methods.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BaseTank : MonoBehaviour
{
    [Header("Effects Config")]
    public AudioClip explosionSound;
    public AudioClip shootingSound;
    public GameObject deathExplosionFX;
    public GameObject hitFX;

    [Header("Base Tank Configuration")]
    public MovementSpeed movementSpeed = MovementSpeed.Low;
    public enum MovementSpeed
    {
        HalfLow,
        HalfMedium,
        HalfHigh,
        Low,
        Medium,
        High,
        DoubleLow,
        DoubleMedium,
        DoubleHigh
    }

    public RotationSpeed rotationSpeed;
    public enum RotationSpeed
    {
        Low,
        Medium,
        High
    }

    public CanonRotationSpeed canonRotationSpeed;
    public enum CanonRotationSpeed
    {
        None,
        Low,
        Medium,
        High
    }

    /// <summary>
    /// Uses the same tier layout as MovementSpeed, but GetShootingSpeed reads it as shots per
    /// second and returns the number of seconds between shots.
    /// </summary>
    public ShootingSpeed shootingSpeed = ShootingSpeed.Low;
    public enum ShootingSpeed
    {
        HalfLow,
        HalfMedium,
        HalfHigh,
        Low,
        Medium,
        High,
        DoubleLow,
        DoubleMedium,
        DoubleHigh
    }

    /// <summary>
    /// Maximum health. Start copies it into currentHealthPoints, which GettingHit counts down.
    /// </summary>
    public int healthPoints = 1;
    protected int currentHealthPoints;

    public AwarenessDistance awarenessDistance;
    public enum AwarenessDistance
    {
        Low,
        Medium,
        High,
        Max
    }

    public AwarenessAngle awarenessAngle;
    public enum AwarenessAngle
    {
        Low,
        Medium,
        High,
        Max
    }

    [Header("Shooting Configuration")]
    public GameObject shellPrefab;
    public GameObject shellSpawner;

    public GameObject turret;

    /// <summary>
    /// Fire and ArcFire clear this, and only the CanShoot callback sets it again after the
    /// cooldown, so at most one shell goes out per cooldown.
    /// </summary>
    private bool canShoot = true;
    /// <summary>
    /// Set false when health reaches zero and never set back here. The player tank stays in the
    /// scene after death, so callers check IsAlive rather than whether the object still exists.
    /// </summary>
    private bool isAlive = true;


    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    public void Start()
    {
        currentHealthPoints = healthPoints;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    public void Update()
    {
        // Zeroing both velocities every frame cancels whatever collisions or forces added, so hits
        // do not shove the tank around. If the Rigidbody is missing, this line throws.
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        rigidbody.ResetInertiaTensor();

        // Pins the tank to ground height and removes pitch and roll, keeping only the heading; for
        // example, euler angles (5, 90, 3) become (0, 90, 0).
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }


    /// <summary>
    /// Only objects tagged Shell do damage, and each such collision costs exactly one point.
    /// </summary>
    protected void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Shell")
        {
            GettingHit();
        }
    }


    // -------------------------
    // --- Health Points functions
    // -------------------------
    public float GetHP()
    {
        return currentHealthPoints;
    }

    public float GetMaxHP()
    {
        return healthPoints;
    }

    public void GettingHit()
    {
        // The count is not clamped and isAlive is not checked here, so any later hit goes below
        // zero and takes the death branch again.
        currentHealthPoints--;

        // With healthPoints set to 3, the first two hits show hitFX and the third reaches 0 and
        // runs the death branch.
        if (currentHealthPoints <= 0)
        {
            isAlive = false;

            // Play the explosion audio.
            if (explosionSound)
            {
                // PlayClipAtPoint plays the clip on a temporary source at this position, so the
                // sound keeps playing after the tank is destroyed.
                AudioSource.PlayClipAtPoint(explosionSound, transform.position);
            }

            // Explode the tank and destroy it.
            GameObject explosionEffect = Instantiate(deathExplosionFX, transform.position, Quaternion.identity);
            Destroy(explosionEffect, 1.5f);

            // If the tank is the player put it away from the scene, if not destroy it
            if (gameObject.tag == "Player")
            {
                // The player object is kept and only moved away, so references to it stay valid
                // and IsAlive reports the death.
                gameObject.transform.position = Vector3.one * -5;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // A hit that is not fatal spawns a short-lived hit effect, removed after 1 s.
            GameObject hitEffect = Instantiate(hitFX, transform.position, Quaternion.identity);
            Destroy(hitEffect, 1.0f);
        }
    }

    public bool IsAlive()
    {
        return isAlive;
    }


    // -------------------------
    // --- Shooting functions
    // -------------------------
    // Creates a projectile depending on the game object assigned and the game object to create it
    public void Fire()
    {
        if (canShoot)
        {
            canShoot = false;

            if (shootingSound)
            {
                AudioSource.PlayClipAtPoint(shootingSound, transform.position);
            }

            // The shell is placed at the spawner's position and rotation and gets no velocity
            // here, unlike in ArcFire.
            Instantiate(shellPrefab, shellSpawner.transform.position, shellSpawner.transform.rotation);

            // Invoke finds CanShoot by its name string, so renaming that method stops the tank
            // from ever firing again. The delay is GetShootingSpeed seconds, for example 1 s at
            // Low.
            Invoke("CanShoot", GetShootingSpeed());
        }
    }


    // Arc Fire
    public void ArcFire()
    {
        if (canShoot)
        {
            canShoot = false;

            GameObject shellInstance = Instantiate(shellPrefab, shellSpawner.transform.position, shellSpawner.transform.rotation);
            Rigidbody shellRigidbody = shellInstance.GetComponent<Rigidbody>();
            // The velocity follows the turret's forward, not the spawner's, at a fixed 30 units
            // per second, and no shooting sound plays for this shot.
            shellRigidbody.velocity = 30 * turret.transform.forward;

            Invoke("CanShoot", GetShootingSpeed());
        }
    }


    // Allows the tank to shoot again
    private void CanShoot()
    {
        canShoot = true;
    }


    // -------------------------
    // --- Speed functions
    // -------------------------
    // Returns the current tank speed
    public float GetMovementSpeed()
    {
        float speed = 0;

        switch (movementSpeed)
        {
            case MovementSpeed.HalfLow:
            case MovementSpeed.Low:
            case MovementSpeed.DoubleLow:
                speed = 4;
                break;

            case MovementSpeed.HalfMedium:
            case MovementSpeed.Medium:
            case MovementSpeed.DoubleMedium:
                speed = 7;
                break;

            case MovementSpeed.HalfHigh:
            case MovementSpeed.High:
            case MovementSpeed.DoubleHigh:
                speed = 10;
                break;
        }

        // The second pass applies the factor: HalfMedium gives 7 / 2 = 3.5, DoubleHigh gives 10 *
        // 2 = 20, and plain tiers keep their base.
        switch (movementSpeed)
        {
            case MovementSpeed.HalfLow:
            case MovementSpeed.HalfMedium:
            case MovementSpeed.HalfHigh:
                speed /= 2;
                break;

            case MovementSpeed.DoubleLow:
            case MovementSpeed.DoubleMedium:
            case MovementSpeed.DoubleHigh:
                speed *= 2;
                break;
        }

        return speed;
    }


    /// <summary>
    /// Steps one tier down within the same band: Double goes to plain and plain goes to Half. Half
    /// tiers are left as they are, so half speed is the floor.
    /// </summary>
    protected void HalfMovementSpeed()
    {
        switch (movementSpeed)
        {
            case MovementSpeed.Low:
                movementSpeed = MovementSpeed.HalfLow;
                break;

            case MovementSpeed.DoubleLow:
                movementSpeed = MovementSpeed.Low;
                break;

            case MovementSpeed.Medium:
                movementSpeed = MovementSpeed.HalfMedium;
                break;

            case MovementSpeed.DoubleMedium:
                movementSpeed = MovementSpeed.Medium;
                break;

            case MovementSpeed.High:
                movementSpeed = MovementSpeed.HalfHigh;
                break;

            case MovementSpeed.DoubleHigh:
                movementSpeed = MovementSpeed.High;
                break;
        }
    }


    /// <summary>
    /// Returns any Half or Double tier to the plain tier of its band; plain tiers are unchanged.
    /// </summary>
    protected void StandardMovementSpeed()
    {
        switch (movementSpeed)
        {
            case MovementSpeed.HalfLow:
            case MovementSpeed.DoubleLow:
                movementSpeed = MovementSpeed.Low;
                break;

            case MovementSpeed.HalfMedium:
            case MovementSpeed.DoubleMedium:
                movementSpeed = MovementSpeed.Medium;
                break;

            case MovementSpeed.HalfHigh:
            case MovementSpeed.DoubleHigh:
                movementSpeed = MovementSpeed.High;
                break;
        }
    }


    /// <summary>
    /// Steps one tier up: Half goes to plain and plain goes to Double. Double tiers are left as
    /// they are, so double speed is the ceiling.
    /// </summary>
    protected void DoubleMovementSpeed()
    {
        switch (movementSpeed)
        {
            case MovementSpeed.HalfLow:
                movementSpeed = MovementSpeed.Low;
                break;

            case MovementSpeed.Low:
                movementSpeed = MovementSpeed.DoubleLow;
                break;

            case MovementSpeed.HalfMedium:
                movementSpeed = MovementSpeed.Medium;
                break;

            case MovementSpeed.Medium:
                movementSpeed = MovementSpeed.DoubleMedium;
                break;

            case MovementSpeed.HalfHigh:
                movementSpeed = MovementSpeed.High;
                break;

            case MovementSpeed.High:
                movementSpeed = MovementSpeed.DoubleHigh;
                break;
        }
    }


    // Returns the current tank rotation speed
    public float GetRotationSpeed()
    {
        // Returns degrees per second, which Boss1 passes to NavMeshAgent.angularSpeed. A value
        // outside the enum returns 0.
        float speed = 0;

        switch (rotationSpeed)
        {
            case RotationSpeed.Low:
                speed = 90;
                break;

            case RotationSpeed.Medium:
                speed = 135;
                break;

            case RotationSpeed.High:
                speed = 180;
                break;
        }

        return speed;
    }


    public float GetCanonRotationSpeed()
    {
        // PursueTracker multiplies its Slerp factor by this value, so None returns 0 and keeps the
        // turret still in that state.
        float speed = 0;

        switch (canonRotationSpeed)
        {
            case CanonRotationSpeed.None:
                speed = 0;
                break;

            case CanonRotationSpeed.Low:
                speed = 90;
                break;

            case CanonRotationSpeed.Medium:
                speed = 135;
                break;

            case CanonRotationSpeed.High:
                speed = 180;
                break;
        }

        return speed;
    }


    // Returns the current tank shooting speed
    public float GetShootingSpeed()
    {
        // The first pass picks shots per second: Low 1, Medium 2, High 3.
        float speed = 0;

        switch (shootingSpeed)
        {
            case ShootingSpeed.HalfLow:
            case ShootingSpeed.Low:
            case ShootingSpeed.DoubleLow:
                speed = 1;
                break;

            case ShootingSpeed.HalfMedium:
            case ShootingSpeed.Medium:
            case ShootingSpeed.DoubleMedium:
                speed = 2;
                break;

            case ShootingSpeed.HalfHigh:
            case ShootingSpeed.High:
            case ShootingSpeed.DoubleHigh:
                speed = 3;
                break;
        }

        // The Half or Double factor then scales the rate, and the return inverts it into a
        // cooldown in seconds: HalfLow at 0.5/s gives 2 s, Medium at 2/s gives 0.5 s, DoubleHigh
        // at 6/s gives about 0.167 s.
        switch (shootingSpeed)
        {
            case ShootingSpeed.HalfLow:
            case ShootingSpeed.HalfMedium:
            case ShootingSpeed.HalfHigh:
                speed /= 2;
                break;

            case ShootingSpeed.DoubleLow:
            case ShootingSpeed.DoubleMedium:
            case ShootingSpeed.DoubleHigh:
                speed *= 2;
                break;
        }

        // Every defined tier yields at least 0.5, so this never divides by zero for them. A value
        // outside the enum leaves speed at 0 and returns float infinity.
        return 1 / speed;
    }


    /// <summary>
    /// Uses the same stepping as HalfMovementSpeed. Because the cooldown is 1 / rate, halving the
    /// rate doubles the wait; for example, Low at 1 s becomes HalfLow at 2 s.
    /// </summary>
    protected void HalfShootingSpeed()
    {
        switch (shootingSpeed)
        {
            case ShootingSpeed.Low:
                shootingSpeed = ShootingSpeed.HalfLow;
                break;

            case ShootingSpeed.DoubleLow:
                shootingSpeed = ShootingSpeed.Low;
                break;

            case ShootingSpeed.Medium:
                shootingSpeed = ShootingSpeed.HalfMedium;
                break;

            case ShootingSpeed.DoubleMedium:
                shootingSpeed = ShootingSpeed.Medium;
                break;

            case ShootingSpeed.High:
                shootingSpeed = ShootingSpeed.HalfHigh;
                break;

            case ShootingSpeed.DoubleHigh:
                shootingSpeed = ShootingSpeed.High;
                break;
        }
    }


    /// <summary>
    /// Resets to the plain tier of the band; for example, DoubleMedium (0.25 s cooldown) goes back
    /// to Medium (0.5 s).
    /// </summary>
    protected void StandardShootingSpeed()
    {
        switch (shootingSpeed)
        {
            case ShootingSpeed.HalfLow:
            case ShootingSpeed.DoubleLow:
                shootingSpeed = ShootingSpeed.Low;
                break;

            case ShootingSpeed.HalfMedium:
            case ShootingSpeed.DoubleMedium:
                shootingSpeed = ShootingSpeed.Medium;
                break;

            case ShootingSpeed.HalfHigh:
            case ShootingSpeed.DoubleHigh:
                shootingSpeed = ShootingSpeed.High;
                break;
        }
    }


    /// <summary>
    /// Steps up one tier with Double as the ceiling; for example, High at about 0.333 s becomes
    /// DoubleHigh at about 0.167 s.
    /// </summary>
    protected void DoubleShootingSpeed()
    {
        switch (shootingSpeed)
        {
            case ShootingSpeed.HalfLow:
                shootingSpeed = ShootingSpeed.Low;
                break;

            case ShootingSpeed.Low:
                shootingSpeed = ShootingSpeed.DoubleLow;
                break;

            case ShootingSpeed.HalfMedium:
                shootingSpeed = ShootingSpeed.Medium;
                break;

            case ShootingSpeed.Medium:
                shootingSpeed = ShootingSpeed.DoubleMedium;
                break;

            case ShootingSpeed.HalfHigh:
                shootingSpeed = ShootingSpeed.High;
                break;

            case ShootingSpeed.High:
                shootingSpeed = ShootingSpeed.DoubleHigh;
                break;
        }
    }


    /// <summary>
    /// Returns world units. Max returns Mathf.Infinity, so every distance check against it passes
    /// and any multiple of it stays infinite.
    /// </summary>
    public float GetAwarenessDistance()
    {
        float distance = 0;

        switch (awarenessDistance)
        {
            case AwarenessDistance.Low:
                distance = 10;
                break;

            case AwarenessDistance.Medium:
                distance = 20;
                break;

            case AwarenessDistance.High:
                distance = 40;
                break;

            case AwarenessDistance.Max:
                distance = Mathf.Infinity;
                break;
        }

        return distance;
    }


    public float GetAwarenessAngle()
    {
        float angle = 0;

        switch (awarenessAngle)
        {
            case AwarenessAngle.Low:
                angle = 30;
                break;

            case AwarenessAngle.Medium:
                angle = 45;
                break;

            case AwarenessAngle.High:
                angle = 60;
                break;

            case AwarenessAngle.Max:
                angle = 360;
                break;
        }

        return angle;
    }
}

/*
 * Enemy that imitates one entry of the enemies array, picked at random in Start. It copies that
 * enemy's movement, rotation, cannon and shooting speeds and its awareness range and angle, then
 * starts in the same state the copied class starts in. When it copies a Grit, it also swaps its
 * shell prefab for arcShellPrefab.
 */
using UnityEngine;
using UnityEngine.AI;
/*
        Mecanismes: Aquesta entitat copia la resta. Comenca a un punt aleatori de la mapa (al navemesh dins de l'escenari)
*/
public class Sonja : BaseEnemy
{
    [Header("List of Copiable enemies")]
    public BaseEnemy[] enemies;
    [Header("Copy of ArcShell")]
    // Arc Shell Prefab
    public GameObject arcShellPrefab;
    // Initialize the FSM
    private void Start()
    {
        base.Start();
        agent = GetComponent<NavMeshAgent>();
        // Integer Random.Range excludes its upper bound, so i runs from 0 to Length - 1.
        int i = Random.Range(0, enemies.Length);
        var enemy = enemies[i];
        movementSpeed = enemy.movementSpeed;
        rotationSpeed = enemy.rotationSpeed;

        canonRotationSpeed = enemy.canonRotationSpeed;
        shootingSpeed = enemy.shootingSpeed;

        awarenessDistance = enemy.awarenessDistance;
        awarenessAngle = enemy.awarenessAngle;

        agent.speed = GetMovementSpeed();
        agent.angularSpeed = GetRotationSpeed();

        if (enemy is Max)
        {
            currentState = new Patrol(this, agent);
        }
        if (enemy is Sami)
        {
            currentState = new PatrolNearbyPlayer(this, agent);
        }
        if (enemy is TankBoy)
        {
            currentState = new MoveAndShoot(this, agent);
        }
        if (enemy is Lash)
        {
            currentState = new PatrolObjective(this, agent);
        }
        if (enemy is Grit)
        {
            shellPrefab = arcShellPrefab;
            currentState = new Flee(this, agent);
        }
    }
}

/*
 * Boss tank that sets its NavMeshAgent's speed and turn rate from the tank tiers and steps a
 * utility state every frame, starting with patrol.
 */
using UnityEngine;
using UnityEngine.AI;

public class Boss1 : BaseEnemy
{
    private UtilityState currentUtilityState;

    private void Start()
    {
        base.Start();

        agent = GetComponent<NavMeshAgent>();
        agent.speed = GetMovementSpeed();
        agent.angularSpeed = GetRotationSpeed();
        currentUtilityState = new UtilityPatrol(this, agent);
    }


    private void Update()
    {
        // This resolves to BaseTank.Update because the Update in BaseEnemy is private, so only the
        // utility state is stepped here.
        base.Update();
        currentUtilityState = currentUtilityState.Process();
    }
}

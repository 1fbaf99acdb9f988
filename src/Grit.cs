/*
 * Enemy that puts its inherited movement and rotation speeds on its NavMeshAgent and starts in the
 * Flee state.
 */
using UnityEngine;
using UnityEngine.AI;
public class Grit : BaseEnemy
{
    // Initialize the FSM
    private void Start()
    {
        base.Start();
        agent = GetComponent<NavMeshAgent>();
        agent.speed = GetMovementSpeed();
        agent.angularSpeed = GetRotationSpeed();
        currentState = new Flee(this, agent);
    }
}

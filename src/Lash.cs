/*
 * Enemy that puts its inherited movement and rotation speeds on its NavMeshAgent and begins in the
 * PatrolObjective state.
 */
using UnityEngine;
using UnityEngine.AI;
public class Lash : BaseEnemy
{
    // Initialize the FSM
    private void Start()
    {
        base.Start();
        agent = GetComponent<NavMeshAgent>();
        agent.speed = GetMovementSpeed();
        agent.angularSpeed = GetRotationSpeed();
        currentState = new PatrolObjective(this, agent);
    }
}

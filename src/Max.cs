using UnityEngine;
using UnityEngine.AI;
/*
        Mecanismes: Patrullà per W9, W10, W3 i després angle.
*/
public class Max : BaseEnemy
{
    // Initialize the FSM
    private void Start()
    {
        base.Start();
        // Agent speed and turn rate follow the tank's settings; it starts in Patrol.
        agent = GetComponent<NavMeshAgent>();
        agent.speed = GetMovementSpeed();
        agent.angularSpeed = GetRotationSpeed();
        currentState = new Patrol(this, agent);
    }
}

using UnityEngine;
using UnityEngine.AI;
/*
        Mecanismes: Es mou aleatoriament pel voltant. Pero ronda la default location.
*/
public class Sami : BaseEnemy
{
    // Initialize the FSM
    private void Start()
    {
        base.Start();
        // Agent speed and turn rate follow the tank's settings; it starts in PatrolNearbyPlayer.
        agent = GetComponent<NavMeshAgent>();
        agent.speed = GetMovementSpeed();
        agent.angularSpeed = GetRotationSpeed();
        currentState = new PatrolNearbyPlayer(this, agent);
    }
}

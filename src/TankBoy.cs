using UnityEngine;
using UnityEngine.AI;
/*
        Mecanismes: Es mou per les habitacions i quan detecta el player el segueix persistentment. Quan el veu dispara.
*/
public class TankBoy : BaseEnemy
{
    // Initialize the FSM
    private void Start()
    {
        base.Start();
        // Agent speed and turn rate follow the tank's settings; it starts in MoveAndShoot, like
        // every TankBoy.
        agent = GetComponent<NavMeshAgent>();
        agent.speed = GetMovementSpeed();
        agent.angularSpeed = GetRotationSpeed();
        currentState = new MoveAndShoot(this, agent);
    }
}

using UnityEngine;
using UnityEngine.AI;

public class UtilityPatrol : UtilityState
{
    Vector3 randomPoint;

    public UtilityPatrol(BaseTank npc, NavMeshAgent agent) : base(npc, agent)
    {
        this.name = STATE.PATROL;
    }


    public override void Enter()
    {
        agent.isStopped = false;
        // The search radius is ten times the awareness distance: Low 100, Medium 200, High 400.
        // Max makes it infinite.
        randomPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, npc.GetAwarenessDistance() * 10);
        base.Enter();
    }


    public override void Update()
    {
        Debug.DrawRay(npc.transform.position, randomPoint - npc.transform.position, Color.blue);
        agent.SetDestination(randomPoint);

        // Once the path is found and the tank is within 2 units of the point, the patrol leg
        // ends and the utilities are scored again.
        if (!agent.pathPending && agent.remainingDistance < 2)
        {
            Exit();
        }
    }


    public override void Exit()
    {
        base.Exit();
    }
}

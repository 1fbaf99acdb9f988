/*
 * Roams between random NavMesh points up to ten awareness distances from the tank and draws a new
 * one within 3 units of the current target. It switches to PursuePlayer as soon as CanSeePlayer
 * reports the player in view.
 */
using UnityEngine;

public class Patrol : FSM_State
{
    Vector3 randomPoint;

    public Patrol(BaseTank npc, UnityEngine.AI.NavMeshAgent agent): base(npc, agent)
    {
        name = STATE.PATROL;
    }

    public override void Enter()
    {
        // With an awareness distance of 5, offsets reach up to 50 units and are then snapped to
        // the NavMesh within 5.
        randomPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, npc.GetAwarenessDistance() * 10);

        base.Enter();
    }

    public override void Update()
    {
        Debug.DrawRay(npc.transform.position, randomPoint - npc.transform.position, Color.blue);

        // The same point is sent every frame; it only changes after the 3-unit check below.
        agent.SetDestination(randomPoint);

        if(agent.remainingDistance < 3)
        {
            randomPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, npc.GetAwarenessDistance() * 10);
        }

        if(CanSeePlayer())
        {
            nextState = new PursuePlayer(npc, agent);

            Exit();
        }
    }

    public override void Exit()
    {

        base.Exit();
    }
}

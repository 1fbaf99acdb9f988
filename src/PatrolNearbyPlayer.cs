/*
 * Circles the player by heading to random NavMesh points within 20 units of the player's position.
 * It redraws the point within 1 unit of it and moves to PursuePlayer once the player is in view.
 * Each point uses the player's position when it was drawn, so a moving player is followed only in
 * steps.
 */
using UnityEngine;

public class PatrolNearbyPlayer : FSM_State
{
    Vector3 randomPointNearbyPlayer;
    float distanceFromPlayer = 20;

    public PatrolNearbyPlayer(BaseTank npc, UnityEngine.AI.NavMeshAgent agent): base(npc, agent)
    {
        name = STATE.PATROL_NEARBY_PLAYER;
    }

    public override void Enter()
    {
        randomPointNearbyPlayer = GetRandomNavMeshLocationNearbyTarget(player.transform.position, distanceFromPlayer);

        base.Enter();
    }

    public override void Update()
    {
        Debug.DrawRay(npc.transform.position, randomPointNearbyPlayer - npc.transform.position, Color.blue);
        agent.SetDestination(randomPointNearbyPlayer);

        // The 1-unit threshold is tighter than Patrol's 3, so the tank gets closer to each point
        // before a new one is drawn.
        if(agent.remainingDistance < 1)
        {
            randomPointNearbyPlayer = GetRandomNavMeshLocationNearbyTarget(player.transform.position, distanceFromPlayer);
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

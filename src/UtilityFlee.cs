using UnityEngine;
using UnityEngine.AI;

public class UtilityFlee : UtilityState
{
    Vector3 randomPoint;
    float distanceAwayFromPlayer = 50f;

    public UtilityFlee(BaseTank npc, NavMeshAgent agent) : base(npc, agent)
    {
        this.name = STATE.FLEE;
    }


    public override void Enter()
    {
        // The first target is any navmesh point within 50 of the tank, not necessarily away from
        // the player.
        randomPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, distanceAwayFromPlayer);
        base.Enter();
    }


    public override void Update()
    {
        agent.SetDestination(randomPoint);

        // While the player is within 50, the destination is refined each frame.
        if (Vector3.Distance(player.transform.position, npc.transform.position) < distanceAwayFromPlayer) // If the distance beetween the npc and the player is lower than near, the route is recalculated to be far
        {
            // A nearer candidate within 20 of the tank is sampled. It replaces the destination
            // only if it lies farther from the player, so the target drifts away over successive
            // frames.
            Vector3 closerPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, 20f); // A closer random point is generated around the npc
            float distanceBetweenCloserPointAndPlayer = Vector3.Distance(player.transform.position, closerPoint);
            float distanceBetweenRandomPointAndPlayer = Vector3.Distance(player.transform.position, randomPoint);

            if (distanceBetweenCloserPointAndPlayer > distanceBetweenRandomPointAndPlayer) // If the closer point is farther from the player than the current point, it becomes the new destination
            {
                randomPoint = closerPoint;
            }
        }
        else
        {
            // Far enough away: the utilities are scored again.
            Exit();
        }
    }


    public override void Exit()
    {
        base.Exit();
    }
}

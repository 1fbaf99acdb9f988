/*
 * While the player is within 30 units, drives toward a random NavMesh point. Each frame it
 * proposes a new point near the tank and keeps it only if it is farther from the player. The
 * turret eases back to the hull's heading. Once the player is 30 or more away, it hands over to
 * ArcShoot.
 */
using UnityEngine;

public class Flee : FSM_State
{
    Vector3 randomPoint;
    float distanceAwayFromPlayer = 30;

    public Flee(BaseTank npc, UnityEngine.AI.NavMeshAgent agent): base(npc, agent)
    {
        name = STATE.FLEE;
    }

    public override void Enter()
    {
        // The first target is centred on the tank, not pointed away from the player, so Update may
        // replace it on the first frames.
        randomPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, distanceAwayFromPlayer);

        agent.isStopped = false;
        base.Enter();
    }

    public override void Update()
    {
        Debug.DrawRay(npc.transform.position, randomPoint - npc.transform.position, Color.blue);

        agent.SetDestination(randomPoint);

        // Copies the hull's own rotation so the turret straightens toward where the hull faces.
        Quaternion lookRotation = Quaternion.Euler(npc.transform.eulerAngles);

        npc.turret.transform.rotation = Quaternion.Slerp(npc.turret.transform.rotation, lookRotation, Time.deltaTime);

        if(Vector3.Distance(player.transform.position, npc.transform.position) < distanceAwayFromPlayer)
        {
            Vector3 candidatePosition = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, distanceAwayFromPlayer);

            // Measured from the player: with the current target 20 away, a candidate 35 away
            // replaces it and one 15 away is discarded.
            if(Vector3.Distance(player.transform.position, candidatePosition) > Vector3.Distance(player.transform.position, randomPoint))
                randomPoint = candidatePosition;
        }
        else
        {
            nextState = new ArcShoot(npc, agent);

            Exit();
        }
    }

    public override void Exit()
    {
        agent.isStopped = true;

        base.Exit();
    }
}

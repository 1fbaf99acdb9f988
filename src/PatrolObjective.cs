/*
 * Guards the star chosen at construction by cycling through random NavMesh points within 30 units
 * of it. With no star, or once the star is destroyed, it falls back to Patrol on the next Update.
 * When the player comes within 30 units of the star, it switches to PursuePlayer.
 */
using UnityEngine;

public class PatrolObjective : FSM_State
{
    Vector3 randomPoint;
    float distanceFromObjectivePlayer = 30;

    public PatrolObjective(BaseTank npc, UnityEngine.AI.NavMeshAgent agent): base(npc, agent)
    {
        name = STATE.PATROL_OBJECTIVE;
    }

    public override void Enter()
    {
        if (objective != null)
        {
            randomPoint = GetRandomNavMeshLocationNearbyTarget(objective.transform.position, distanceFromObjectivePlayer);
        }

        base.Enter();
    }

    public override void Update()
    {
        // Unity's equality makes a destroyed object compare equal to null, so a star destroyed
        // during play also triggers this fallback.
        if (objective == null)
        {
            nextState = new Patrol(npc, agent);
            Exit();
            // Returning skips the code below, which reads objective's transform.
            return;
        }

        Debug.DrawRay(npc.transform.position, randomPoint - npc.transform.position, Color.blue);
        agent.SetDestination(randomPoint);

        if(agent.remainingDistance < 1)
        {
            randomPoint = GetRandomNavMeshLocationNearbyTarget(objective.transform.position, distanceFromObjectivePlayer);
        }

        // Distance is taken from the player to the star, not to the tank: a player 25 units from
        // the star starts pursuit even if the tank is far off.
        if(Vector3.Distance(player.transform.position, objective.transform.position) < distanceFromObjectivePlayer)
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

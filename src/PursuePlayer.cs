/*
 * Chases the player's current position every frame. While the player is in view, it turns the
 * turret toward them on the horizontal plane and calls Fire. Once the player leaves view, it hands
 * over to a search state chosen by the tank's concrete type.
 */
using UnityEngine;

public class PursuePlayer : FSM_State
{
    public PursuePlayer(BaseTank npc, UnityEngine.AI.NavMeshAgent agent): base(npc, agent)
    {
        name = STATE.PURSUE_PLAYER;
    }

    public override void Enter()
    {

        base.Enter();
    }

    public override void Update()
    {
        agent.SetDestination(player.transform.position);

        if(CanSeePlayer())
        {
            Vector3 directionToPlayer = (player.transform.position - npc.turret.transform.position).normalized;

            Quaternion rotationPlayer = Quaternion.LookRotation(new Vector3(directionToPlayer.x, 0, directionToPlayer.z));

            // The fraction is deltaTime times the cannon rotation speed, so the turret closes a
            // share of the gap each frame: speed 3 at 60 frames per second covers 5 percent of the
            // remaining angle.
            npc.turret.transform.rotation = Quaternion.Slerp(npc.turret.transform.rotation, rotationPlayer, Time.deltaTime * npc.GetCanonRotationSpeed());

            // Called on every frame the player is in view, whether or not the turret has finished
            // turning.
            npc.Fire();
        }
        else
        {
            // These checks are separate ifs; a type matching none leaves nextState unset, and Exit
            // still runs.
            if(npc is Max)
            {
                nextState = new PursueTracker(npc, agent);
            }

            if(npc is Sami)
            {
                nextState = new PatrolNearbyPlayer(npc, agent);
            }

            if(npc is Lash)
            {
                nextState = new PatrolObjective(npc, agent);
            }

            if(npc is Sonja)
            {
                nextState = new PatrolNearbyPlayer(npc, agent);
            }

            Exit();
        }
    }

    public override void Exit()
    {

        base.Exit();
    }
}

using UnityEngine.AI;

public class UtilityPursuePlayer : UtilityState
{
    public UtilityPursuePlayer(BaseTank npc, NavMeshAgent agent) : base(npc, agent)
    {
        this.name = STATE.PURSUE_PLAYER;
    }


    public override void Enter()
    {
        agent.isStopped = false;
        base.Enter();
    }


    public override void Update()
    {
        agent.SetDestination(player.transform.position);

        // remainingDistance is path length, not straight-line distance. Once the path is found,
        // within 6 the player is reached and the utilities are scored again; beyond it the tank
        // drives on.
        if (!agent.pathPending && agent.remainingDistance < 6)
        {
            agent.isStopped = true;
            Exit();
        }
        else
        {
            agent.isStopped = false;
        }
    }


    public override void Exit()
    {
        // This clears the stop so the next state does not inherit a halted agent.
        agent.isStopped = false;
        base.Exit();
    }
}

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

        // remainingDistance is path length, not straight-line distance. The tank halts within 6
        // and resumes beyond it.
        if (agent.remainingDistance < 6)
        {
            agent.isStopped = true;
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

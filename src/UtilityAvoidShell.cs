/*
 * Utility state that sidesteps incoming shells. Each frame it casts a ray along the forward
 * direction of every tracked shell. When a ray hits this tank, it sends the agent 3 units to the
 * shell's right or left. The side is picked once, at random, in the constructor, and the state
 * exits when HasBeenTarget reports no threat.
 */
using UnityEngine;
using UnityEngine.AI;

public class UtilityAvoidShell : UtilityState
{
    bool isFleeingToRight;
    float minimumDistance = Mathf.Infinity;
    float fleeAngle = 10f;

    public UtilityAvoidShell(BaseTank npc, NavMeshAgent agent) : base(npc, agent)
    {
        isFleeingToRight = RandomBoolean();
        this.name = STATE.AVOID_SHELL;
    }


    public override void Enter()
    {
        agent.isStopped = false;
        base.Enter();
    }


    public override void Update()
    {
        // If a destroyed shell still throws MissingReferenceException, the scan ends for this
        // frame, but the exit check below still runs.
        try
        {
            foreach (GameObject shell in shells)
            {
                // A shell destroyed since this state was built is skipped; the others still count.
                if (!shell) continue;
                if (Physics.Raycast(shell.transform.position, shell.transform.forward, out RaycastHit castHit, Mathf.Infinity))
                {
                    if (castHit.collider.gameObject == npc.gameObject)
                    {
                        Debug.DrawRay(npc.transform.position, shell.transform.position - npc.transform.position, Color.red);

                        if (isFleeingToRight)
                        {
                            // shell.transform.right is perpendicular to the shell's flight, so a
                            // shell flying along +z with right pointing to +x sends the tank to
                            // its position + (3, 0, 0).
                            agent.SetDestination(npc.transform.position + shell.transform.right * 3);
                        }
                        else
                        {
                            agent.SetDestination(npc.transform.position + -shell.transform.right * 3);
                        }
                    }
                    else
                    {
                        Debug.DrawRay(npc.transform.position, shell.transform.position - npc.transform.position, Color.green);
                    }
                }
            }
        }
        catch (MissingReferenceException)
        {
        }

        // Once no shell is heading at the tank, the utilities are scored again.
        if (!HasBeenTarget())
        {
            Exit();
        }
    }


    public override void Exit()
    {
        base.Exit();
    }


    private bool RandomBoolean()
    {
        return Random.value >= 0.5;
    }
}

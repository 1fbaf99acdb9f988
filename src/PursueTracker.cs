/*
 * FSM state that drives to where the player stood on entry and turns the turret as it goes, until
 * it sees the player or arrives.
 */
using UnityEngine;
using UnityEngine.AI;

public class PursueTracker : FSM_State
{
    Vector3 trackerPosition;

    public PursueTracker(BaseTank npc, NavMeshAgent agent) : base(npc, agent)
    {
        this.name = FSM_State.STATE.PURSUE_TRACKER;
    }

    public override void Enter()
    {
        // The position is captured once here, so the destination does not follow the player
        // afterwards.
        trackerPosition = player.transform.position;
        base.Enter();
    }

    public override void Update()
    {
        Debug.DrawRay(npc.transform.position, trackerPosition - npc.transform.position, Color.blue);
        agent.SetDestination(trackerPosition);

        // The direction runs from the turret to the hull origin, flattened to the ground plane.
        // Slerp clamps its factor to 1, so CanonRotationSpeed Low (90) at 60 fps gives 1.5 and
        // snaps the turret, while None (0) holds it still.
        Vector3 rotationPosition = (npc.transform.position - npc.turret.transform.position).normalized;
        npc.turret.transform.rotation = Quaternion.Slerp(npc.turret.transform.rotation, Quaternion.LookRotation(new Vector3(rotationPosition.x, 0, rotationPosition.z)), Time.deltaTime * npc.GetCanonRotationSpeed());

        if (CanSeePlayer())
        {
            nextState = new PursuePlayer(npc, agent);
            Exit();
        }

        // Seeing the player comes first; the tracked spot reached without a sighting gives Patrol.
        else if (agent.remainingDistance < 1f)
        {
            nextState = new Patrol(npc, agent);
            Exit();
        }
    }

    public override void Exit()
    {
        base.Exit();
    }
}

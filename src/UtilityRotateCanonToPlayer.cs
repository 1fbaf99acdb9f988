/*
 * Utility state that turns the turret toward the player while the player is within awareness
 * distance of the turret. Otherwise it eases the turret back to the hull's heading, with pitch
 * flattened out in both cases.
 */
using UnityEngine;
using UnityEngine.AI;

public class UtilityRotateCanonToPlayer : UtilityState
{
    public UtilityRotateCanonToPlayer(BaseTank npc, NavMeshAgent agent) : base(npc, agent)
    {
        this.name = STATE.ROTATE_CANON_TO_PLAYER;
    }


    public override void Enter()
    {
        base.Enter();
    }


    public override void Update()
    {
        Vector3 turretPosition = npc.turret.transform.position;
        Vector3 playerPosition = player.transform.position;
        Vector3 dirToPlayer = (playerPosition - turretPosition).normalized;
        Vector3 transformForward = npc.transform.forward.normalized;

        // The distance is measured from the turret, not the hull, and at AwarenessDistance Max
        // every distance qualifies.
        if (Vector3.Distance(turretPosition, playerPosition) < npc.GetAwarenessDistance())
        {
            Quaternion lookRotation = Quaternion.LookRotation(new Vector3(dirToPlayer.x, 0, dirToPlayer.z));
            // The Slerp factor deltaTime * 2 is about 0.033 at 60 fps, closing about 3% of the
            // remaining angle per step. The return to the hull heading below uses half that rate.
            npc.turret.transform.rotation = Quaternion.Slerp(npc.turret.transform.rotation, lookRotation, Time.deltaTime * 2);
        }
        else
        {
            Quaternion lookRotation = Quaternion.LookRotation(new Vector3(transformForward.x, 0, transformForward.z));
            npc.turret.transform.rotation = Quaternion.Slerp(npc.turret.transform.rotation, lookRotation, Time.deltaTime);
        }

        // Each entry makes one turning step and then leaves the state, as UtilityShoot does.
        Exit();
    }


    public override void Exit()
    {
        base.Exit();
    }
}

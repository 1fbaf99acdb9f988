/*
 * Utility state that fires when the player is within awareness distance of the turret, within
 * awareness angle of the turret's forward, and the first collider hit by a ray from the turret.
 * Enter runs this check at once, and every Update then exits.
 */
using UnityEngine;
using UnityEngine.AI;

public class UtilityShoot : UtilityState
{
    public UtilityShoot(BaseTank npc, NavMeshAgent agent) : base(npc, agent)
    {
        this.name = STATE.SHOOT;
    }


    public override void Enter()
    {
        base.Enter();
        Update();
    }


    public override void Update()
    {
        Vector3 turretPosition = npc.turret.transform.position;
        Vector3 playerPosition = player.transform.position;

        if (Vector3.Distance(turretPosition, playerPosition) < npc.GetAwarenessDistance())
        {
            if (Physics.Raycast(turretPosition, playerPosition - turretPosition, out RaycastHit castHit, Mathf.Infinity))
            {
                // The full awareness angle is compared, not half of it, so Low (30) accepts up to
                // 30 degrees off on either side. Max (360) passes every direction, since
                // Vector3.Angle never exceeds 180.
                if (Vector3.Angle(playerPosition - turretPosition, npc.turret.transform.forward) < npc.GetAwarenessAngle())
                {
                    if (castHit.collider.gameObject == player)
                    {
                        Debug.DrawRay(turretPosition, playerPosition - turretPosition, Color.green);
                        // Fire ignores the call while its cooldown runs, so repeated entries
                        // cannot shoot faster than GetShootingSpeed allows.
                        npc.Fire();
                    }
                    else
                    {
                        Debug.DrawRay(turretPosition, playerPosition - turretPosition, Color.yellow);
                    }
                }
                else
                {
                    Debug.DrawRay(turretPosition, playerPosition - turretPosition, Color.yellow);
                }
            }
        }
        else
        {
            Debug.DrawRay(turretPosition, playerPosition - turretPosition, Color.red);
        }

        Exit();
    }


    public override void Exit()
    {
        base.Exit();
    }
}

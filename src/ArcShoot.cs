/*
 * Keeps the tank at range and lobs arcing shots at the player, handing over to Flee when the
 * player comes within 30 units. Each Update eases the hull toward the player on the horizontal
 * plane and asks RotateTurret for a launch angle. With no angle the tank drives toward the player;
 * with one, it stops and fires once the hull points close enough.
 */
using UnityEngine;

public class ArcShoot : FSM_State
{
    /// <summary>
    /// Flee uses the same 30 as its own threshold, so the two states swap at that boundary.
    /// </summary>
    float distanceAwayFromPlayer = 30;

    public ArcShoot(BaseTank npc, UnityEngine.AI.NavMeshAgent agent): base(npc, agent)
    {
        name = STATE.ARC_SHOOT;
    }

    public override void Enter()
    {
        agent.isStopped = true;

        base.Enter();
    }

    public override void Update()
    {
        Vector3 directionToPlayer = (player.transform.position - npc.transform.position).normalized;

        Quaternion rotationPlayer = Quaternion.LookRotation(new Vector3(directionToPlayer.x, 0, directionToPlayer.z));

        npc.transform.rotation = Quaternion.Slerp(npc.transform.rotation, rotationPlayer, Time.deltaTime);

        // A null angle means no arc reaches the player at the fixed launch speed, so the tank
        // closes in instead of firing.
        float? angle = RotateTurret();

        if(angle == null)
        {
            agent.SetDestination(player.transform.position);
            agent.isStopped = false;
        }

        if(angle != null)
        {
            // The hull turns gradually through the Slerp above, so firing waits until it points
            // within the awareness angle of the player.
            if(Vector3.Angle(directionToPlayer, npc.transform.forward) < npc.GetAwarenessAngle())
            {
                agent.isStopped = true;

                npc.ArcFire();
            }
        }

        // This check comes after firing, so on the frame the player enters range the tank can
        // still shoot once before leaving.
        if(Vector3.Distance(player.transform.position, npc.transform.position) < distanceAwayFromPlayer)
        {
            nextState = new Flee(npc, agent);

            Exit();
        }
    }


    public override void Exit()
    {
        agent.isStopped = false;

        base.Exit();
    }

    private float? RotateTurret()
    {
        float? angle = CalculateAngle(false);

        if(angle != null)
        {
            // A positive Euler X pitches the nose down in Unity, so 360 minus the angle tilts the
            // barrel up; yaw and roll follow the hull.
            Quaternion lookRotation = Quaternion.Euler(360 - (float) angle, npc.transform.eulerAngles.y, npc.transform.eulerAngles.z);

            npc.turret.transform.rotation = Quaternion.Slerp(npc.turret.transform.rotation, lookRotation, Time.deltaTime * 2);
        }

        return angle;
    }

    /// <summary>
    /// Solves tan θ = (v² ± √(v⁴ − g(gx² + 2yv²))) / (gx) for speed 30 and gravity 9.81, with x the
    /// horizontal and y the vertical offset from the turret. For example, x = 50 and y = 0 give a
    /// root of about 754.6, a high angle of about 73.5° and a low angle of about 16.5°. A negative
    /// radicand returns null. RotateTurret passes false, so the high arc is used.
    /// </summary>
    private float? CalculateAngle(bool low)
    {
        float projectileVelocity = 30f;
        float gravity = 9.81f;

        Vector3 targetDir = player.transform.position - npc.turret.transform.position;

        float y = targetDir.y;
        targetDir.y = 0f;

        float x = targetDir.magnitude; 
        float sSqr = projectileVelocity * projectileVelocity;
        float underTheSqrRoot = (sSqr * sSqr) - gravity * (gravity * x * x + 2f * y * sSqr);

        if (underTheSqrRoot >= 0f)
        {
            float root = Mathf.Sqrt(underTheSqrRoot);
            float highAngle = sSqr + root;
            float lowAngle = sSqr - root;

            if (low)
                return (Mathf.Atan2(lowAngle, gravity * x) * Mathf.Rad2Deg);
            else
                return (Mathf.Atan2(highAngle, gravity * x) * Mathf.Rad2Deg);
        }
        else
            return null;
    }
}

/*
 * Base for utility-scored tank AI states. Each Process call aims the turret, may fire, and runs
 * the current stage hook. Once the stage reads EXIT, it returns a new instance of the best-scoring
 * state; otherwise it returns itself, so callers must keep the return value.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
public class UtilityState 
{
    /// <summary>
    /// Each value maps to one subclass in NextState and is a key of stateUtilities.
    /// </summary>
    public enum STATE { AVOID_SHELL, PATROL, PURSUE_PLAYER, SHOOT, ROTATE_CANON_TO_PLAYER, FLEE}
    public enum EVENT { ENTER, LOOSE_UPDATE, UPDATE, EXIT}
    // Index : STATE - Value: UTILITY
    private Dictionary<STATE,float> stateUtilities = new Dictionary<STATE, float> {
        {STATE.AVOID_SHELL, 1f},
        {STATE.PATROL, 1f},
        {STATE.PURSUE_PLAYER, 1f},
        {STATE.SHOOT, 1f},
        {STATE.ROTATE_CANON_TO_PLAYER, 0f},
        {STATE.FLEE, 1f},
    };
    public STATE name;
    /// <summary>
    /// Starts at ENTER; the base Enter and Update leave it at UPDATE, so a switch happens only
    /// after something sets EXIT.
    /// </summary>
    protected EVENT stage;
    // NPC is the tank the AI controller will decise
    protected BaseTank npc;
    // The other Tanks including the player
    protected GameObject[] allies;
    // Player
    protected GameObject player;
    protected NavMeshAgent agent;

    protected UtilityState nextState;

    // All shells
    protected GameObject[] shells;
    /// <summary>
    /// Player, enemy tanks and shells are looked up by tag once, at creation, so shells fired later
    /// are missing from shells; player stays null if nothing is tagged Player.
    /// </summary>
    public UtilityState(BaseTank npc, NavMeshAgent agent) 
    {
        this.npc = npc;
        this.agent = agent;
        this.stage = EVENT.ENTER;  
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        if(players.Length > 0)
            this.player = players[0];
        allies = GameObject.FindGameObjectsWithTag("Enemy");
        shells = GameObject.FindGameObjectsWithTag("Shell");
    }
    public virtual void Enter() { stage = EVENT.UPDATE; }
    public virtual void Update() { stage = EVENT.UPDATE; }
    public virtual void Exit() { stage = EVENT.EXIT; }

    /// <summary>
    /// Aiming and the fire check run on every call, whatever the stage.
    /// </summary>
    public UtilityState Process()
    {
        RotateCanon();
        if(CanShootPlayer())
        {
            Shoot();
        }
        switch(stage)
        {
            case EVENT.ENTER: Enter(); break;
            case EVENT.UPDATE: Update(); break;
            case EVENT.EXIT: 
                Exit();
                ComputeUtility();
                return NextState(GetStateWithHigherUtility());
        }
        return this;
    }

    private UtilityState NextState(STATE state)
    {
        switch(state)
        {
            case STATE.AVOID_SHELL: return new UtilityAvoidShell(npc, agent);
            case STATE.PATROL: return new UtilityPatrol(npc, agent);
            case STATE.PURSUE_PLAYER: return new UtilityPursuePlayer(npc, agent);
            case STATE.SHOOT: return new UtilityShoot(npc, agent);
            case STATE.ROTATE_CANON_TO_PLAYER: return new UtilityRotateCanonToPlayer(npc, agent);
            case STATE.FLEE: return new UtilityFlee(npc, agent);
            default: return new UtilityPursuePlayer(npc, agent);
        }
    }

    /// <summary>
    /// Rescores the shared dictionary and returns that same instance. ROTATE_CANON_TO_PLAYER is
    /// never rescored and stays 0, so it can only win through a tie at 0.
    /// </summary>
    private Dictionary<STATE, float> ComputeUtility()
    {
        float A = 2.718f;
        // Compute the distance of all the shells nearby and obtain max and min
        float min = float.PositiveInfinity, max = 0, dist;
        // Only shells whose forward ray first hits this tank count; min and max become the nearest
        // and farthest of their distances.
        foreach (GameObject shell in GameObject.FindGameObjectsWithTag("Shell"))
        {
            if (Physics.Raycast(shell.transform.position, shell.transform.forward, 
                out RaycastHit hit, float.PositiveInfinity))
            {
                if (hit.collider.gameObject == npc.gameObject)
                {
                    dist = Vector3.Distance(shell.transform.position, npc.transform.position);
                    if(dist < min){
                        min = dist;
                    }
                    if(dist > max)
                    {
                        max = dist;
                    }
                }
            }
        }
        // The base is about 1.848. One threatening shell gives min/max = 1, exponent -6, sigmoide
        // about 0.025 and utility about 0.02. If min is half of max, the exponent is 0 and the
        // utility 0.5. With no shells, min/max is infinite, so sigmoide and the utility are 0.
        float sigmoide = Mathf.Pow(A * 0.68f, (-(min / max) * 12) + 6);
        stateUtilities[STATE.AVOID_SHELL] = 1 - (1/(1 + sigmoide));

        // Set distance in range with upper limit
        dist = Vector3.Distance(npc.transform.position, player.transform.position);
        if (dist > 200f){
            dist = 200f;
        }
        // Capped at 200 units, so PATROL falls from 1 beside the player to 0 at 200 or more; 50
        // units gives 0.75.
        stateUtilities[STATE.PATROL] = 1 - (dist/200f);

        dist = npc.GetAwarenessDistance();
        if (dist > 150f)
        {
            dist = 150f;
        }
        // Uses only the tank's own awareness distance, not the player's position: 30 gives 1 -
        // 30/150 = 0.8, and 150 or more gives 0.
        stateUtilities[STATE.PURSUE_PLAYER] = 1 - (dist / 150f);

        // For shooting, decide randomly
        stateUtilities[STATE.SHOOT] = Random.Range(0f,0.5f);

        // The lower the health, the higher to flee
        stateUtilities[STATE.FLEE] = 1 - npc.GetHP() / npc.GetMaxHP();

        return stateUtilities;
    }

    /// <summary>
    /// Picks the state with the highest utility.
    /// If they are equal -> Pick randomly
    /// </summary>
    private STATE GetStateWithHigherUtility()
    {
        // Scanning starts from 0 with PURSUE_PLAYER as fallback. A tie replaces the leader on a
        // coin flip, so among three equal scores the last wins half the time. The order is the
        // dictionary's enumeration order.
        float maxValue = 0;
        STATE finalState = STATE.PURSUE_PLAYER;
        foreach (KeyValuePair<STATE, float> state in stateUtilities)
        {
            float val = state.Value;
            // Bigger value is picked as the STATE
            if(val > maxValue)
            {
                finalState = state.Key;
                maxValue = val;
            }
            // If equal then choose randomly
            else if(val == maxValue && Random.Range(0f, 1f) < 0.5f)
            {
                finalState = state.Key;
            }
        }
        return finalState;
    }

    /// <summary>
    /// Vector3.Angle is unsigned, so the awareness angle applies to either side of the hull's
    /// forward; the coloured rays are debug drawing only.
    /// </summary>
    protected bool CanSeePlayer()
    {
        Vector3 dirToPlayer = player.transform.position - npc.transform.position;

        float angleToPlayer = Vector3.Angle(dirToPlayer, npc.transform.forward);

        bool sight_range = dirToPlayer.magnitude <= npc.GetAwarenessDistance();
        bool sight_angle = angleToPlayer <= npc.GetAwarenessAngle();
        // Red means out of sight
        if (sight_angle){
            // Green means in sight
            if (sight_range)
                Debug.DrawRay(npc.transform.position, dirToPlayer, Color.green);
            // Yellow means it is on angle but not in range
            else
                Debug.DrawRay(npc.transform.position, dirToPlayer, Color.yellow);
        } else
            Debug.DrawRay(npc.transform.position, dirToPlayer, Color.red);
        return sight_range && sight_angle;
    }

    /// <summary>
    /// Measures against the turret's forward with a fixed 30 degree cone and no distance or
    /// obstacle check; Shoot adds the line-of-sight test.
    /// </summary>
    protected bool CanShootPlayer()
    {
        Vector3 dirToPlayer = player.transform.position - npc.turret.transform.position;

        float angleToPlayer = Vector3.Angle(dirToPlayer, npc.turret.transform.forward);
        bool shootAtPlayer = angleToPlayer <= 30f;
        if (shootAtPlayer) {
            Debug.DrawRay(npc.transform.position, dirToPlayer, Color.green);
            return shootAtPlayer;
        } else
        {
            Debug.DrawRay(npc.transform.position, dirToPlayer, Color.red);
        }
        return shootAtPlayer;
    }

    protected void Shoot()
    {
        Vector3 init = npc.turret.transform.position;
        Vector3 end = player.transform.position;
        // Fires only when the first collider on the ray belongs to the player object itself, so
        // anything in between blocks the shot.
        if(Physics.Raycast(init, end - init, out RaycastHit hit, float.PositiveInfinity))
        {
            if (hit.collider.gameObject == player)
                npc.Fire();
        }
    }

    /// <summary>
    /// Takes a random point on a horizontal disc of radius distance around target, e.g. up to 10
    /// units off for distance 10. It snaps the point to the NavMesh within awareness distance and
    /// repeats for as long as no point is found.
    /// </summary>
    protected Vector3 GetRandomNavMeshLocationNearbyTarget(Vector3 target, float distance)
    {
        Vector3 randomDirection;
        NavMeshHit navHit;
        do
        {
            randomDirection = Random.insideUnitSphere;
            randomDirection.y = 0;
        } while (!NavMesh.SamplePosition(target + randomDirection * distance, out navHit, npc.GetAwarenessDistance(), NavMesh.AllAreas));
        
        return navHit.position;
    }

    /// <summary>
    /// Uses the shells cached at construction and returns true as soon as one of their forward rays
    /// first hits this tank.
    /// </summary>
    protected bool HasBeenTarget()
    {
        try
        {
            // Cached shells may be destroyed by now; those are skipped and the rest still count.
            foreach (GameObject shell in shells)
            {
                if (!shell) continue;
                if (Physics.Raycast(shell.transform.position, shell.transform.forward, out RaycastHit hit, float.PositiveInfinity))
                {
                    if (hit.collider.gameObject == npc.gameObject)
                        return true;
                }
            }
        }
        catch  (MissingReferenceException){}
        return false;
    }

    // Rotates the turret towards the player on the horizontal plane
    private void RotateCanon()
    {
        Vector3 turretPosition = npc.turret.transform.position;
        Vector3 dirToPlayer = (player.transform.position - turretPosition).normalized;
        var targetRotation = Quaternion.LookRotation(new Vector3(dirToPlayer.x,0,dirToPlayer.z));
        // The direction's vertical part was dropped, so the turret only yaws; Slerp clamps t to 1,
        // so t = 10 sets the target rotation outright.
        npc.turret.transform.rotation = Quaternion.Slerp(npc.turret.transform.rotation, targetRotation, 10);
    }
}

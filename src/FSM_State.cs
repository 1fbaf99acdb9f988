/*
 * Base for the enemy tank behaviours, stepped through ENTER, UPDATE and EXIT by Process. Process
 * returns this while the state continues and nextState after EXIT. A subclass leaves by setting
 * nextState and calling Exit. The following Process calls Exit again, so an Exit override runs
 * twice per transition. The constructor captures the player and a random star, and the helpers
 * test sight of the player and pick reachable NavMesh points.
 */
using UnityEngine;

public class FSM_State
{
    public enum STATE
    {
        FLEE, 
        ARC_SHOOT, 
        PATROL, 
        PATROL_NEARBY_PLAYER,
        PATROL_OBJECTIVE,
        PURSUE_PLAYER,
        PURSUE_TRACKER,
        MOVE_AND_SHOOT,
    }

    public enum EVENT
    {
        ENTER,
        UPDATE,
        EXIT
    }

    public STATE name;

    protected EVENT stage;

    protected BaseTank npc;

    protected GameObject player;
    protected GameObject objective;

    protected FSM_State nextState;

    protected UnityEngine.AI.NavMeshAgent agent;

    public FSM_State(BaseTank npc, UnityEngine.AI.NavMeshAgent agent)
    {
        this.npc = npc;
        this.agent = agent;

        stage = EVENT.ENTER;
        // Only the first match is kept, so with several tagged objects the choice follows the
        // order Unity returns them in.
        var players = GameObject.FindGameObjectsWithTag("Player");
        if (players.Length != 0)
        {
            player = players[0];
        }

        var stars = GameObject.FindGameObjectsWithTag("Star");
        if (stars.Length != 0)
        {
            // Each state instance draws its own star, so a new PatrolObjective may aim at a
            // different one. objective stays null when no star exists, which PatrolObjective
            // checks.
            objective = stars[UnityEngine.Random.Range(0, stars.Length)];
        }
    }

    public virtual void Enter()
    {
        stage = EVENT.UPDATE;
    }

    public virtual void Update()
    {
        stage = EVENT.UPDATE;
    }

    public virtual void Exit()
    {
        stage = EVENT.EXIT;
    }


    /// <summary>
    /// Enter runs on the first call only because base.Enter moves stage to UPDATE. Overrides must
    /// call base.Enter, or Enter repeats on every call.
    /// </summary>
    public FSM_State Process()
    {
        switch(stage)
        {
            case EVENT.ENTER:
            {
                Enter();

                break;
            };

            case EVENT.UPDATE:
            {
                Update();

                break;
            };

            case EVENT.EXIT:
            {
                Exit();

                // Returns whatever nextState holds, which is null unless a subclass assigned it.
                return nextState;
            };
        }

        return this;
    }

    /// <summary>
    /// True only when the player is within both the awareness distance and the awareness angle of
    /// the hull's forward. The angle is unsigned and in 3D, so height difference counts against it.
    /// Debug rays are green when both hold, yellow when only the angle holds and red outside the
    /// angle.
    /// </summary>
    protected bool CanSeePlayer()
    {
        Vector3 directionToPlayer = player.transform.position - npc.transform.position;

        float angle = Vector3.Angle(directionToPlayer, npc.transform.forward);

        bool isInsideAwarenessRange = directionToPlayer.magnitude <= npc.GetAwarenessDistance();
        bool isInsideAwarenessAngle = angle <= npc.GetAwarenessAngle();

        if (isInsideAwarenessAngle)
        {
            if(isInsideAwarenessRange)
                Debug.DrawRay(npc.transform.position, directionToPlayer, Color.green);
            else
                Debug.DrawRay(npc.transform.position, directionToPlayer, Color.yellow);
        }
        else
        {
            Debug.DrawRay(npc.transform.position, directionToPlayer, Color.red);   
        }

        return isInsideAwarenessRange && isInsideAwarenessAngle;
    }

    /// <summary>
    /// Draws random horizontal offsets up to distance from target and repeats until one snaps to
    /// the NavMesh. Each sample is searched within the awareness distance, so the result can lie
    /// farther than distance from target.
    /// </summary>
    protected Vector3 GetRandomNavMeshLocationNearbyTarget(Vector3 target, float distance)
    {
        Vector3 randomPoint;
        UnityEngine.AI.NavMeshHit hit;

        do
        {
            randomPoint = Random.insideUnitSphere;
            randomPoint.y = 0;
        }while(!UnityEngine.AI.NavMesh.SamplePosition((target + randomPoint * distance), out hit, npc.GetAwarenessDistance(), UnityEngine.AI.NavMesh.AllAreas));

        return hit.position;
    }
}

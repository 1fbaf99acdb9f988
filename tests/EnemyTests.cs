/*
 * Checks each enemy kind's state machine by placing its prefab by hand in a level where no other
 * enemy can appear. Alone loads the scene, runs a frame so the scene's objects exist, and removes
 * the spawner so it adds nothing. Each test then instantiates the spawner's prefab and runs frames
 * through Play. It reads the enemy's private currentState by reflection, as the name of the
 * state's class.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Each enemy kind placed as the spawner places its prefab, alone in a level with the player at the start.</summary>
public class EnemyTests
{
    /// <summary>
    /// The field is looked up on BaseEnemy, where it is declared, so the same FieldInfo reads it
    /// from every enemy subclass.
    /// </summary>
    private static readonly FieldInfo CurrentState = typeof(BaseEnemy).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// This is null while the field is still unset, before the enemy's first update. That is why
    /// several expected sequences begin with null.
    /// </summary>
    private static string State(BaseEnemy enemy) => CurrentState.GetValue(enemy)?.GetType().Name;

    private static (Play, SpawnerManager) Alone(int scene = 2)
    {
        // The first frame lets the scene's objects start up, so FindObjectOfType can see the
        // spawner.
        var play = new Play(scene).Run("frames 1");
        SpawnerManager spawner = Object.FindObjectOfType<SpawnerManager>();
        // The spawner is removed only in scene 2; other scenes keep theirs. Object.Destroy takes
        // effect at the end of a frame, so the extra frame below is needed before the level is
        // really without it.
        if (scene == 2) Object.Destroy(spawner.gameObject);
        // Callers use the returned spawner only for its prefab fields.
        return (play.Run("frames 1"), spawner);
    }

    /// <summary>Runs frames, keeping each state the enemy passes through, in order.</summary>
    private static List<string> States(Play play, BaseEnemy enemy, int frames)
    {
        var states = new List<string> { State(enemy) };
        // The loop stops early once the enemy is destroyed, because a destroyed Unity object
        // converts to false. Recording a state only when it differs from the last keeps
        // transitions, not frames. For example, three frames give null, Patrol, PursuePlayer.
        for (int i = 0; i < frames && enemy; i++)
        {
            play.Run("frames 1");
            if (enemy && State(enemy) != states[states.Count - 1]) states.Add(State(enemy));
        }
        return states;
    }

    [Fact]
    public void MaxPatrolsPursuesAndFiresOnSightThenTracksTheLastSeenSpotAndPatrolsAgain()
    {
        (Play play, SpawnerManager spawner) = Alone();
        // This far Max is a control. It stays in Patrol and must wander more than 10 units while
        // the near one chases.
        Max far = Object.Instantiate(spawner.maxPrefab, new Vector3(30, 0, 30), Quaternion.identity);
        // Turned 180 degrees, this Max faces down the z axis toward the origin, where the player
        // starts.
        Max max = Object.Instantiate(spawner.maxPrefab, new Vector3(0, 0, 12), Quaternion.Euler(0, 180, 0));
        // Clearing the output makes the later check see only sounds from the frames after the two
        // spawns.
        play.Said();
        Assert.Equal(new[] { null, "Patrol", "PursuePlayer" }, States(play, max, 3));
        play.Run("frames 2");
        Assert.Contains("sound Shot", play.Said());
        Vector3 at = far.transform.position;
        Assert.Equal("Patrol", State(far));

        // The player keeps moving toward negative z, away from the chasing Max. Within 300 frames
        // the Max must lose sight, then go to the last seen spot and patrol again.
        play.Run("move 0 -1");
        List<string> states = States(play, max, 300);
        Assert.Equal(new[] { "PursuePlayer", "PursueTracker", "Patrol" }, states.GetRange(0, 3));
        Assert.True(Vector3.Distance(at, far.transform.position) > 10);
    }

    [Fact]
    public void SamiPatrolsNearThePlayerAndPursues()
    {
        (Play play, SpawnerManager spawner) = Alone();
        // At (35, 0, 35) this Sami is about 49.5 units from the origin. The check at 61, below 40
        // after 120 frames, shows it has closed in toward the player.
        Sami sami = Object.Instantiate(spawner.samiPrefab, new Vector3(35, 0, 35), Quaternion.identity);
        play.Run("frames 1");
        Assert.Equal("PatrolNearbyPlayer", State(sami));
        play.Run("frames 120");
        Assert.True(sami.transform.position.magnitude < 40);
        Assert.Equal(new[] { "PatrolNearbyPlayer", "PursuePlayer", "PatrolNearbyPlayer" }, States(play, sami, 600).GetRange(0, 3));
    }

    [Fact]
    public void LashPatrolsAroundAStarPursuesWhenThePlayerNearsItAndPatrolsPlainlyWithNoStar()
    {
        (Play play, SpawnerManager spawner) = Alone();
        // The player moves for 150 frames before this Lash appears.
        play.Run("move 0 -1", "frames 150", "move 0 0");
        Lash lash = Object.Instantiate(spawner.lashPrefab, new Vector3(30, 0, 30), Quaternion.identity);
        Assert.Equal(new[] { null, "PatrolObjective" }, States(play, lash, 120));
        // The player walks back toward where it came from, bringing it within the Lash's reach.
        play.Run("move 0 1");
        Assert.Equal(new[] { "PatrolObjective", "PursuePlayer" }, States(play, lash, 240).GetRange(0, 2));

        (play, _) = Alone(5);
        lash = Object.Instantiate(spawner.lashPrefab, new Vector3(30, 0, 30), Quaternion.identity);
        Assert.Equal(new[] { null, "PatrolObjective", "Patrol" }, States(play, lash, 5));
    }

    [Fact]
    public void GritFleesWhenNearAndLobsArcShellsFromAfar()
    {
        (Play play, SpawnerManager spawner) = Alone();
        // Placed 10 units from the origin, right next to the player, so its first state is Flee.
        Grit grit = Object.Instantiate(spawner.gritPrefab, new Vector3(0, 0, 10), Quaternion.identity);
        play.Run("frames 1");
        Assert.Equal("Flee", State(grit));
        Assert.True(play.Until(() => State(grit) == "ArcShoot", 1200));
        // By the time it switches to ArcShoot, Grit is at least 29 units from the origin.
        Assert.True(grit.transform.position.magnitude >= 29);
        Assert.True(play.Until(() => Play.Find("ArcShell(Clone)") != null, 600));
        Rigidbody shell = Play.Find("ArcShell(Clone)").GetComponent<Rigidbody>();
        // A rising shell with gravity on follows an arc rather than a straight line.
        Assert.True(shell.useGravity && shell.velocity.y > 0);
    }

    [Fact]
    public void TankBoyWandersWithATurningTurretAndFiresAtRandom()
    {
        (Play play, SpawnerManager spawner) = Alone();
        TankBoy tankBoy = Object.Instantiate(spawner.tankBoyPrefab, new Vector3(20, 0, -20), Quaternion.identity);
        play.Run("frames 1");
        Vector3 at = tankBoy.transform.position;
        // The turret's local rotation is kept so that turning relative to the hull can be
        // detected.
        Quaternion turret = tankBoy.turret.transform.localRotation;
        play.Said();
        play.Run("frames 120");
        Assert.Equal("MoveAndShoot", State(tankBoy));
        Assert.True(Vector3.Distance(at, tankBoy.transform.position) > 1);
        Assert.NotEqual(turret.eulerAngles, tankBoy.turret.transform.localRotation.eulerAngles);
        Assert.Contains("sound Shot", play.Said());
    }

    [Fact]
    public void SonjaCopiesARandomEnemysSettingsAndBehaviourWithArcShellsForGrit()
    {
        (Play play, SpawnerManager spawner) = Alone();
        // Maps each first state to the enemy kind that starts in it. A Sonja's first state
        // therefore tells which kind it copied.
        var starts = new Dictionary<string, BaseEnemy>
        {
            { "Patrol", spawner.maxPrefab }, { "PatrolNearbyPlayer", spawner.samiPrefab }, { "MoveAndShoot", spawner.tankBoyPrefab },
            { "PatrolObjective", spawner.lashPrefab }, { "Flee", spawner.gritPrefab }
        };
        var copied = new HashSet<string>();
        for (int i = 0; i < 20; i++)
        {
            // Twenty Sonjas go 3 units apart, with x from -30 to 27, along z = 40.
            Sonja sonja = Object.Instantiate(spawner.sonjaPrefab, new Vector3(-30 + 3 * i, 0, 40), Quaternion.identity);
            play.Run("frames 1");
            // The lookup throws if a Sonja starts in a state that no kind here starts in.
            BaseEnemy model = starts[State(sonja)];
            copied.Add(State(sonja));
            Assert.Equal((model.movementSpeed, model.rotationSpeed, model.canonRotationSpeed, model.shootingSpeed, model.awarenessDistance, model.awarenessAngle),
                (sonja.movementSpeed, sonja.rotationSpeed, sonja.canonRotationSpeed, sonja.shootingSpeed, sonja.awarenessDistance, sonja.awarenessAngle));
            // A copied Grit must use Sonja's own arc shell. Every other copy uses Max's straight
            // shell.
            Assert.Equal(model is Grit ? spawner.sonjaPrefab.arcShellPrefab : spawner.maxPrefab.shellPrefab, sonja.shellPrefab);
        }
        // With seed 1, twenty draws must cover all five kinds.
        Assert.Equal(5, copied.Count);
    }
}

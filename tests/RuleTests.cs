/*
 * Checks single game rules by calling components directly or through reflection rather than by
 * playing. RuleTests covers tank speed steps, the stage complete screen and HUD scoring.
 * AiRuleTests covers nav mesh sampling, spawn weights, difficulty tables, the arc shot angle,
 * utility scores and the waypoint graph. Each test first builds a Play so that settings, the high
 * score and the random seed start fresh.
 */
using System.Collections.Generic;
using System.Reflection;
using telrira.store;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class RuleTests
{
    /// <summary>Reaches the tank's protected speed steps.</summary>
    private class Tank : BaseTank
    {
        /// <summary>
        /// Each step sets movement and fire rate together, so one call changes both.
        /// </summary>
        public void Half() { HalfMovementSpeed(); HalfShootingSpeed(); }
        public void Standard() { StandardMovementSpeed(); StandardShootingSpeed(); }
        public void Double() { DoubleMovementSpeed(); DoubleShootingSpeed(); }
    }

    [Fact]
    public void SpeedAndFireRateStepOneMultiplierAtATimeAndStandardKeepsTheBase()
    {
        // Scene 0 has no level objects. It only provides a fresh start for a bare tank.
        new Play(0);
        Tank tank = new GameObject("Tank").AddComponent<Tank>();
        // Adding level to the Low value steps through the three base levels: speeds 4, 7 and 10,
        // and rates 1, 2 and 3. GetShootingSpeed returns the time between shots, the inverse of
        // rate times factor.
        foreach ((int level, float speed, float rate) in new[] { (0, 4f, 1f), (1, 7f, 2f), (2, 10f, 3f) })
        {
            tank.movementSpeed = BaseTank.MovementSpeed.Low + level;
            tank.shootingSpeed = BaseTank.ShootingSpeed.Low + level;
            foreach ((System.Action step, float factor) in new (System.Action, float)[]
                { (tank.Double, 2), (tank.Double, 2), (tank.Half, 1), (tank.Half, 0.5f), (tank.Half, 0.5f), (tank.Standard, 1), (tank.Double, 2), (tank.Standard, 1) })
            {
                step();
                Assert.Equal(speed * factor, tank.GetMovementSpeed());
                Assert.Equal(1 / (rate * factor), tank.GetShootingSpeed());
            }
        }
    }

    [Fact]
    public void CompleteScreenShowsOneToThreeStarsByScoreAndTheHighScoreOnlyWhenBeaten()
    {
        new Play(2);
        CompleteStageHUD complete = Play.Get<HUDManager>().completeStageHud;
        // The pairs test both sides of each limit: 10000 still gives one star, 10001 two, 20000
        // two and 20001 three. The empty stars fill the rest of three.
        foreach ((float score, int stars) in new[] { (0f, 1), (10000f, 1), (10001f, 2), (20000f, 2), (20001f, 3) })
        {
            complete.Init(score);
            Assert.Equal(stars, System.Array.FindAll(complete.stars, s => s.activeSelf).Length);
            Assert.Equal(3 - stars, System.Array.FindAll(complete.emptyStars, s => s.activeSelf).Length);
        }
        // The last score, 20001, beat every earlier one, so the high score is shown.
        Assert.True(complete.highscore.gameObject.activeSelf);
        // 500 is below the stored 20001, so the plain score is shown instead of the high score.
        complete.Init(500);
        Assert.False(complete.highscore.gameObject.activeSelf);
        Assert.True(complete.score.gameObject.activeSelf);
    }

    [Fact]
    public void HudScoreIgnoresZeroAndNegativeAmounts()
    {
        new Play(2);
        HUD hud = Play.Get<HUD>();
        hud.AddScore(0);
        hud.AddScore(-50);
        Assert.Equal(0, hud.scoreValue);
        hud.AddScore(20);
        Assert.Equal(20, hud.scoreValue);
    }
}

public class AiRuleTests
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Both state families declare their own protected sampling method. Each gets a subclass to
    /// reach it, with the player standing in as the tank.
    /// </summary>
    private class Sampler : FSM_State
    {
        public Sampler(BaseTank npc, NavMeshAgent agent) : base(npc, agent) { }
        public Vector3 Near(Vector3 target, float distance) => GetRandomNavMeshLocationNearbyTarget(target, distance);
    }

    private class UtilitySampler : UtilityState
    {
        public UtilitySampler(BaseTank npc, NavMeshAgent agent) : base(npc, agent) { }
        public Vector3 Near(Vector3 target, float distance) => GetRandomNavMeshLocationNearbyTarget(target, distance);
    }

    [Fact]
    public void PointsSampledNearATargetFarFromTheOriginLieWithinTheAskedDistance()
    {
        new Play(2);
        Player player = Play.Get<Player>();
        NavMeshAgent agent = new GameObject("Agent").AddComponent<NavMeshAgent>();
        // The target is far from the origin, so a point drawn around the origin would fail the 5
        // unit limit.
        var target = new Vector3(40, 0, -40);
        for (int i = 0; i < 20; i++)
        {
            Assert.True(Vector3.Distance(target, new Sampler(player, agent).Near(target, 5)) <= 5);
            Assert.True(Vector3.Distance(target, new UtilitySampler(player, agent).Near(target, 5)) <= 5);
        }
    }

    [Fact]
    public void SpawnsDrawOnlyAndEveryKindOfNonZeroWeight()
    {
        // These are the expected kinds for each difficulty, in alphabetical order to match the
        // SortedSet. A kind left out must never be drawn, such as Grit and Sonja on Easy or
        // TankBoy on Hard.
        var expected = new Dictionary<DifficultyLevel, string>
        {
            { DifficultyLevel.Easy, "Lash Max Sami TankBoy" }, { DifficultyLevel.Medium, "Grit Lash Max Sami Sonja TankBoy" },
            { DifficultyLevel.Hard, "Grit Lash Max Sami Sonja" }
        };
        foreach (var difficulty in expected)
        {
            new Play(2, 7, difficulty.Key);
            // 300 draws with seed 7 are enough to bring out every kind with a nonzero weight.
            for (int i = 0; i < 300; i++) Play.Get<SpawnerManager>().Spawn();
            var kinds = new SortedSet<string>();
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) kinds.Add(enemy.GetComponent<BaseEnemy>().GetType().Name);
            Assert.Equal(difficulty.Value, string.Join(" ", kinds));
        }
    }

    [Fact]
    public void FirstWaveAndSpawnIntervalFollowTheDifficulty()
    {
        new Play(2);
        SpawnerManager spawner = Play.Get<SpawnerManager>();
        FieldInfo level = typeof(SpawnerManager).GetField("difficultyLevel", Private);
        foreach ((DifficultyLevel difficulty, int wave, float interval) in new[] { (DifficultyLevel.Easy, 3, 45f), (DifficultyLevel.Medium, 4, 30f), (DifficultyLevel.Hard, 5, 15f) })
        {
            // Setting the private field switches difficulty without reloading, before each private
            // method is called.
            level.SetValue(spawner, difficulty);
            Assert.Equal(wave, typeof(SpawnerManager).GetMethod("GetDifficultySpawnInit", Private).Invoke(spawner, null));
            Assert.Equal(interval, typeof(SpawnerManager).GetMethod("GetDifficultySpawnTime", Private).Invoke(spawner, null));
        }
    }

    [Fact]
    public void ArcShotHasNoAngleOutOfRangeAndTakesTheSteepArcInRange()
    {
        new Play(2).Run("frames 1");
        Grit grit = Object.Instantiate(Play.Get<SpawnerManager>().gritPrefab, Vector3.zero, Quaternion.identity);
        var arc = new ArcShoot(grit, grit.GetComponent<NavMeshAgent>());
        MethodInfo angle = typeof(ArcShoot).GetMethod("CalculateAngle", Private);
        Transform player = Play.Find("Player").transform;
        player.position = new Vector3(0, 0, 95);
        // A player 95 units away is out of reach, so no angle is returned.
        Assert.Null(angle.Invoke(arc, new object[] { false }));
        player.position = new Vector3(0, 0, 40);
        float steep = (float)angle.Invoke(arc, new object[] { false });
        // The argument true asks for the low arc. false, used above, gives the steep one.
        float low = (float)angle.Invoke(arc, new object[] { true });
        Assert.InRange(steep, 45f, 90f);
        Assert.InRange(low, -10f, 45f);
    }

    [Fact]
    public void UtilityFleeGrowsAsHitPointsFallPatrolFallsWithDistanceAndAShellAimedAtTheTankCounts()
    {
        new Play(5).Run("frames 1");
        Boss1 boss = Play.Get<Boss1>();
        Transform player = Play.Find("Player").transform;
        var state = new UtilityPatrol(boss, boss.GetComponent<NavMeshAgent>());
        MethodInfo compute = typeof(UtilityState).GetMethod("ComputeUtility", Private);
        // The result is copied into a new dictionary so that a later call cannot change an earlier
        // snapshot.
        Dictionary<UtilityState.STATE, float> Scores() => new Dictionary<UtilityState.STATE, float>((Dictionary<UtilityState.STATE, float>)compute.Invoke(state, null));

        player.position = boss.transform.position + new Vector3(50, 0, 0);
        var full = Scores();
        boss.GettingHit();
        boss.GettingHit();
        player.position = boss.transform.position + new Vector3(250, 0, 0);
        var hurt = Scores();
        // At full health fleeing scores 0. After two hits it rises to 0.4.
        Assert.Equal((0f, 0.4f), (full[UtilityState.STATE.FLEE], hurt[UtilityState.STATE.FLEE]), new Close());
        // Patrol scores 0.75 with the player 50 units away. With the player 250 units away it
        // drops to 0.
        Assert.Equal((0.75f, 0f), (full[UtilityState.STATE.PATROL], hurt[UtilityState.STATE.PATROL]), new Close());
        // The expected pursue score is 1 − 40/150, about 0.7333.
        Assert.Equal(1 - 40 / 150f, full[UtilityState.STATE.PURSUE_PLAYER], 4);

        // A shell 10 units in front of the boss points back at it, so it counts as aimed at the
        // tank.
        Object.Instantiate(boss.shellPrefab, boss.transform.position + new Vector3(0, 1, 10), Quaternion.LookRotation(-Vector3.forward));
        // The expected score works out as follows: 2.718 × 0.68 ≈ 1.848, whose power −6 ≈ 0.0251.
        // Then 1 − 1/1.0251 ≈ 0.0245.
        Assert.Equal(1 - 1 / (1 + Mathf.Pow(2.718f * 0.68f, -6)), Scores()[UtilityState.STATE.AVOID_SHELL], 4);
    }

    private class Close : IEqualityComparer<(float, float)>
    {
        /// <summary>
        /// Each item may differ by less than 1e-4.
        /// </summary>
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 1e-4 && System.Math.Abs(a.Item2 - b.Item2) < 1e-4;
        /// <summary>
        /// A constant hash sends every comparison to Equals.
        /// </summary>
        public int GetHashCode((float, float) v) => 0;
    }

    [Fact]
    public void GraphLinksGoOneWayForUniBothWaysForBiAndNotForUnknownWaypoints()
    {
        new Play(7).Run("frames 1");
        Graph graph = Play.Get<WPManager>().graph;
        GameObject[] wps = Play.Get<WPManager>().waypoints;
        // This assumes graph.nodes and waypoints share the same order. Two waypoints are linked
        // when an edge from node a ends at waypoint b.
        bool Linked(int a, int b) => graph.nodes[a].edgelist.Exists(e => e.endNode.getId() == wps[b]);
        Assert.True(Linked(0, 1) && Linked(1, 0));
        Assert.True(Linked(2, 3) && !Linked(3, 2));
        int edges = graph.edges.Count;
        graph.AddEdge(wps[0], new GameObject("Elsewhere"));
        // An edge to an object that is not a waypoint is not added.
        Assert.Equal(edges, graph.edges.Count);
    }
}

/*
 * Plays scene 2 (the level) and scene 5 (the boss) through typed commands. It covers driving and
 * turret controls, shooting, damage and game over, pick-ups, stage completion, pause, spawn timing
 * and the boss. Each test builds a new Play, which resets difficulty, the stored high score and
 * the random seed. It reads results from scene objects, private fields and printed lines such as
 * "sound Shot".
 */
using System.Collections.Generic;
using System.Reflection;
using telrira.store;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Counts the icons that are switched on themselves, such as hearts or stars, whatever their
    /// parents' state.
    /// </summary>
    private static int Active(GameObject[] icons) => System.Array.FindAll(icons, i => i.activeSelf).Length;

    /// <summary>
    /// Counts the printed lines equal to line by removing each "line\n" and comparing how many
    /// parts the split gives. For example, "sound Shot\nsound Shot\nx\n" splits into 4 parts and
    /// "x\n" into 2, giving 2.
    /// </summary>
    private static int Count(string said, string line) => said.Split('\n').Length - said.Replace(line + "\n", "").Split('\n').Length;

    [Fact]
    public void StickAndTankControlsDriveThePlayerAndTheCameraFollows()
    {
        // Holding right for 30 frames should move the player 3.5 units. That is 7 units a second,
        // the standard speed asserted later, at 60 frames a second.
        var play = new Play(2).Run("frames 1", "move 1 0", "frames 30", "move 0 0", "frames 5");
        Transform player = Play.Find("Player").transform;
        Assert.Equal(3.5f, player.position.x, 2);
        // The body has turned to face positive x, a yaw of about 90 degrees.
        Assert.True(player.eulerAngles.y > 80 && player.eulerAngles.y < 91);
        // The camera keeps a fixed offset of 60 up and 5 back from the player.
        Assert.Equal(player.position + new Vector3(0, 60, -5), Play.Find("Main Camera").transform.position);

        float yaw = player.eulerAngles.y;
        play.Run("press RotateClockwise", "frames 20", "release RotateClockwise", "frames 5");
        Assert.Equal(yaw + 45, player.eulerAngles.y, 1);

        Vector3 at = player.position;
        // MoveForward is pressed twice. The expected distance is still 31 frames at 7 units a
        // second, about 3.62, so a repeated press must not add speed.
        play.Run("press MoveForward", "press MoveForward", "frames 30", "release MoveForward", "frames 10");
        Assert.Equal(31 * 7 / 60f, Vector3.Distance(at, player.position), 2);
        Assert.True(Vector3.Angle(player.position - at, player.forward) < 1);

        Transform turret = player.Find("Turret");
        play.Run("press RotateCanonAnticlockwise", "frames 20", "release RotateCanonAnticlockwise", "frames 5");
        // The turret turns 45 degrees away from the hull, to the left, which lowers its yaw by 45.
        Assert.Equal(45, Vector3.Angle(turret.forward, player.forward), 1);
        Assert.Equal(player.eulerAngles.y - 45, turret.eulerAngles.y, 1);
    }

    [Fact]
    public void ShotsHaveACooldownCostEnemiesAPointKillThemAtZeroAndExplodeOnObstacles()
    {
        var play = new Play(2).Run("frames 1");
        SpawnerManager spawner = Play.Get<SpawnerManager>();
        // A TankBoy 5 units straight ahead is in the line of fire.
        TankBoy tankBoy = Object.Instantiate(spawner.tankBoyPrefab, new Vector3(0, 0, 5), Quaternion.identity);
        play.Said();
        // Only one shot may come from a press, release and press in the same step, because the
        // cooldown is still running.
        play.Run("press Shoot", "release Shoot", "press Shoot");
        Assert.Equal(1, Count(play.Said(), "sound Shot"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Shell"));
        play.Run("frames 5");
        Assert.Contains("sound Explosion", play.Said());
        // One hit destroys the TankBoy.
        Assert.True(tankBoy == null);
        Assert.NotNull(Play.Find("Explosion(Clone)"));

        // 31 frames outlast the 0.5 second cooldown, 30 frames at the standard rate, so the next
        // press fires.
        play.Run("frames 31");
        Max max = Object.Instantiate(spawner.maxPrefab, new Vector3(0, 0, 5), Quaternion.identity);
        play.Run("press Shoot", "frames 5");
        // A Max survives one hit with 1 hit point left.
        Assert.Equal(1, max.GetHP());
        Assert.True(max != null);

        play = new Play(2).Run("frames 1");
        play.Said();
        // Shooting while paused makes no shot. After unpausing, holding Shoot for 31 frames must
        // still give only one shot, so holding does not repeat fire.
        play.Run("press Pause", "press Shoot", "release Shoot", "press Pause", "press Shoot", "frames 31", "release Shoot");
        Assert.Equal(1, Count(play.Said(), "sound Shot"));

        // With the turret turned clockwise, the shell flies diagonally. It must blow up on an
        // obstacle within 4 units of (20, 1, 20).
        play = new Play(2).Run("frames 1", "press RotateCanonClockwise", "frames 20", "release RotateCanonClockwise", "press Shoot");
        GameObject shell = Play.Find("Shell(Clone)");
        Assert.True(play.Until(() => shell == null, 150));
        Assert.True(Vector3.Distance(Play.Find("Explosion(Clone)").transform.position, new Vector3(20, 1, 20)) < 4);
    }

    [Fact]
    public void HitsTakeHeartsAndAtZeroTheGameOverScreenShowsTheScoreRestartsOrExits()
    {
        // Hard difficulty with seed 1 brings enemy fire to the player soon enough for the limits
        // below.
        var play = new Play(2, 1, DifficultyLevel.Hard).Run("move 1 0", "frames 45", "move 0 0");
        HUD hud = Play.Get<HUD>();
        float score = hud.scoreValue;
        Assert.True(score > 0);
        Player player = Play.Get<Player>();
        // The limit is at most 30 seconds, 1800 frames, for the first hit.
        Assert.True(play.Until(() => player.GetHP() < 3, 1800));
        // The number of hearts shown must match the hit points left.
        Assert.Equal((int)player.GetHP(), Active(hud.healthPoints));
        Assert.True(play.Until(() => !player.IsAlive(), 3600));
        // One more frame lets the game over screen appear.
        play.Run("frames 1");
        Assert.NotNull(Play.Find("HUDManager/GameOverHUD"));
        Assert.Equal($"Score: {score:0}", Play.Text("HUDManager/GameOverHUD/Text_Score"));
        Assert.Equal("Button_Restart", Play.Selected.name);

        play.Said();
        play.Run("click Button_Restart", "frames 2");
        Assert.Contains("scene 2", play.Said());
        // Restart loads scene 2 again, so the Player is looked up anew. The old reference belongs
        // to the scene that was unloaded.
        player = Play.Get<Player>();
        Assert.Equal(3, player.GetHP());
        Assert.True(play.Until(() => !player.IsAlive(), 3600));
        play.Run("click Button_Back", "frames 1");
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void PickUpsAddScoreGiveAHeartBackAndBoostSpeedAndFireRateForAWhile()
    {
        var play = new Play(2, 1, DifficultyLevel.Easy).Run("frames 1");
        Player player = Play.Get<Player>();
        HUD hud = Play.Get<HUD>();
        // Driving down for 35 frames collects the speed boost, which doubles the speed from 7 to
        // 14.
        play.Run("move 0 -1", "frames 35", "move 0 0", "frames 1");
        Assert.Equal(14, player.GetMovementSpeed());
        Assert.True(hud.speedBoost.activeSelf);

        play.Run("move 1 0", "frames 20", "move 0 0", "frames 1");
        // The fire boost halves the time between shots, from 0.5 to 0.25 seconds.
        Assert.Equal(0.25f, player.GetShootingSpeed());
        Assert.True(hud.shootBoost.activeSelf);

        float time = Time.time;
        play.Run("move 0 1", "frames 30", "move 0 0", "frames 1");
        // The coin is worth 10 points for each second left of 60 at pickup. The range uses the
        // times before and after collecting, so it brackets the pickup moment.
        Assert.InRange(hud.scoreValue, (60 - Time.time) * 10, (60 - time) * 10);

        // This runs until half a second before 5 seconds after time. For example, time 1.2 and now
        // 1.8 give 4.4 * 60 - 30 = 264 frames. Both boosts must still be on then and off 30 frames
        // later.
        play.Run("frames " + (int)((time + 5 - Time.time) * 60 - 30));
        Assert.True(hud.speedBoost.activeSelf);
        play.Run("frames 30");
        Assert.False(hud.speedBoost.activeSelf || hud.shootBoost.activeSelf);
        Assert.Equal(7, player.GetMovementSpeed());
        Assert.Equal(0.5f, player.GetShootingSpeed());

        Collectables coin = Play.Find("Coin").GetComponent<Collectables>();
        // Setting the coin's private elapsedTime to 360 puts it far past 60 seconds. Collecting it
        // then leaves the score unchanged.
        typeof(Collectables).GetField("elapsedTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(coin, 360f);
        play.Run("frames 1");
        float score = hud.scoreValue;
        coin.Collect();
        Assert.Equal(score, hud.scoreValue);

        play = new Play(2, 1, DifficultyLevel.Easy);
        player = Play.Get<Player>();
        // The test waits, at most a minute, until an enemy has taken one heart.
        Assert.True(play.Until(() => player.GetHP() == 2, 3600));
        GameObject heart = Play.Find("Heart");
        float before = 0;
        play.Run("move -1 0");
        // before is updated every frame while the heart still exists. It therefore holds the hit
        // points just before pickup, even if a hit lands meanwhile.
        Assert.True(play.Until(() => { if (heart) before = player.GetHP(); return heart == null; }, 60));
        Assert.Equal(before + 1, player.GetHP());
        Assert.Equal(before + 1, Active(Play.Get<HUD>().healthPoints));
    }

    [Fact]
    public void TheThirdStarCompletesTheStageWithTheHighScoreAndStarsAndBackGoesToTheMap()
    {
        // Driving up for 270 frames collects the third star, which completes the stage.
        var play = new Play(2).Run("move 0 1", "frames 270", "move 0 0", "frames 1");
        Assert.NotNull(Play.Find("HUDManager/CompleteStageHUD"));
        Assert.Null(Play.Find("HUDManager/HUD"));
        Assert.Equal(3, Play.Get<HUDManager>().hud.nFlags);
        float score = Play.Get<HUDManager>().hud.scoreValue;
        Assert.Equal($"High Score: {score:0}", Play.Text("HUDManager/CompleteStageHUD/Text_HighScore"));
        CompleteStageHUD complete = Play.Get<CompleteStageHUD>();
        // Scores above 20000 earn three stars, above 10000 two, and otherwise one.
        Assert.Equal(score > 20000 ? 3 : score > 10000 ? 2 : 1, Active(complete.stars));
        play.Run("click Button_Back", "frames 1");
        Assert.Equal(1, Play.Scene);

        // The same Play is reused, so the high score is kept. An equal score does not beat it, the
        // high score text stays inactive, and GameObject.Find cannot see it.
        play.Run("scene 2", "move 0 1", "frames 270", "move 0 0", "frames 1");
        Assert.Null(Play.Find("HUDManager/CompleteStageHUD/Text_HighScore"));
        Assert.Equal($"Score: {score:0}", Play.Text("HUDManager/CompleteStageHUD/Text_Score"));
    }

    [Fact]
    public void PauseShowsTheScoreStopsTimeAndResumingBringsTheHudBack()
    {
        // 75 frames of driving up collect the first star, which the check at 308 counts.
        var play = new Play(2).Run("move 0 1", "frames 75", "move 0 0", "frames 1");
        HUD hud = Play.Get<HUD>();
        float score = hud.scoreValue;
        Transform player = Play.Find("Player").transform;
        play.Run("press Pause", "frames 1");
        Assert.NotNull(Play.Find("HUDManager/PauseHUD"));
        Assert.Equal($"Score: {score:0}", Play.Text("HUDManager/PauseHUD/Text_Score"));
        Assert.Equal(0, Time.timeScale);
        (Vector3 at, float time) = (player.position, Time.time);
        // With timeScale at 0, input neither moves the player nor advances Time.time.
        play.Run("press MoveForward", "frames 30", "release MoveForward");
        Assert.Equal((at, time), (player.position, Time.time));

        play.Run("click Button_Resume", "frames 1");
        Assert.Null(Play.Find("HUDManager/PauseHUD"));
        Assert.True(hud.gameObject.activeSelf);
        // After resuming, the score, the star count, three hearts and normal time are all
        // unchanged.
        Assert.Equal((score, 1, 3, 1f), (hud.scoreValue, hud.nFlags, Active(hud.healthPoints), Time.timeScale));
        Assert.True(hud.flags[0].activeSelf);

        play.Run("press Pause", "click Button_Menu", "frames 1");
        // Leaving to the menu from pause must restore timeScale to 1.
        Assert.Equal((1, 1f), (Play.Scene, Time.timeScale));
        play = new Play(2).Run("press Pause", "click Button_Quit");
        Assert.True(play.Quit);
    }

    [Fact]
    public void SpawnerSendsTheFirstWaveASecondApartThenOneEachIntervalOfTheDifficulty()
    {
        // On Easy, 50 seconds of frames are watched. Each Enemy-tagged object is recorded once, at
        // the time it first appears.
        var play = new Play(2, 1, DifficultyLevel.Easy);
        var seen = new HashSet<GameObject>();
        var times = new List<float>();
        for (int frame = 0; frame < 50 * 60; frame++)
        {
            play.Run("frames 1");
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
                if (seen.Add(enemy))
                {
                    times.Add(Time.time);
                    // Easy never spawns Grit or Sonja.
                    Assert.False(enemy.GetComponent<Grit>() || enemy.GetComponent<Sonja>());
                }
        }
        Assert.Equal(4, times.Count);
        // The first wave of three arrives about a second apart. The fourth comes 45 seconds after
        // the third: 3.05 + 45 = 48.05, against 48.07 here with frame steps.
        Assert.Equal(new[] { 1.02f, 2.03f, 3.05f, 48.07f }, times.ConvertAll(t => (float)System.Math.Round(t, 2)));
    }

    [Fact]
    public void BossPatrolsAimsAndFiresAndTheStarsShowOnceNoEnemyIsLeft()
    {
        // Scene 5 holds the boss and, until the boss dies, no star.
        var play = new Play(5).Run("frames 1");
        Boss1 boss = Play.Get<Boss1>();
        Transform player = Play.Find("Player").transform;
        Assert.Empty(GameObject.FindGameObjectsWithTag("Star"));
        Vector3 start = boss.transform.position;
        play.Said();
        play.Run("frames 60");
        Assert.True(Vector3.Distance(start, boss.transform.position) > 1);
        Vector3 aim = player.position - boss.turret.transform.position;
        // Only the horizontal part of the aim is compared, because the turret turns about the
        // vertical axis.
        Assert.True(Vector3.Angle(new Vector3(aim.x, 0, aim.z), boss.turret.transform.forward) < 5);
        Assert.Contains("sound Shot", play.Said());
        Assert.NotNull(Play.Find("Shell(Clone)"));

        // Boss1 keeps its current utility state in a private field. A change of reference shows it
        // has left the state it started in.
        FieldInfo state = typeof(Boss1).GetField("currentUtilityState", BindingFlags.NonPublic | BindingFlags.Instance);
        object patrol = state.GetValue(boss);
        Assert.True(play.Until(() => state.GetValue(boss) != patrol, 3000));

        // Five hits kill the boss. Two frames let it be destroyed and the three stars appear.
        for (int i = 0; i < 5; i++) boss.GettingHit();
        play.Run("frames 2");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Star").Length);
    }
}

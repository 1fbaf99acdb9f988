using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>Reaches the tank's protected speed steps.</summary>
    private class Tank : BaseTank
    {
        public void Half() { HalfMovementSpeed(); HalfShootingSpeed(); }
        public void Standard() { StandardMovementSpeed(); StandardShootingSpeed(); }
        public void Double() { DoubleMovementSpeed(); DoubleShootingSpeed(); }
    }

    [Fact]
    public void SpeedAndFireRateStepOneMultiplierAtATimeAndStandardKeepsTheBase()
    {
        new Play(0);
        Tank tank = new GameObject("Tank").AddComponent<Tank>();
        tank.movementSpeed = BaseTank.MovementSpeed.Medium;
        tank.shootingSpeed = BaseTank.ShootingSpeed.Medium;
        Assert.Equal(7f, tank.GetMovementSpeed());
        Assert.Equal(0.5f, tank.GetShootingSpeed());

        tank.Double();
        Assert.Equal(14f, tank.GetMovementSpeed());
        Assert.Equal(0.25f, tank.GetShootingSpeed());
        tank.Double();
        Assert.Equal(BaseTank.MovementSpeed.DoubleMedium, tank.movementSpeed);

        tank.Half();
        Assert.Equal(BaseTank.MovementSpeed.Medium, tank.movementSpeed);
        tank.Half();
        tank.Half();
        Assert.Equal(3.5f, tank.GetMovementSpeed());
        Assert.Equal(1f, tank.GetShootingSpeed());

        tank.Standard();
        Assert.Equal(BaseTank.MovementSpeed.Medium, tank.movementSpeed);
        Assert.Equal(BaseTank.ShootingSpeed.Medium, tank.shootingSpeed);
        tank.movementSpeed = BaseTank.MovementSpeed.DoubleHigh;
        tank.Standard();
        Assert.Equal(10f, tank.GetMovementSpeed());
    }

    [Fact]
    public void CompleteScreenShowsOneToThreeStarsByScoreAndTheHighScoreOnlyWhenBeaten()
    {
        new Play(2);
        CompleteStageHUD complete = Play.Get<HUDManager>().completeStageHud;
        foreach ((float score, int stars) in new[] { (0f, 1), (10000f, 1), (10001f, 2), (20000f, 2), (20001f, 3) })
        {
            complete.Init(score);
            Assert.Equal(stars, System.Array.FindAll(complete.stars, s => s.activeSelf).Length);
            Assert.Equal(3 - stars, System.Array.FindAll(complete.emptyStars, s => s.activeSelf).Length);
        }
        Assert.True(complete.highscore.gameObject.activeSelf);
        complete.Init(500);
        Assert.False(complete.highscore.gameObject.activeSelf);
        Assert.True(complete.score.gameObject.activeSelf);
    }
}

/*
 * Sets the static Worldmap.State to L1 before each session starts, then drives the panzer with
 * move commands and checks state, transition, bubble text and "PanzerCTR" position. State is a
 * static on the store's Worldmap, so it carries across scenes. It would also carry between tests,
 * which is why OnTheMap resets it first. Confirm opens a load panel that blocks driving, and
 * Return goes to scene 0.
 */
using telrira.wm;
using UnityPlayer;
using Xunit;
using Worldmap = telrira.store.Worldmap;

public class WorldmapTests
{
    /// <summary>
    /// Resetting State before creating Play stops tests from depending on where earlier tests left
    /// the panzer.
    /// </summary>
    private static Play OnTheMap()
    {
        Worldmap.State = States.L1;
        return new Play(1).Run("frames 2");
    }

    /// <summary>
    /// The direction is held for one frame and released, followed by 62 frames, matching the 1 + 61
    /// frames the first test shows a trip needs.
    /// </summary>
    private static Play Drive(Play play, int direction) => play.Run("move " + direction, "frames 1", "move 0", "frames 62");

    /// <summary>
    /// This is null when the bubble object is absent, as it is during a transition.
    /// </summary>
    private static string Bubble => Play.Find("/Bubble/Text")?.GetComponent<TMPro.TMP_Text>().text;

    [Fact]
    public void MovingDrivesThePanzerThroughTheLevelsAndTheBubbleShowsEach()
    {
        var play = OnTheMap();
        Assert.Equal("1", Bubble);
        play.Run("move 1", "frames 1", "move 0", "frames 1");
        Assert.Equal(Transitions.L1L2, Worldmap.transition);
        Assert.Null(Bubble);

        play.Run("frames 61");
        Assert.Equal((States.L2, Transitions.S, "2"), (Worldmap.State, Worldmap.transition, Bubble));
        Assert.Equal(BuildList.LevelMarkers[1], Play.Find("/PanzerCTR").transform.position);
        Drive(play, 1);
        Assert.Equal((States.L3, "3"), (Worldmap.State, Bubble));
        Drive(play, 1);
        Assert.Equal((States.LB, "Boss"), (Worldmap.State, Bubble));
        // Driving past the boss level leaves the state at LB.
        Drive(play, 1);
        Assert.Equal(States.LB, Worldmap.State);
        Drive(play, -1);
        Drive(play, -1);
        Drive(play, -1);
        Assert.Equal((States.L1, "1"), (Worldmap.State, Bubble));
        // Driving back from L1 keeps the state at L1.
        Drive(play, -1);
        Assert.Equal(States.L1, Worldmap.State);
    }

    [Fact]
    public void ComingBackToTheMapPutsThePanzerOnTheLastLevel()
    {
        // Return leads to scene 0, and Play then Yes reopens the map with the panzer still on L2,
        // because the static state survived the scene change.
        var play = Drive(OnTheMap(), 1).Run("press Return", "frames 1");
        Assert.Equal(0, Play.Scene);
        play.Run("click TextTMP_Play", "click TextTMP_Yes", "frames 3");
        Assert.Equal(1, Play.Scene);
        Assert.Equal((States.L2, "2"), (Worldmap.State, Bubble));
        Assert.Equal(BuildList.LevelMarkers[1], Play.Find("/PanzerCTR").transform.position);
    }

    [Fact]
    public void ConfirmOpensTheLoadPanelWhichStopsThePanzerNoClosesItAndYesLoadsTheLevel()
    {
        var play = OnTheMap().Run("press Confirm", "frames 1", "release Confirm");
        Assert.NotNull(Play.Find("/Canvas/Panel_Load"));
        // Yes starts selected, so a bare confirm would load the level.
        Assert.Equal("TextTMP_Yes", Play.Selected.name);
        // While the panel is open, driving neither changes the level nor starts a transition.
        Drive(play, 1);
        Assert.Equal((States.L1, Transitions.S), (Worldmap.State, Worldmap.transition));

        play.Run("click TextTMP_No", "frames 1");
        Assert.Null(Play.Find("/Canvas/Panel_Load"));
        Drive(play, 1);
        Assert.Equal(States.L2, Worldmap.State);

        play.Run("press Confirm", "frames 1", "release Confirm", "click TextTMP_Yes", "frames 1");
        Assert.Equal((int)Scenes.L2, Play.Scene);
    }

    [Fact]
    public void ReturnGoesBackToTheMainMenu()
    {
        OnTheMap().Run("press Return", "frames 1");
        Assert.Equal(0, Play.Scene);
    }
}

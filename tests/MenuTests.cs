/*
 * Drives the main menu (scene 0), the loading scene (6) and animated lights through Play commands.
 * It checks focus, highlight, popups, stored options, sounds and scene changes. Focus is read from
 * the EventSystem's selected object. Glow is read from the Glow keyword on a TextMeshPro text's
 * shared material. Printed lines such as "sound Select" or "fullscreen False" show side effects.
 */
using telrira.store;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensWithPlaySelectedAndGlowingAndTheGlowFollowsTheSelection()
    {
        var play = new Play(0);
        // On opening, the Play entry is the selected object.
        Assert.Equal("TextTMP_Play", Play.Selected.name);
        Assert.True(Play.Glows("Canvas/Panel_Main/TextTMP_Play"));

        play.Run("select TextTMP_Credits");
        Assert.False(Play.Glows("Canvas/Panel_Main/TextTMP_Play"));
        Assert.True(Play.Glows("Canvas/Panel_Main/TextTMP_Credits"));
    }

    [Fact]
    public void PlayPopupNoGivesFocusBackToPlayAndYesLoadsTheWorldMap()
    {
        // Options is selected before Play is clicked. Closing with No must return focus to Play,
        // not to Options.
        var play = new Play(0).Run("select TextTMP_Options", "click TextTMP_Play");
        Assert.NotNull(Play.Find("Canvas/Panel_Popouts/Pop_Play"));
        Assert.Null(Play.Find("Canvas/Panel_Main"));

        play.Run("click TextTMP_No");
        Assert.Null(Play.Find("Canvas/Panel_Popouts/Pop_Play"));
        Assert.Equal("TextTMP_Play", Play.Selected.name);
        Assert.True(Play.Glows("Canvas/Panel_Main/TextTMP_Play"));
        Assert.False(Play.Glows("Canvas/Panel_Main/TextTMP_Options"));

        play.Run("click TextTMP_Play", "click TextTMP_Yes");
        // Yes does not change the scene at once. The world map, scene 1, is active only after the
        // next frame.
        Assert.Equal(0, Play.Scene);
        play.Run("frames 1");
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void OptionsStoreAndApplyFullscreenAndTheDifficultyReachesTheSpawner()
    {
        // Difficulty option index 2 is Hard. Turning the toggle off prints the new fullscreen
        // value and stores it.
        var play = new Play(0).Run("click TextTMP_Options", "toggle Toggle_Fullscreen", "choose Dropdown_Difficulty 2");
        Assert.Contains("fullscreen False", play.Said());
        Assert.False(Build.IsFullscreen);
        Assert.False(Screen.fullScreen);
        Assert.Equal(DifficultyLevel.Hard, LevelSettings.Difficulty);

        play.Run("click TextTMP_Okay", "click TextTMP_Options");
        // Reopening the options shows the stored state, with the toggle still off.
        Assert.False(Play.Find("Canvas/Panel_Popouts/Pop_Options/AnimGRP_Fullscreen/Toggle_Fullscreen").GetComponent<UnityEngine.UI.Toggle>().isOn);
        play.Run("click Toggle_Fullscreen");
        Assert.Contains("fullscreen True", play.Said());

        // The spawner in the level reads the chosen difficulty through its private difficultyLevel
        // field. This shows the setting carries across scene loads.
        play.Run("scene 2");
        object difficulty = typeof(SpawnerManager).GetField("difficultyLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(Play.Get<SpawnerManager>());
        Assert.Equal(DifficultyLevel.Hard, difficulty);
    }

    [Fact]
    public void TrailerLinkOpensTheTrailerAndOkayClosesIt()
    {
        var play = new Play(0).Run("click TextTMP_Trailer", "click ButtonTMP_URL");
        // A printed url line shows the trailer link was opened.
        Assert.Contains("url https://youtu.be/example-trailer", play.Said());
        play.Run("click TextTMP_Okay");
        Assert.Null(Play.Find("Canvas/Panel_Popouts/Pop_Trailer"));
        // Closing the popup returns focus to the entry that opened it.
        Assert.Equal("TextTMP_Trailer", Play.Selected.name);
    }

    [Fact]
    public void CreditsOkayClosesThem()
    {
        var play = new Play(0).Run("click TextTMP_Credits");
        Assert.NotNull(Play.Find("Canvas/Panel_Popouts/Pop_Credits"));
        play.Run("click TextTMP_Okay");
        Assert.Null(Play.Find("Canvas/Panel_Popouts/Pop_Credits"));
        Assert.NotNull(Play.Find("Canvas/Panel_Main"));
    }

    [Fact]
    public void QuitYesPlaysTheExitSoundAndQuitsAndCancelCloses()
    {
        var play = new Play(0).Run("click TextTMP_Quit", "click TextTMP_Cancel");
        Assert.Null(Play.Find("Canvas/Panel_Popouts/Pop_Quit"));
        Assert.Equal("TextTMP_Quit", Play.Selected.name);

        play.Said();
        play.Run("click TextTMP_Quit", "select TextTMP_Yes", "click", "frames 1");
        // Carriage returns are stripped so the exact output matches whatever line ending is
        // printed. Yes must play the exit sound and then quit.
        Assert.Equal("sound Exit\nquit\n", play.Said().Replace("\r", ""));
        Assert.True(play.Quit);
    }

    [Fact]
    public void FirstSelectionAfterOpeningIsSilentAndLaterOnesPlayTheSelectSound()
    {
        var play = new Play(0);
        // Each popup is listed with the entry that opens it, a command that moves the selection
        // inside it, and the command that closes it. Credits moves nothing, so its select command
        // is empty.
        var popups = new[]
        {
            ("TextTMP_Play", "select TextTMP_No", "click TextTMP_No"), ("TextTMP_Options", "select Dropdown_Difficulty", "click TextTMP_Okay"),
            ("TextTMP_Trailer", "select TextTMP_Okay", "click TextTMP_Okay"), ("TextTMP_Credits", "", "click TextTMP_Okay"),
            ("TextTMP_Quit", "select TextTMP_Yes", "click TextTMP_Cancel")
        };
        // Two rounds show the first-selection silence holds again on every reopening.
        for (int round = 0; round < 2; round++)
            foreach ((string entry, string select, string close) in popups)
            {
                play.Run("click " + entry);
                Assert.DoesNotContain("sound", play.Said());
                play.Run(select, close);
                // Opening is silent. After that, moving the selection plays Select, while the Quit
                // popup must start with the exit sound. An empty prefix makes the Credits check
                // pass on any output.
                Assert.StartsWith(entry == "TextTMP_Quit" ? "sound Exit" : select == "" ? "" : "sound Select", play.Said());
            }
    }

    [Fact]
    public void LoadingScreenLoadsTheWorldMapByItself()
    {
        var play = new Play(6);
        Assert.Equal(6, Play.Scene);
        // The loading scene switches to the world map after one frame with no input.
        play.Run("frames 1");
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void AnimatedLightsTurnOverTime()
    {
        // Every listed light must turn by more than 0.1 degrees, summed over its Euler angles,
        // within 30 frames.
        foreach ((int scene, string light) in new[] { (0, "Directional Light"), (0, "Map Light"), (1, "Directional Light"), (2, "Directional Light") })
        {
            var play = new Play(scene);
            Vector3 before = Play.Find(light).transform.eulerAngles;
            play.Run("frames 30");
            Assert.True((Play.Find(light).transform.eulerAngles - before).magnitude > 0.1f, light + " in scene " + scene);
        }

        foreach ((int scene, string light) in new[] { (0, "Map Light"), (1, "Directional Light") })
        {
            var play = new Play(scene);
            Transform sway = Play.Find(light).transform;
            Vector3 start = sway.forward;
            float widest = 0;
            // 600 frames, ten seconds, track the widest angle the light's forward direction moves
            // from where it started. It must sway by 10 to about 18 degrees.
            for (int i = 0; i < 600; i++)
            {
                play.Run("frames 1");
                widest = System.Math.Max(widest, Vector3.Angle(start, sway.forward));
            }
            Assert.InRange(widest, 10f, 18.1f);
        }
    }
}

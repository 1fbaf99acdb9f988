// Stand-in for the main menu scene (0) and the loading screen scene (6), as their scripts
// (telrira.menu) look them up.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using telrira.menu;

namespace UnityPlayer
{
    public static partial class BuildList
    {
        private static void MainMenu()
        {
            GameObject canvas = Obj("Canvas");
            GameObject panelMain = Obj("Panel_Main", canvas);
            Main main = panelMain.AddComponent<Main>();
            main.TMPPlay = MainEntry("TextTMP_Play", panelMain, "Play", main, main.OnClick_Play);
            main.TMPOptions = MainEntry("TextTMP_Options", panelMain, "Options", main, main.OnClick_Options);
            main.TMPTrailer = MainEntry("TextTMP_Trailer", panelMain, "Trailer", main, main.OnClick_Trailer);
            main.TMPCredits = MainEntry("TextTMP_Credits", panelMain, "Credits", main, main.OnClick_Credits);
            main.TMPQuit = MainEntry("TextTMP_Quit", panelMain, "Quit", main, main.OnClick_Quit);
            main.select = main.TMPPlay.gameObject;

            GameObject popouts = Obj("Panel_Popouts", canvas);

            GameObject popPlay = Obj("Pop_Play", popouts);
            Play play = popPlay.AddComponent<Play>();
            play.sceneBuildIndex = 1;
            play.TMPYes = TextButton("TextTMP_Yes", popPlay, "Yes", play.OnClick_Yes, play.OnSelect, play.GlowDeselect);
            play.TMPNo = TextButton("TextTMP_No", popPlay, "No", play.OnClick_No, play.OnSelect, play.GlowDeselect);
            play.select = play.TMPYes.gameObject;

            GameObject popOptions = Obj("Pop_Options", popouts);
            Options options = popOptions.AddComponent<Options>();
            GameObject fullscreen = Obj("AnimGRP_Fullscreen", popOptions);
            options.TMPFullscreen = Text<TextMeshProUGUI>(fullscreen, "Fullscreen");
            Toggle toggle = Selectable<Toggle>("Toggle_Fullscreen", fullscreen, options.OnSelect, options.GlowDeselect);
            toggle.onValueChanged.AddListener(options.Toggle_Fullscreen);
            GameObject difficulty = Obj("AnimGRP_Difficulty", popOptions);
            options.TMPDifficulty = Text<TextMeshProUGUI>(difficulty, "Difficulty");
            TMP_Dropdown dropdown = Selectable<TMP_Dropdown>("Dropdown_Difficulty", difficulty, options.OnSelect, options.GlowDeselect);
            foreach (string item in new[] { "Easy", "Medium", "Hard" }) dropdown.options.Add(new TMP_Dropdown.OptionData(item));
            dropdown.value = 1;
            dropdown.onValueChanged.AddListener(options.Select_Difficulty);
            options.TMPOkay = TextButton("TextTMP_Okay", popOptions, "Okay", options.OnClick_Okay, options.OnSelect, options.GlowDeselect);
            options.select = toggle.gameObject;

            GameObject popTrailer = Obj("Pop_Trailer", popouts);
            Trailer trailer = popTrailer.AddComponent<Trailer>();
            trailer.TMPURL = TextButton("ButtonTMP_URL", popTrailer, "Watch the trailer", trailer.OnPress_YouTube, trailer.OnSelect, trailer.GlowDeselect);
            trailer.TMPOkay = TextButton("TextTMP_Okay", popTrailer, "Okay", trailer.OnClick_Okay, trailer.OnSelect, trailer.GlowDeselect);
            trailer.select = trailer.TMPURL.gameObject;

            GameObject popCredits = Obj("Pop_Credits", popouts);
            Credits credits = popCredits.AddComponent<Credits>();
            credits.TMPOkay = TextButton("TextTMP_Okay", popCredits, "Okay", credits.OnClick_Okay, credits.OnSelect, credits.GlowDeselect);
            credits.select = credits.TMPOkay.gameObject;

            GameObject popQuit = Obj("Pop_Quit", popouts);
            Quit quit = popQuit.AddComponent<Quit>();
            quit.TMPYes = TextButton("TextTMP_Yes", popQuit, "Yes", quit.OnClick_Yes, quit.OnSelect_Yes, quit.GlowDeselect);
            quit.TMPCancel = TextButton("TextTMP_Cancel", popQuit, "Cancel", quit.OnClick_Cancel, quit.OnSelect_No, quit.GlowDeselect);
            quit.select = quit.TMPCancel.gameObject;

            foreach (GameObject pop in new[] { popPlay, popOptions, popTrailer, popCredits, popQuit }) pop.SetActive(false);

            GameObject audio = Obj("Audio");
            GameObject fx = Obj("FX", audio);
            Sound("Select", fx);
            Sound("Exit", fx);

            Obj("Directional Light", null, new Vector3(0, 10, 0)).AddComponent<LivingDayLights>();
            Obj("Map Light", null, new Vector3(0, 10, 0)).AddComponent<MapDLight>();
            EventSystem();
        }

        /// <summary>A main menu entry: its highlight animator, and select / deselect wired to the glow.</summary>
        private static TextMeshProUGUI MainEntry(string name, GameObject panel, string text, Main main, UnityEngine.Events.UnityAction click)
        {
            TextMeshProUGUI entry = TextButton(name, panel, text, click, main.GlowSelect, main.GlowDeselect);
            entry.gameObject.AddComponent<Animator>();
            return entry;
        }

        private static void LoadingScreen()
        {
            Obj("SceneLoading").AddComponent<SceneLoading>().sceneBuildIndex = 1;
        }
    }
}

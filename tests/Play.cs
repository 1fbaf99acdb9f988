using System.IO;
using telrira.store;
using UnityEngine;
using UnityPlayer;
using Xunit;

// The engine stand-in is one process-wide player, as Unity is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game through the Player stand-in: a seeded start, a scene, typed commands.</summary>
public sealed class Play
{
    private readonly StringWriter output = new StringWriter();
    private readonly Session session;

    public Play(int scene, int seed = 1, DifficultyLevel difficulty = DifficultyLevel.Medium)
    {
        LevelSettings.InitDifficulty(difficulty);
        // A new start: the high score kept for the life of the process begins at zero.
        typeof(CompleteStageHUD).GetField("highscoreValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0f);
        UnityEngine.Random.InitState(seed);
        session = new Session(output);
        if (scene != 0) Run("scene " + scene);
    }

    public Play Run(params string[] commands)
    {
        session.Run(commands);
        return this;
    }

    /// <summary>Everything printed so far, and forgets it.</summary>
    public string Said()
    {
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    public bool Quit => session.Quit;

    /// <summary>Runs frames until the condition holds, at most the given number; false if it never did.</summary>
    public bool Until(System.Func<bool> condition, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            if (condition()) return true;
            Run("frames 1");
        }
        return condition();
    }

    public static GameObject Find(string path) => GameObject.Find(path);

    public static T Get<T>() where T : Object => Object.FindObjectOfType<T>();

    public static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

    public static GameObject Selected => UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

    public static bool Glows(string path) =>
        Find(path).GetComponent<TMPro.TMP_Text>().fontSharedMaterial.IsKeywordEnabled(TMPro.ShaderUtilities.Keyword_Glow);

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;
}

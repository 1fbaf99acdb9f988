using System.IO;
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

    public Play(int scene, int seed = 1)
    {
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

    public static GameObject Find(string path) => GameObject.Find(path);

    public static T Get<T>() where T : Object => Object.FindObjectOfType<T>();
}

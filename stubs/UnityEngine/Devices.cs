// Stand-in for Unity's time, screen, application, audio and rendering components. The devices
// print instead: "sound NAME", "url ADDRESS", "fullscreen True/False" and "quit", a line each.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        internal static bool isFullScreen = true;

        public static bool fullScreen
        {
            get => isFullScreen;
            set { isFullScreen = value; Engine.Log("fullscreen " + value); }
        }
    }

    public static class Application
    {
        /// <summary>Sends OnApplicationQuit to the scene's scripts and ends the player's loop.</summary>
        public static void Quit()
        {
            Engine.Log("quit");
            Engine.quit = true;
            Engine.SendToAll("OnApplicationQuit");
        }

        public static void OpenURL(string url) => Engine.Log("url " + url);
    }

    /// <summary>A sound asset; here only its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { m_Name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Engine.Log("sound " + (clip ? clip.name : name));

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log("sound " + clip.name);
    }

    public class Material
    {
        private readonly HashSet<string> keywords = new HashSet<string>();

        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    /// <summary>Draws nothing here: a blank placeholder for a mesh or sprite.</summary>
    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Vector2 size;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>A pending scene load; the switch happens at the end of the frame.</summary>
    public class AsyncOperation
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>The build list: one builder a build index, registered by the player.</summary>
        public static System.Action[] scenesInBuild = new System.Action[0];
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenesInBuild.Length || scenesInBuild[sceneBuildIndex] == null)
                Engine.Log("scene " + sceneBuildIndex + " is not in the build");
            else
                Engine.pendingScene = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

        internal static void OnLoaded(int index) => sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single);
    }
}

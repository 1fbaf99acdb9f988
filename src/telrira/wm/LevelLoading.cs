/*
 * Starts an asynchronous load of the level scene that matches the current world-map state, with
 * one scene for each of the four level states.
 */
namespace telrira.wm
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public static class LevelLoading
    {
        public static void Start()
        {
            switch (store.Worldmap.State)
            {
                // Any other state loads nothing and keeps the world map.
                default: break;
                case States.L1: SceneManager.LoadSceneAsync((int)Scenes.L1); break;
                case States.L2: SceneManager.LoadSceneAsync((int)Scenes.L2); break;
                case States.L3: SceneManager.LoadSceneAsync((int)Scenes.L3); break;
                case States.LB: SceneManager.LoadSceneAsync((int)Scenes.LB); break;
            }
        }
    }
}

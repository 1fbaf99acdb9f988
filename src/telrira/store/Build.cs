/*
 * Static store of the chosen fullscreen mode. IsSet becomes true once SetScreen has been called at
 * least once.
 */
using UnityEngine;


namespace telrira.store
{
    public static class Build
    {
        public static bool IsSet { get; private set; } = false;
        public static bool IsFullscreen { get; private set; } = true;

        public static void SetScreen (bool fullscreen)
        {
            IsFullscreen = fullscreen;
            IsSet = true;
        }
    }
}

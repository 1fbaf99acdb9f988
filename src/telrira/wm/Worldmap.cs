using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using telrira.store;


namespace telrira.wm
{
    /// <summary>
    /// Build indices of the scenes loaded from the world map; the world map itself is 1.
    /// </summary>
    public enum Scenes
    {
        MAIN = 0,
        L1 = 2,
        L2 = 3,
        L3 = 4,
        LB = 5
    }

    public enum Menu
    {
        LOAD = 0,
        RETURN = 1
    }

    /// <summary>
    /// Values start at 1 and are ordered, so comparisons such as in MaxStage follow level
    /// progression.
    /// </summary>
    public enum States
    {
        L1 = 1,
        L2 = 2,
        L3 = 3,
        LB = 4
    }

    /// <summary>
    /// Each name reads from-to between neighbouring states; S means none in progress.
    /// </summary>
    public enum Transitions
    {
        S = 0,
        L1L2 = 1,
        L2L1 = 2,
        L2L3 = 3,
        L3L2 = 4,
        L3LB = 5,
        LBL3 = 6
    }
}

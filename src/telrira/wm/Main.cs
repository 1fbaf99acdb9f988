/*
 * Runs Manager.Init when the world map awakes, so its references are ready.
 */
using UnityEngine;

namespace telrira.wm
{
    public class Main : MonoBehaviour
    {
        void Awake()
        {
            Manager.Init();
        }
    }
}

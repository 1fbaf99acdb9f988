/*
 * Holds static references to the tank and the menu panels, found by scene path in Init. Open and
 * Close switch the tank's input off or back on and show or hide the panel for the given menu. Only
 * Menu.LOAD has a panel, so any other menu only toggles input.
 */
using UnityEngine;

namespace telrira.wm
{
    public static class Manager
    {
        public static GameObject panzer;
        public static GameObject canvas;
        public static GameObject panelLoad;
        public static GameObject panelReturn;

        public static void Init()
        {
            // A leading slash finds root objects only.
            panzer = GameObject.Find("/PanzerCTR");
            canvas = GameObject.Find("/Canvas");
            panelLoad = canvas.transform.Find("Panel_Load").gameObject;
            panelReturn = canvas.transform.Find("Panel_Return").gameObject;
        }

        public static void Open(Menu menu, bool overlay = false)
        {
            // A destroyed Unity object compares as false, so a stale reference after a scene
            // reload runs Init again.
            if (!panzer) { Init(); }
            panzer.GetComponent<PanzerController>().Disable();
            switch (menu)
            {
                case Menu.LOAD: panelLoad.SetActive(true); break;
            }
        }

        public static void Close(Menu menu, bool overlay = false)
        {
            panzer.GetComponent<PanzerController>().Enable();
            switch (menu)
            {
                case Menu.LOAD: panelLoad.SetActive(false); break;
            }
        }
    }
}

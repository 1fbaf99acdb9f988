/*
 * Holds the menu scene's shared references and switches between the main panel and its popups.
 * Init finds them by fixed names under the Canvas and Audio objects, and Open calls Init itself
 * when the Canvas reference is missing. Open records the control selected at that moment, shows
 * one popup and, unless overlay is set, hides the main panel. Close hides that popup, reselects
 * whatever Open or Main's Awake last stored, and shows the main panel again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace telrira.menu
{
    public static class Manager
    {
        public static GameObject canvas;

        private static GameObject mainPanel;

        /// <summary>
        /// The control that gets focus back when a popup closes. It is written by Main's Awake and
        /// by every Open.
        /// </summary>
        public static GameObject selectedObj;
        public static Selectable selectedSel;

        public static GameObject playMenu;
        public static GameObject optionsMenu;
        public static GameObject trailerMenu;
        public static GameObject creditsMenu;
        public static GameObject quitMenu;

        public static GameObject audio;
        public static AudioSource fxStart;

        public static void Init ()
        {
            canvas = GameObject.Find("Canvas");

            // Transform.Find searches by path below the Canvas. A missing child returns null, so
            // reading .gameObject then throws.
            mainPanel = canvas.transform.Find("Panel_Main").gameObject;

            playMenu = canvas.transform.Find("Panel_Popouts/Pop_Play").gameObject;
            optionsMenu = canvas.transform.Find("Panel_Popouts/Pop_Options").gameObject;
            trailerMenu = canvas.transform.Find("Panel_Popouts/Pop_Trailer").gameObject;
            creditsMenu = canvas.transform.Find("Panel_Popouts/Pop_Credits").gameObject;
            quitMenu = canvas.transform.Find("Panel_Popouts/Pop_Quit").gameObject;

            audio = GameObject.Find("Audio");

            fxStart = audio.transform.Find("FX/Select").gameObject.GetComponent<AudioSource>();
        }

        public static void Open (Menu menu, bool overlay=false)
        {
            // Unity's bool conversion treats a destroyed object as false. Init therefore reruns
            // when the static reference outlived its scene, as after a reload.
            if (!canvas)
            {
                Init();
            }

            // This must happen before SetActive below, because enabling a popup runs its OnEnable
            // at once, which changes currentSelectedGameObject.
            selectedObj = EventSystem.current.currentSelectedGameObject;
            selectedSel = selectedObj.GetComponent<Selectable>();

            switch (menu)
            {
                case Menu.PLAY:
                    playMenu.SetActive(true);
                    break;
                case Menu.OPTIONS:
                    optionsMenu.SetActive(true);
                    break;
                case Menu.TRAILER:
                    trailerMenu.SetActive(true);
                    break;
                case Menu.CREDITS:
                    creditsMenu.SetActive(true);
                    break;
                case Menu.QUIT:
                    quitMenu.SetActive(true);
                    break;
                default:
                    break;
            }

            if (!overlay)
            {
                mainPanel.SetActive(false);
            }
        }

        public static void Close (Menu menu, bool overlay=false)
        {
            switch (menu)
            {
                case Menu.PLAY:
                    playMenu.SetActive(false);
                    break;
                case Menu.OPTIONS:
                    optionsMenu.SetActive(false);
                    break;
                case Menu.TRAILER:
                    trailerMenu.SetActive(false);
                    break;
                case Menu.CREDITS:
                    creditsMenu.SetActive(false);
                    break;
                case Menu.QUIT:
                    quitMenu.SetActive(false);
                    break;
                default:
                    break;
            }

            // The popup was disabled above first, so its OnDisable unlit its own selected label
            // before focus moves back here.
            selectedSel.Select();
            selectedSel.OnSelect(null);

            if (!overlay)
            {
                mainPanel.SetActive(true);
            }
        }
    }
}

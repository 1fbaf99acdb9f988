/*
 * Runs the options popup, which edits the fullscreen flag in Build and the difficulty in
 * LevelSettings. Each time it opens, it copies the window's actual fullscreen state into Build,
 * sets the toggle and dropdown from the stored values, then selects its configured control. The
 * toggle and dropdown handlers write straight back to those stores, and the toggle also applies
 * the mode to the screen. Okay closes the popup through Manager. Glow and the silent first
 * OnSelect after each enable work as in the other popups.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using telrira.store;


namespace telrira.menu
{
    public class Options : MonoBehaviour
    {
        [Header("OnEnable")]
        public GameObject select;

        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPDifficulty;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPFullscreen;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPOkay;

        public bool IsInitialized { get; private set; }

        void OnEnable()
        {
            // Syncs the store with the real window first, so the toggle below reflects the current
            // mode and not a stale stored value.
            Build.SetScreen(Screen.fullScreen);

            Manager.optionsMenu.transform.Find("AnimGRP_Fullscreen/Toggle_Fullscreen")
                                         .gameObject.GetComponent<Toggle>().isOn = Build.IsFullscreen;
            // The cast relies on DifficultyLevel values 0 to 2 lining up with the dropdown's
            // option indices.
            Manager.optionsMenu.transform.Find("AnimGRP_Difficulty/Dropdown_Difficulty")
                                         .gameObject.GetComponent<TMP_Dropdown>().value = (int) LevelSettings.Difficulty;                               

            Selectable select = this.select.GetComponent<Selectable>();
            select.Select();
            select.OnSelect(null);
        }

        void OnApplicationQuit ()
        {
            GlowDeselect ();
        }

        void OnDisable ()
        {
            IsInitialized = false;
            if (EventSystem.current != null) GlowDeselect();
        }

        public void OnSelect ()
        {
            if (IsInitialized)
            {
                Manager.fxStart.Play();
            }
            else
            {
                IsInitialized = true;
            }

            GlowSelect ();
        }
        
        public void GlowSelect ()
        {
            string currentSelected = EventSystem.current.currentSelectedGameObject.name;

            switch (currentSelected)
            {
                case "Dropdown_Difficulty":
                    TMPDifficulty.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "Toggle_Fullscreen":
                    TMPFullscreen.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Okay":
                    TMPOkay.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default:
                    break;
            }
        }
        
        public void GlowDeselect ()
        {
            string currentSelected = EventSystem.current.currentSelectedGameObject.name;

            switch (currentSelected)
            {
                case "Dropdown_Difficulty":
                    TMPDifficulty.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "Toggle_Fullscreen":
                    TMPFullscreen.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Okay":
                    TMPOkay.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default:
                    break;
            }
        }

        public void Toggle_Fullscreen (bool toggle)
        {
            Build.SetScreen(toggle);
            // Applies the stored value rather than the argument, so Build and the screen stay in
            // step.
            Screen.fullScreen = Build.IsFullscreen;
        }

        public void Select_Difficulty (int difficulty)
        {
            // The index is cast directly: 0 is Easy, 1 Medium, 2 Hard. An index above 2 would be
            // stored as an unnamed enum value.
            LevelSettings.InitDifficulty((DifficultyLevel) difficulty);
        }

        public void OnClick_Okay()
        {
            Manager.Close(Menu.OPTIONS);
        }
    }
}

/*
 * Runs the main menu panel and declares the Menu ids that Manager uses to open and close popups.
 * On Awake it has Manager locate the scene's panels and audio, then records and selects the
 * starting control, so Manager has a selection to restore. Each OnClick handler passes its Menu id
 * to Manager.Open, which shows that popup and hides this panel. When the panel is re-enabled, it
 * replays the Current trigger on the remembered control and relights its label. The glow is a
 * shader keyword on each label's shared font material, chosen by the name of the selected object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


namespace telrira.menu
{
    public enum Menu
    {
        PLAY = 0,
        OPTIONS = 1,
        TRAILER = 2,
        CREDITS = 3,
        QUIT = 4
    }

    public class Main : MonoBehaviour
    {
        [Header("Start")]
        public GameObject select;

        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPPlay;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPOptions;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPTrailer;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPCredits;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPQuit;

        void Awake()
        {
            Manager.Init();
            // Seeding selectedObj and selectedSel here means OnEnable and Manager.Close find a
            // selection even before any popup has been opened.
            Manager.selectedObj = select;
            Manager.selectedSel = select.GetComponent<Selectable>();
            Manager.selectedSel.Select();
            // OnSelect(null) runs the Selectable's own select handling directly, on top of making
            // it the EventSystem's current selection.
            Manager.selectedSel.OnSelect(null);
        }

        void OnEnable()
        {
            // selectedObj is reset by each Manager.Open to the control that opened the popup, so
            // coming back from a popup restarts that control's Current animation.
            Manager.selectedObj.GetComponent<Animator>().SetTrigger ("Current");
            GlowSelect ();
        }

        void OnApplicationQuit ()
        {
            GlowDeselect ();
        }	
        
        public void GlowSelect ()
        {
            // Needs a current selection to read the name from. A name not listed leaves every
            // material unchanged, and the same names must appear in GlowDeselect.
            string currentSelected = EventSystem.current.currentSelectedGameObject.name;

            switch (currentSelected)
            {
                case "TextTMP_Play":
                    TMPPlay.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Options":
                    TMPOptions.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Trailer":
                    TMPTrailer.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Credits":
                    TMPCredits.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Quit":
                    TMPQuit.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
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
                case "TextTMP_Play":
                    TMPPlay.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Options":
                    TMPOptions.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Trailer":
                    TMPTrailer.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Credits":
                    TMPCredits.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Quit":
                    TMPQuit.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With overlay left false, Open hides this panel, which disables this component until
        /// Close shows the panel again and OnEnable runs.
        /// </summary>
        public void OnClick_Play()
        {
            Manager.Open(Menu.PLAY);
        }

        public void OnClick_Options()
        {
            Manager.Open(Menu.OPTIONS);
        }

        public void OnClick_Trailer()
        {
            Manager.Open(Menu.TRAILER);
        }

        public void OnClick_Credits()
        {
            Manager.Open(Menu.CREDITS);
        }

        public void OnClick_Quit()
        {
            Manager.Open(Menu.QUIT);
        }
    }
}

/*
 * Runs the trailer popup, which opens an external link and closes through Manager with Okay. On
 * enable it selects its configured control. Its selection handler lights the selected label by
 * enabling a glow keyword on that label's shared font material. It plays Manager's select sound on
 * every call except the first after each enable. The link button's name uses a different prefix
 * from the text buttons, and both names must match the scene objects exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


namespace telrira.menu
{
    public class Trailer : MonoBehaviour
    {
        [Header("OnEnable")]
        public GameObject select;

        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPURL;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPOkay;

        public bool IsInitialized { get; private set; }

        void OnEnable()
        {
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
                // Case strings must equal the GameObject names exactly, or that control silently
                // gets no glow.
                case "ButtonTMP_URL":
                    TMPURL.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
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
                case "ButtonTMP_URL":
                    TMPURL.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_Okay":
                    TMPOkay.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default:
                    break;
            }
        }

        public void OnPress_YouTube ()
        {
            // Hands the address to the operating system's default handler while the application
            // keeps running.
            Application.OpenURL("https://youtu.be/example-trailer");
        }

        public void OnClick_Okay()
        {
            Manager.Close(Menu.TRAILER);
        }
    }
}

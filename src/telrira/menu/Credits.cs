/*
 * Runs the credits popup. When enabled, it selects the configured control and lights that
 * control's label. Its Okay handler closes the popup through Manager. The glow comes from a shader
 * keyword on the label's shared font material, and the label is picked by the name of the
 * currently selected object. IsInitialized is cleared on disable, so the first OnSelect call after
 * each opening makes no sound and later calls play Manager's select sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


namespace telrira.menu
{
    public class Credits : MonoBehaviour
    {
        [Header("OnEnable")]
        public GameObject select;

        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPOkay;

        public bool IsInitialized { get; private set; }

        void OnEnable()
        {
            Selectable _select = select.GetComponent<Selectable>();
            _select.Select();
            _select.OnSelect(null);
            GlowSelect ();
        }

        void OnApplicationQuit ()
        {
            GlowDeselect ();
        }

        void OnDisable ()
        {
            IsInitialized = false;
            // GlowDeselect reads EventSystem.current, so it is skipped when there is none.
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
                case "TextTMP_Okay":
                    // A shared material changes every text that uses it, not just this label,
                    // hence the matching DisableKeyword on disable and on quit.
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
                case "TextTMP_Okay":
                    TMPOkay.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default:
                    break;
            }
        }

        public void OnClick_Okay()
        {
            Manager.Close(Menu.CREDITS);
        }
    }
}

/*
 * Runs the play-confirmation popup. Yes loads the scene at sceneBuildIndex in place of the menu
 * scene, and No closes the popup through Manager. On enable it selects its configured control.
 * OnSelect lights the selected label through a glow keyword on its shared font material and plays
 * Manager's select sound on every call except the first after each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.SceneManagement;


namespace telrira.menu
{
    public class Play : MonoBehaviour
    {
        [Header("Play")]
        public int sceneBuildIndex = 1;

        [Header("OnEnable")]
        public GameObject select;

        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPYes;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPNo;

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
            // The first call after each enable only sets the flag, and every call after that plays
            // the sound. OnDisable clears the flag again.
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
                case "TextTMP_Yes":
                    TMPYes.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_No":
                    TMPNo.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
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
                case "TextTMP_Yes":
                    TMPYes.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_No":
                    TMPNo.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default:
                    break;
            }
        }

        public void OnClick_Yes()
        {
            // LoadScene in its default single mode unloads the menu scene. Manager's static
            // references then point at destroyed objects until Open finds the Canvas missing and
            // reruns Init.
            SceneManager.LoadScene(sceneBuildIndex);
        }

        public void OnClick_No()
        {
            Manager.Close(Menu.PLAY);
        }
    }
}

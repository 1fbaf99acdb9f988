/*
 * Runs the quit-confirmation popup. Yes quits the application, and Cancel closes the popup through
 * Manager. There are two selection handlers sharing one IsInitialized flag. OnSelect_Yes plays an
 * exit sound found under the Audio object, and OnSelect_No plays Manager's select sound. Whichever
 * one is called first after an enable only sets the flag. Both light the selected label by
 * enabling a glow keyword on its shared font material.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


namespace telrira.menu
{
    public class Quit : MonoBehaviour
    {
        [Header("OnEnable")]
        public GameObject select;

        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPYes;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPCancel;

        public bool IsInitialized { get; private set; }

        private AudioSource fxExit;

        void Awake ()
        {
            // Manager.audio must already have been set by Manager.Init before this Awake runs.
            fxExit = Manager.audio.transform.Find("FX/Exit").gameObject.GetComponent<AudioSource>();
        }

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

        /// <summary>
        /// Shares IsInitialized with OnSelect_Yes, so after each enable only one first call in
        /// total is silent, whichever handler makes it.
        /// </summary>
        public void OnSelect_No ()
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

        public void OnSelect_Yes ()
        {
            if (IsInitialized)
            {
                fxExit.Play();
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
                case "TextTMP_Cancel":
                    TMPCancel.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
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
                case "TextTMP_Cancel":
                    TMPCancel.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default:
                    break;
            }
        }

        public void OnClick_Yes()
        {
            // Application.Quit is ignored in the editor. In a player build, OnApplicationQuit then
            // runs and turns the selected label's glow off.
            Application.Quit();
        }

        public void OnClick_Cancel()
        {
            Manager.Close(Menu.QUIT);
        }
    }
}

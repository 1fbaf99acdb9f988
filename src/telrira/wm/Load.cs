/*
 * Drives the confirmation panel shown before a level loads. When enabled, it selects the
 * configured button. GlowSelect and GlowDeselect turn the TextMeshPro glow keyword on or off for
 * the Yes or No label, picked by the name of the currently selected object. Yes starts loading the
 * level for the current world-map state. No closes the panel through Manager, which gives input
 * back to the tank.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace telrira.wm
{
    public class Load : MonoBehaviour
    {
        [Header("OnEnable")]
        public GameObject select;

        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPYes;
        [Header("TextMeshProUGUI")]
        public TextMeshProUGUI TMPNo;

        void OnEnable()
        {
            // The select object must carry a Selectable, and OnSelect is invoked directly after
            // Select.
            var selectable = select.GetComponent<Selectable>();
            selectable.Select();
            selectable.OnSelect(null);
        }

        private void OnApplicationQuit()
        {
            GlowDeselect();
        }

        private void OnDisable()
        {
            // GlowDeselect reads EventSystem.current, so the call is skipped when no event system
            // exists during disabling.
            if (EventSystem.current != null)
            {
                GlowDeselect();
            }
        }

        public void GlowSelect()
        {
            // Objects with other names change no glow.
            switch (EventSystem.current.currentSelectedGameObject.name)
            {
                case "TextTMP_Yes":
                    // fontSharedMaterial is shared, so the glow appears on every text that uses
                    // this material.
                    TMPYes.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_No":
                    TMPNo.fontSharedMaterial.EnableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default: break;
            }
        }

        public void GlowDeselect()
        {
            switch (EventSystem.current.currentSelectedGameObject.name)
            {
                case "TextTMP_Yes":
                    TMPYes.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                case "TextTMP_No":
                    TMPNo.fontSharedMaterial.DisableKeyword(ShaderUtilities.Keyword_Glow);
                    break;
                default: break;
            }
        }

        public void OnClick_Yes()
        {
            LevelLoading.Start();
        }

        public void OnClick_No()
        {
            Manager.Close(Menu.LOAD);
        }
    }
}

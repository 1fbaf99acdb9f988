// Stand-in for TextMesh Pro: texts with their font material (glow is a keyword on it), and the
// dropdown.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
        public Material fontSharedMaterial = new Material();

        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;

        public void ForceMeshUpdate() { }

        /// <summary>Width and height of the rendered text: half a unit a character, one unit a line.</summary>
        public Vector2 GetRenderedValues() => new Vector2((text ?? "").Length * 0.5f, text == null ? 0 : 1);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEngine.Events.UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        private int current;

        /// <summary>Kept within the items; fires onValueChanged when the value changes.</summary>
        public int value
        {
            get => current;
            set
            {
                value = System.Math.Clamp(value, 0, System.Math.Max(0, options.Count - 1));
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public static class ShaderUtilities
    {
        public static string Keyword_Glow = "GLOW_ON";
    }
}

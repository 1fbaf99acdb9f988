/*
 * Shows a speech bubble above the tank with the current level's label, sized to fit the text.
 * PanzerController calls UpdateLevel every frame while the tank stands on a level and calls Hide
 * during a transition. Awake must first find the SpriteBG and Text children, because ShowLevel
 * uses both.
 */
using TMPro;
using UnityEngine;

namespace telrira.wm
{
    public class Bubble : MonoBehaviour
    {
        [Header("Size")]
        public Vector2 padding = new Vector2(2.0f, 1.0f);
        public Vector3 offset = new Vector3(0f, 10f, 4f);

        private SpriteRenderer sprite;
        private TextMeshPro text;

        void Awake()
        {
            sprite = transform.Find("SpriteBG").GetComponent<SpriteRenderer>();
            text = transform.Find("Text").GetComponent<TextMeshPro>();
        }

        void Start()
        {

        }

        public void ShowLevel()
        {
            // Only the four level states set a label.
            string value = null;
            switch (store.Worldmap.State)
            {
                case States.L1: value = "1"; break;
                case States.L2: value = "2"; break;
                case States.L3: value = "3"; break;
                case States.LB: value = "Boss"; break;
            }

            text.SetText(value, true);
            text.ForceMeshUpdate();
            // ForceMeshUpdate above makes the rendered bounds match the new text. With padding (2,
            // 1), a 3 by 2 label gives a 5 by 3 background.
            Vector2 result = text.GetRenderedValues();
            sprite.size = result + padding;
        }

        public void UpdateLevel(Transform trs)
        {
            // The height is set to zero before offset is added, so the bubble sits at offset.y
            // whatever the tank's own height.
            transform.position = new Vector3(trs.position.x, 0f, trs.position.z);
            transform.position += offset;
            ShowLevel();
            transform.gameObject.SetActive(true);
        }

        public void Hide()
        {
            transform.gameObject.SetActive(false);
        }
    }
}

// Part of the stand-in for the engine: the text package's UI text, which keeps what it is given.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
        public float fontSize = 36;
        Color shown = new Color(1, 1, 1, 1);

        /// <summary>A colour as it can be shown: each channel is kept from 0 to 1.</summary>
        public Color color
        {
            get { return shown; }
            set { shown = new Color(Mathf.Clamp(value.r, 0, 1), Mathf.Clamp(value.g, 0, 1), Mathf.Clamp(value.b, 0, 1), Mathf.Clamp(value.a, 0, 1)); }
        }

        public readonly RectTransform rectTransform = new RectTransform();
    }
}

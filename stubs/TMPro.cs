// Part of the stand-in for the engine: the text package's UI text, which keeps what it is given.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
        public float fontSize = 36;
        public Color color = new Color(1, 1, 1, 1);
        public readonly RectTransform rectTransform = new RectTransform();
    }
}

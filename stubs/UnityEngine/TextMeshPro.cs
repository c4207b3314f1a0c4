// Stand-in for TextMeshPro's UI text, not TextMeshPro: it keeps the text, colour and visible count
// the scripts set.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f);
        public int maxVisibleCharacters;
    }
}

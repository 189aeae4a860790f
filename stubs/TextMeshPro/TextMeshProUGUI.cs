// Stand-in for TextMesh Pro (TMPro): a UI text that keeps its text.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";

        public TMP_TextInfo textInfo => new TMP_TextInfo { characterCount = text?.Length ?? 0 };
    }

    public class TMP_TextInfo
    {
        public int characterCount;
    }
}

// Stand-in for TextMeshPro's TMP_Text and TextMeshProUGUI (the text and colour they hold).
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        public string text { get; set; } = "";

        public float alpha
        {
            get => color.a;
            set { var c = color; c.a = value; color = c; }
        }

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text { }
}

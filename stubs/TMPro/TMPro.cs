// Stand-in for TextMesh Pro: text components that keep their text, color and size; nothing draws.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public class TMP_FontAsset : ScriptableObject { }

    public class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; }

        public void SetText(string sourceText) => text = sourceText;

        public void SetText(string format, float arg0) =>
            text = Regex.Replace(format, @"\{0(?::(\d+))?\}", m => arg0.ToString("F" + (m.Groups[1].Success ? m.Groups[1].Value : "0"), CultureInfo.InvariantCulture));
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}

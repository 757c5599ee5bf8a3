using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DaltaVio.DX.Helpers
{
    /// <summary>
    /// Colours of the current look as the HTML-formatted texts of the grids and labels write them
    /// ("R,G,B" inside &lt;color=...&gt;).
    /// </summary>
    public static class ColorHelper
    {
        public static string GetRGBColor(Color color) => $"{color.R},{color.G},{color.B}";

        public static string HtmlWarningColor => GetRGBColor(DXSkinColors.FillColors.Warning);

        public static string HtmlQuestionColor => GetRGBColor(DXSkinColors.FillColors.Question);

        public static Color DisabledTextColor => DXSkinColors.ForeColors.DisabledText;

        /// <summary>The text colour of a focused (highlighted), disabled or normal item.</summary>
        public static string GetHtmlTextColor(bool focused, bool disabled = false)
        {
            if (disabled) return GetRGBColor(DisabledTextColor);
            return GetRGBColor(focused ? SystemColors.HighlightText : (Color)DXSkinColors.ForeColors.ControlText);
        }

        public static Color GetByName(this string name) => string.IsNullOrEmpty(name) ? Color.Empty : Color.FromName(name);

        /// <summary>Repaints the images of the list in the text colour of the current look.</summary>
        public static void UpdateColor(System.Windows.Forms.ImageList images, UserLookAndFeel lookandfeel)
        {
            if (images == null) return;
            Color text = DXSkinColors.ForeColors.ControlText;
            for (int i = 0; i < images.Images.Count; i++)
            {
                if (!(images.Images[i] is Bitmap bmp)) continue;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        var p = bmp.GetPixel(x, y);
                        if (p.A > 0) bmp.SetPixel(x, y, Color.FromArgb(p.A, text));
                    }
                images.Images[i] = bmp;
            }
        }
    }
}

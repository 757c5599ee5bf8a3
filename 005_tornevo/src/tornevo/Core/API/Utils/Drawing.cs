/*
 * Color helpers that format RGB as "#RRGGBB" and choose black or white text for good contrast
 * against a background color.
 */
using System.Drawing;

namespace tornevo.Core.API.Utils;

public static class Drawing
{
    public static string HexConverter(this Color c)
    {
        // Alpha is dropped. For example, (255, 128, 0) becomes "#FF8000".
        return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
    }
    public static string HexConverter(this (int r, int g, int b) rgb)
    {
        var color = Color.FromArgb(rgb.r, rgb.g, rgb.b);
		return HexConverter(color);
    }
	/// <summary>
	/// Example: pure red (255, 0, 0) gives 255 × 0.299 ≈ 76.2, which is not above 149, so the
	/// result is white.
	/// </summary>
	public static Color GetContrastColor(this Color color)
	{
		// Calculate the perceived brightness of the color
		decimal brightness = color.R * 0.299m + color.G * 0.587m + color.B * 0.114m;

		// If the brightness is greater than 149, return black; otherwise, return white
		return brightness > 149 ? Color.Black : Color.White;
	}
    public static Color? EnsureContrastingColor(Color forecolor, Color backcolor)
    {
        int? fore = EnsureContrastingColor(forecolor.ToArgb(), backcolor.ToArgb());
        if (fore.HasValue)
            return Color.FromArgb(fore.Value);
        else
            return null;
    }

    /// <summary>
    /// A null or transparent foreground is first replaced with white. It is kept only if it is far
    /// enough from the background in RGB space. Otherwise the choice depends on the background:
    /// black if its perceived brightness exceeds 130, white if not. Example: a white background has
    /// brightness 255, so black is chosen.
    /// </summary>
    public static int? EnsureContrastingColor(int? forecolor, int backcolor)
    {
        if (forecolor == null || forecolor == Color.Transparent.ToArgb()) forecolor = Color.White.ToArgb();
        bool is_similar = ColorsAreClose(Color.FromArgb(backcolor), Color.FromArgb(forecolor.Value), 50);
        if (is_similar)
        {
            forecolor = PerceivedBrightness(Color.FromArgb(backcolor)) > 130 ? Color.Black.ToArgb() : Color.White.ToArgb();
        }
        return forecolor;
    }
    /// <summary>
    /// The weights add up to 1, so a grey with level g gives a brightness of g.
    /// </summary>
    private static int PerceivedBrightness(Color c)
    {
        return (int)Math.Sqrt(
        c.R * c.R * .299 +
        c.G * c.G * .587 +
        c.B * c.B * .114);
    }
    /// <summary>
    /// Compares the squared Euclidean RGB distance with the squared threshold, which avoids a
    /// square root.
    /// </summary>
    private static bool ColorsAreClose(Color a, Color z, int threshold = 50)
    {
        threshold = 150;
        int r = (int)a.R - z.R,
            g = (int)a.G - z.G,
            b = (int)a.B - z.B;
        return r * r + g * g + b * b <= threshold * threshold;
    }
}

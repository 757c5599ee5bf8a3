/*
 * Copies a Size and replaces only the dimensions that are given, so Adjust(height: 40) keeps the
 * width.
 */
using System.Drawing;

namespace Tlk.API.Utils
{
    public static class SizeExtensions
    {
        public static Size Adjust(this Size orig, int? width = null, int? height = null)
        {
            return new Size(width ?? orig.Width, height ?? orig.Height);
        }
    }
}

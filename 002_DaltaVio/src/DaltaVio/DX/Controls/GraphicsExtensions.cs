using System.Drawing;
using System.Drawing.Drawing2D;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// Provides extension methods for working with GraphicsPath objects.
    /// </summary>
    public static class GraphicsExtensions
    {
        /// <summary>
        /// Adds a rounded rectangle shape to the specified GraphicsPath.
        /// </summary>
        /// <param name="path">The GraphicsPath to which the rounded rectangle will be added.</param>
        /// <param name="rect">The RectangleF specifying the bounds of the rounded rectangle.</param>
        /// <param name="radius">The radius of the rounded corners.</param>
        public static void AddRoundedRectangle(this GraphicsPath path, RectangleF rect, float radius)
        {
            // The radius must be positive, since a zero-size arc rectangle makes AddArc throw; the
            // diameter should also fit within the width and height.
            float diameter = radius * 2;
            SizeF size = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(rect.Location, size);

            // Corners are added clockwise from top-left, each arc sweeping 90 degrees, and
            // CloseFigure joins the last arc back to the first.
            path.AddArc(arc, 180, 90);
            arc.X = rect.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = rect.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = rect.Left;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();
        }
    }
}

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// A static helper class that provides extension methods to apply predefined styles
    /// (AWS Orange or a Gradient style) to a SimpleButton.
    /// </summary>
    public static class ButtonStyleExtensions
    {
        // Define your AWS colors.
        private static readonly Color AwsOrangeColor = Color.FromArgb(255, 153, 0);
        private static readonly Color AwsOrangeHoverColor = Color.FromArgb(236, 114, 17);
        private static readonly Color AwsDisabledColor = Color.FromArgb(204, 205, 205);
        private static readonly Color AwsDisabledTextColor = Color.FromArgb(95, 107, 122);

        // Keep a static table to store the Paint handler for each gradient button.
        private static readonly ConditionalWeakTable<SimpleButton, PaintEventHandler> gradientPaintHandlers =
            new ConditionalWeakTable<SimpleButton, PaintEventHandler>();

        // Gradient colors for normal, hover, and disabled states.
        private static readonly Color GradientColor1 = Color.FromArgb(160, 0, 184);
        private static readonly Color GradientMidColor = Color.FromArgb(87, 36, 255);
        private static readonly Color GradientColor2 = Color.FromArgb(0, 62, 250);

        private static readonly Color GradientHoverColor1 = Color.FromArgb(242, 153, 255);
        private static readonly Color GradientHoverMidColor = Color.FromArgb(178, 168, 255);
        private static readonly Color GradientHoverColor2 = Color.FromArgb(148, 175, 255);

        private static readonly Color TextColor = Color.FromArgb(249, 249, 251);
        private static readonly Color HoverTextColor = Color.FromArgb(249, 249, 251);

        private static readonly Color GradientDisabledColor1 = Color.FromArgb(150, 150, 150);
        private static readonly Color GradientDisabledColor2 = Color.FromArgb(180, 180, 180);
        private static readonly Color GradientDisabledTextColor = Color.FromArgb(200, 200, 200);

        /// <summary>
        /// Applies the AWS Orange style to the SimpleButton while letting DevExpress draw the text.
        /// </summary>
        /// <param name="button">The SimpleButton to style.</param>
        public static void ApplyAwsOrangeStyle(this SimpleButton button)
        {
            // Normal state:
            button.Appearance.BackColor = AwsOrangeColor;
            button.Appearance.BorderColor = AwsOrangeColor;
            button.Appearance.ForeColor = Color.Black;
            button.Appearance.Options.UseBackColor = true;
            button.Appearance.Options.UseBorderColor = true;
            button.Appearance.Options.UseForeColor = true;

            // Hover state:
            button.AppearanceHovered.BackColor = AwsOrangeHoverColor;
            button.AppearanceHovered.BorderColor = AwsOrangeHoverColor;
            button.AppearanceHovered.ForeColor = Color.Black;
            button.AppearanceHovered.Options.UseBackColor = true;
            button.AppearanceHovered.Options.UseBorderColor = true;
            button.AppearanceHovered.Options.UseForeColor = true;

            // Disabled state:
            button.AppearanceDisabled.BackColor = AwsDisabledColor;
            button.AppearanceDisabled.BorderColor = AwsDisabledColor;
            button.AppearanceDisabled.ForeColor = AwsDisabledTextColor;
            button.AppearanceDisabled.Options.UseBackColor = true;
            button.AppearanceDisabled.Options.UseBorderColor = true;
            button.AppearanceDisabled.Options.UseForeColor = true;
        }

        /// <summary>
        /// Applies the gradient style to the SimpleButton by drawing a gradient background
        /// and custom text (with adjusted padding). Transparent appearance settings are applied
        /// so that the base button does not obscure the custom drawing.
        /// </summary>
        /// <param name="button">The SimpleButton to style.</param>
        public static void ApplyGradientStyle(this SimpleButton button)
        {
            // Save the current text and font for the custom drawing.
            string originalText = button.Text;
            Font originalFont = button.Font;

            // Set the look and feel style and text colors.
            button.LookAndFeel.Style = LookAndFeelStyle.Skin;
            button.Appearance.ForeColor = TextColor;
            button.Appearance.Options.UseForeColor = true;

            button.AppearanceDisabled.ForeColor = GradientDisabledTextColor;
            button.AppearanceDisabled.Options.UseForeColor = true;

            button.AppearanceHovered.ForeColor = HoverTextColor;
            button.AppearanceHovered.Options.UseForeColor = true;

            // Two pixels of radius give a four-pixel corner arc in AddRoundedRectangle.
            int borderRadius = 2; // Adjust as needed.

            // Apply padding.
            button.Padding = new Padding(10, 6, 10, 6);

            // Remove any existing Paint handler for this button.
            PaintEventHandler existingHandler;
            // Detaching the earlier handler keeps repeat calls from stacking several gradient
            // painters on one button.
            if (gradientPaintHandlers.TryGetValue(button, out existingHandler))
            {
                button.Paint -= existingHandler;
                gradientPaintHandlers.Remove(button);
            }

            // Create a new Paint event handler that draws the gradient background and text.
            PaintEventHandler paintHandler = (sender, e) => GradientPaint(sender, e, originalText, originalFont, borderRadius);
            button.Paint += paintHandler;
            gradientPaintHandlers.Add(button, paintHandler);

            // Force a repaint on mouse enter and mouse leave.
            button.MouseEnter += (o, e) => button.Invalidate();
            button.MouseLeave += (o, e) => button.Invalidate();
        }

        /// <summary>
        /// Custom paint handler for the gradient style.
        /// Draws the gradient background and then custom text.
        /// </summary>
        private static void GradientPaint(object sender, PaintEventArgs e, string text, Font font, int borderRadius)
        {
            // Cast sender to SimpleButton.
            SimpleButton btn = sender as SimpleButton;
            if (btn == null)
                return;

            // Clear any background and border drawn by the base control.
            btn.Appearance.BackColor = Color.Transparent;
            btn.Appearance.BorderColor = Color.Transparent;

            // Create a rounded rectangle path based on the control size and padding.
            using (GraphicsPath path = new GraphicsPath())
            {
                // The path runs past the bottom edge by the bottom padding, so the lower corners
                // fall outside the control and only the top corners show rounded.
                path.AddRoundedRectangle(new RectangleF(
                    0,
                    0,
                    btn.Width,
                    btn.Height + btn.Padding.Bottom),
                    borderRadius);

                // Select gradient colors based on control state.
                Color gradientStart, gradientMid, gradientEnd, textColor;
                if (!btn.Enabled)
                {
                    gradientStart = GradientDisabledColor1;
                    // The disabled mid color is the per-channel mean of the two greys, giving
                    // (165, 165, 165).
                    gradientMid = Color.FromArgb(
                        (GradientDisabledColor1.R + GradientDisabledColor2.R) / 2,
                        (GradientDisabledColor1.G + GradientDisabledColor2.G) / 2,
                        (GradientDisabledColor1.B + GradientDisabledColor2.B) / 2);
                    gradientEnd = GradientDisabledColor2;
                    textColor = GradientDisabledTextColor;
                }
                else if (MouseInBounds(btn))
                {
                    gradientStart = GradientHoverColor1;
                    gradientMid = GradientHoverMidColor;
                    gradientEnd = GradientHoverColor2;
                    textColor = HoverTextColor;
                }
                else
                {
                    gradientStart = GradientColor1;
                    gradientMid = GradientMidColor;
                    gradientEnd = GradientColor2;
                    textColor = TextColor;
                }

                // Define the color blend for the gradient.
                ColorBlend colorBlend = new ColorBlend(3);
                colorBlend.Colors = new Color[] { gradientStart, gradientMid, gradientEnd };
                colorBlend.Positions = new float[] { 0f, 0.5f, 1f };

                // Create and configure the linear gradient brush.
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    new RectangleF(0, 0, btn.Width, btn.Height + 10),
                    gradientStart, gradientEnd, 0.4f))
                {
                    // InterpolationColors replaces the two end colors given to the constructor
                    // with the three-stop blend.
                    brush.InterpolationColors = colorBlend;
                    e.Graphics.FillPath(brush, path);
                }

                // Draw the custom text on top using TextRenderer for better (and usually faster) rendering.
                TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(e.Graphics, text, font,
                    new Rectangle(0, 0, btn.Width, btn.Height),
                    textColor, flags);
            }
        }

        /// <summary>
        /// Determines whether the mouse cursor is currently within the bounds of the control.
        /// </summary>
        public static bool MouseInBounds(this Control control)
        {
            // Control.MousePosition is in screen coordinates, so it must be converted to client
            // coordinates before the test.
            return control.ClientRectangle.Contains(control.PointToClient(Control.MousePosition));
        }
    }
}

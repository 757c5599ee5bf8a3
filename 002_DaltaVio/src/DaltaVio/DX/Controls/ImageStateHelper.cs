using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using System.Drawing;
using System.Drawing.Text;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// A Helper class that colors skin button image states - Normal, Hovered, Pressed and Disabled.
    /// Supports skins whose button image holds the states one below the other.
    /// </summary>
    public static class ImageStateHelper
    {
        public static void ColorButtonState(int stateNumber, Color stateColor)
        {
            SetColoredState(stateNumber, stateColor);
        }

        private static void SetColoredState(int stateNumber, Color stateColor)
        {
            Skin skin = GetCurrentSkin();
            SkinElement editSkin = skin["Button"];

            SkinImage skinImage = editSkin.Image;

            if (skinImage == null) return;

            Images images = skinImage.GetImages().Images;
            if (images == null || images.Count == 0)
            {
                return;
            }

            // stateNumber indexes the split images and must be below their count; the fill
            // position assumes states are stacked vertically with equal height, so state 2 at a
            // height of 22 starts at y 44.
            Image img = images[stateNumber];
            Size imgSize = img.Size;
            // Drawing goes straight into the skin's shared bitmap, so every button using the
            // current skin is affected.
            Graphics g = Graphics.FromImage(editSkin.Image.Image);

            g.FillRectangle(new SolidBrush(stateColor),
                new Rectangle(new Point(0, stateNumber * imgSize.Height), imgSize));
        }

        private static Skin GetCurrentSkin()
        {
            return CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);
        }
    }
}

/*
 * Small image utilities: stretching an image to a size, building a favicon address from a link,
 * drawing an 8×8 dot, fetching DevExpress built-in images by id, and making a grayed copy for
 * disabled state.
 */
using DevExpress.Images;
using DevExpress.Utils.Design;
using tornevo.Core.API.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DaltaVio.DX.Helpers
{
    public class ImageHelper
    {
        public static Bitmap GetScaleImage(Image image, Size size)
        {
            // The image is stretched to exactly this size, without keeping its aspect ratio.
            return new Bitmap(image, size.Width, size.Height);
        }

        public static string GetFaviconIconPath(string link)
        {
            link = ProcessUtils.GetCorrectUrl(link);
            string[] temp = link.Split('/');
            if (temp.Length > 1)
                return string.Format("http://{0}/favicon.ico", temp[2]);
            else return null;
        }

        public static Image GetDotImage(Brush b)
        {
            Image bitmap = new Bitmap(8, 8);
            using (Graphics canvas = Graphics.FromImage(bitmap))
            {
                canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // Subtracting one keeps the ellipse's right and bottom edges inside the 8-pixel
                // canvas.
                canvas.FillEllipse(b, new Rectangle(0, 0, bitmap.Width - 1, bitmap.Height - 1));
            }
            return bitmap;
        }

        public static Image GetImageById(DXImageUri imageuri)
        {
            // Unpacks the id, size and type from the URI and passes them to the overload below.
            return GetImageById(imageuri.Id, imageuri.Size, imageuri.Type);
        }

        public static Image GetImageById(string id, ImageSize size, ImageType type)
        {
            var image = ImageResourceCache.Default.GetImageById(id, size, type);
            return image;
        }

        public static Image GetDisabledImage(Image image)
        {
            return ToolStripRenderer.CreateDisabledImage(image);
        }
    }
}

/*
 * A DevExpress label that shows an icon to the right of its text and works as a clickable icon.
 * AddIcon stores the image and calls ChangeStateIcon, which shows or clears it and attaches or
 * detaches the hover and click handlers. While the icon is Enabled, hovering shows a hand cursor
 * and clicks are raised again as LabelIconMouseClick.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Customization;
using System.Drawing.Text;
using System.Resources;
using DaltaVio;

namespace Helpers
{
    public class LabelIconControl : LabelControl
    {
        public LabelIconControl() 
        { 
            this.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
        }

        public enum IconStateEnum
        {
            Enabled,
            Removed
        }
        public delegate void MouseClickHandler(object sender, System.Windows.Forms.MouseEventArgs ca);
        public event MouseClickHandler LabelIconMouseClick;
        
        /// <summary>
        /// Holds the image passed to AddIcon, so a later switch to Enabled can put it back after
        /// Removed has cleared Appearance.Image.
        /// </summary>
        private Image IconImage { get; set; }

        private static Image GetDisabledImage(System.Drawing.Bitmap source)
        {
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(source.Width, source.Height);
            for (int i = 0; i < bitmap.Height; i++)
            {
                for (int j = 0; j < bitmap.Width; j++)
                {
                    Color pixel = source.GetPixel(j, i);
                    // Color.Name of an unnamed color is its ARGB value in hex, so "0" matches
                    // fully transparent black; such pixels are skipped and stay transparent in the
                    // new bitmap.
                    if (pixel.Name == "0")
                        continue;
                    // The weights sum to 256, so the shift divides by 256: white gives 255, pure
                    // red gives 77*255>>8 = 76; the gray is written fully opaque.
                    int gray = (77 * pixel.R + 150 * pixel.G + 29 * pixel.B) >> 8;
                    bitmap.SetPixel(j, i, Color.FromArgb(gray, gray, gray));
                }
            }
            return bitmap;
        }

        public void AddIcon(IconStateEnum state = IconStateEnum.Enabled, Image img = null)
        {
            // With no image given, uses the icon MetaData.CreateStaticIcon returns for "refresh".
            this.Appearance.Image = img == null ? MetaData.CreateStaticIcon("refresh") : img;
            IconImage = this.Appearance.Image;
            this.ChangeStateIcon(state);
        }

        public IconStateEnum IconState { get; set; }

        public void ChangeStateIcon(IconStateEnum change)
        {
            this.IconState = change;

            if(change == IconStateEnum.Removed) this.Appearance.Image = null;
            else
            {
                if (this.IconState == IconStateEnum.Enabled) this.Appearance.Image = this.IconImage;
            }

            // Detaching first keeps repeated calls from subscribing twice; removing a handler that
            // is not attached does nothing.
            this.MouseEnter -= new EventHandler(LabelIconControl_MouseEnter);
            this.MouseLeave -= new EventHandler(LabelIconControl_MouseLeave);
            this.MouseClick -= new System.Windows.Forms.MouseEventHandler(LabelIconControl_MouseClick);
            // Only Enabled re-attaches the handlers, so a Removed icon gets no hand cursor and
            // raises no LabelIconMouseClick.
            if (change == IconStateEnum.Enabled)
            {
                this.MouseEnter += new EventHandler(LabelIconControl_MouseEnter);
                this.MouseLeave += new EventHandler(LabelIconControl_MouseLeave);
                this.MouseClick += new System.Windows.Forms.MouseEventHandler(LabelIconControl_MouseClick);
            }
        }

        private void LabelIconControl_MouseLeave(object sender, EventArgs e)
        {
            if (this.Appearance.Image != null)
            {
                Cursor = Cursors.Default;
            }
        }

        private void LabelIconControl_MouseEnter(object sender, EventArgs e)
        {
            if (this.Appearance.Image != null)
            {
                Cursor = Cursors.Hand;
            }
        }

        private void LabelIconControl_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Fires for a click anywhere on the label, not only on the icon, and passes this
            // control as sender.
            if(LabelIconMouseClick != null) LabelIconMouseClick(this, e);
        }
    }
}

using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.Utils.U2D;
using DevExpress.XtraEditors;
using tornevo.Core.API;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DaltaVio.Output
{
    /// <summary>
    /// NOTES: This is a reworked fork of DevExpress's XtraMessageBoxForm, to support html text
    /// and hyperlinks inside TextPanel of the message and also include all Icons from SvgResources_All.
    /// Changes in this fork are all prefixed with // CHANGE comments.
    /// </summary>
    class XtraMessageBoxFormPlus : XtraMessageBoxForm
    {
        public bool HasIconImage => IconRasterImage != null ||
                                 IconSvgImage != null;
        public Image IconRasterImage { get; set; }

        public DevExpress.Utils.Svg.SvgImage IconSvgImage { get; set; }
        private DxImageUri DxImageUri { get; set; }
        private DevExpress.Utils.Design.ISvgPaletteProvider svgpaletteprov = null;
        private Padding MessageDefaultPadding = new Padding(6);
        private Size? IconImageSize { get; set; }

        // CHANGE: This sets the aff_HtmlImages to XtraOut.SvgImages
        public XtraMessageBoxFormPlus(XtraMessageBoxArgs args, DxImageUri dximage, Size? imagesize)
        {
            // The message text can carry html image tags, so the form resolves them against this
            // shared svg collection before the message is laid out.
            HtmlImages = XtraOut.SvgImages;
            IconImageSize = imagesize;
            if (dximage != null)
            {
                DxImageUri = dximage;
                // Setting a placeholder system icon makes the base form reserve icon space; the
                // actual picture is drawn from IconSvgImage or IconRasterImage instead.
                args.Icon = SystemIcons.Application;
                // we check if dximage contains SvgImage:
                if (dximage.HasSvgImage)
                {
                    // we fetch svgpaletteprov from XtraMessageBoxArgs
                    svgpaletteprov = SvgPaletteHelper.GetSvgPalette(args.LookAndFeel, ObjectState.Normal);
                    // set to the dx image.
                    IconSvgImage = dximage.GetDefaultSvgImage();
                }
                else
                {
                    // A 16x16 raster icon is too small next to message text, so the large variant
                    // of the same image is taken.
                    if (dximage.ImageSize == ImageSize.Size16x16)
                        IconRasterImage = dximage.GetLargeImage();
                    else
                        IconRasterImage = dximage.GetImage();
                }
            }
            Message = args;
        }
        public DialogResult ShowMessageForm()
        {
            // CHANGE: This makes sure that when you press CTRL + C it copies the aff_msg into the clipboard.
            KeyDown -= XtraOut.XtraDialogForm_KeyDown;
            // Removing first keeps the handler attached once even if the form is shown more than
            // once, so Ctrl+C copies the message a single time.
            KeyDown += XtraOut.XtraDialogForm_KeyDown;
            return ShowMessageBoxDialog();
        }
        /// <summary>
        /// Svg icons have no intrinsic pixel size, so with only an svg icon the imagesize passed to
        /// the constructor must be non-null or this throws.
        /// </summary>
        public int IconImageHeight => IconRasterImage != null ? IconRasterImage.Height : IconImageSize.Value.Height;
        public int IconImageWidth => IconRasterImage != null ? IconRasterImage.Width : IconImageSize.Value.Width;

        #region original
        protected override void CalcIconBounds()
        {
            if (!HasIconImage)
            {
                // With no icon a zero-sized rectangle at the content origin keeps the text layout
                // starting at the padding edge.
                IconRectangle = new Rectangle(ContentPadding.Left, ContentPadding.Top, 0, 0);
                return;
            }
            CalcFinalSizes();
            IconRectangle = new Rectangle(ContentPadding.Left + IconPadding.Left,
                                            ContentPadding.Top + IconPadding.Top, IconImageWidth, IconImageHeight);
        }

        protected override void DrawIcon(GraphicsCache cache)
        {
            if (!HasIconImage || !cache.IsNeedDrawRect(IconRectangle)) return;
            if (IconRasterImage != null)
                cache.DrawImage(IconRasterImage, this.IconRectangle);
            else if (IconSvgImage != null)
            {
                // The palette taken from the look and feel recolors the svg to match the current
                // skin.
                cache.DrawSvgImage(IconSvgImage, IconRectangle, svgpaletteprov);
            }
        }
        #endregion
    }
}

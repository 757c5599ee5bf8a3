using System;
using System.Linq;
using System.Text;
using System.Drawing;
using DevExpress.XtraReports.UI;
using tornevo.Core.DataTypes.Utilities;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.ServiceModel.Channels;
using tornevo.Core.API;
using tornevo.Core.API.ReportFiles;
using tornevo.Core.DataTypes;
using System.Runtime.CompilerServices;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using tornevo.Core.API.Utils.Extensions;


namespace tornevo.Core.API.Reports
{
    public static class BarcodeConfigurationHelper
    {
        /// <summary>
        /// Default width for barcode generation
        /// </summary>
        public const int DEFAULT_WIDTH = 200;

        /// <summary>
        /// Default height for barcode generation
        /// </summary>
        public const int DEFAULT_HEIGHT = 200;

        /// <summary>
        /// Maximum bytes allowed in QR code data
        /// </summary>
        public const int QR_CODE_MAX_BYTES = 1273;

        /// <summary>
        ///  2 fontsize increase for caption text
        /// </summary>
        public const int CAPTION_FONT_SIZE_INCREASE = 2;

        /// <summary>
        /// Default caption color
        /// </summary>
        public static readonly Color DefaultCaptionColor = Color.FromArgb(12, 147, 228);



        /// <summary>
        /// Barkod üretir ve geçici bir PNG dosyası olarak kaydeder
        /// </summary>
        /// <param name="barcodeValue">Barkod değeri</param>
        /// <param name="captionText">Alt başlık metni (opsiyonel)</param>
        /// <param name="size">Barkod boyutu (opsiyonel)</param>
        /// <returns>Oluşturulan barkod dosyasının Result'ı</returns>
        public static Result<FileInfo> CreateBarCode(string barcodeValue, string captionText, Size? size = null)
        {

            var result = new Result<FileInfo>();
            try
            {
                var barCode = new XRBarCode();

                // QR kod yapılandırması
                if (!ConfigureQRCode(barCode, barcodeValue, size?.Width, size?.Height))
                {
                    // Null or empty text, text over QR_CODE_MAX_BYTES in UTF-8, or any exception
                    // during setup all end here with this single message.
                    result.AddError("Failed to configure QR code");
                    return result;
                }

                // Caption konfigürasyonu
                if (!captionText.IsEmpty())
                {
                    // The caption colour is always these fixed components, so DefaultCaptionColor
                    // and any caller colour are bypassed on this path; the same RGB as the default
                    // is repeated here.
                    var captionColor = Color.FromArgb(12, 147, 228);
                    ConfigureBottomCaption(barCode, captionText, captionColor, CAPTION_FONT_SIZE_INCREASE);
                }


                // Dosya oluşturma
                var filePath = Configuration.app_temp_dir.CombineAndNormalize(("barcode_" + tornevo.Core.Configuration.Now.ToDefaultTimestamp(true)).WithFileExt( FileExt.png,true,false));
                var barCodeImage = barCode.ToImage();
                barCodeImage.Save(filePath, DevExpress.Drawing.DXImageFormat.Png);
                result.Object = new FileInfo(filePath);
            }
            catch (Exception ex)
            {
                // Failures from the file path, rendering or saving are reported through the result
                // rather than thrown; Object stays unset in that case.
                result.AddException(ex);
            }
            return result;
        }

        /// <summary>
        /// Configures QR Code barcode with specified settings
        /// </summary>
        /// <param name="barCode">Target XRBarCode control</param>
        /// <param name="text">QR code text content</param>
        /// <param name="width">Optional width override</param>
        /// <param name="height">Optional height override</param>
        /// <returns>True if configuration succeeded</returns>
        public static bool ConfigureQRCode(
            XRBarCode barCode,
            string text,
            int? width = null,
            int? height = null)
        {
            try
            {
                // Parameter validation
                if (barCode == null || string.IsNullOrEmpty(text))
                    return false;

                // Convert text to bytes to check UTF-8 byte limit
                byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
                // The limit counts UTF-8 bytes, not characters: 1000 characters of two-byte text
                // is 2000 bytes and is rejected.
                if (textBytes.Length > QR_CODE_MAX_BYTES)
                    return false;

                // QR Code specific configuration
                barCode.Symbology = new QRCodeGenerator();
                barCode.Text = text;
                // Both Text and the UTF-8 bytes are set, so the byte-mode generator below encodes
                // exactly the bytes that were measured against the limit.
                barCode.BinaryData = textBytes; // Set the binary data for proper handling

                // Visual settings
                barCode.BackColor = Color.White;
                barCode.ForeColor = Color.Black;
                barCode.Width = width ?? DEFAULT_WIDTH;
                barCode.Height = height ?? DEFAULT_HEIGHT;
                barCode.ShowText = false; // Prevent text overlay
                barCode.AutoModule = true; // Automatically adjust size based on data length
                // SizeF is rebuilt from the just-assigned Width and Height so both size properties
                // agree.
                barCode.SizeF = new SizeF(barCode.Width, barCode.Height);

                // QR specific settings
                var qrGenerator = (QRCodeGenerator)barCode.Symbology;
                // Byte compaction is needed because Text may hold characters outside the numeric
                // and alphanumeric QR sets.
                qrGenerator.CompactionMode = QRCodeCompactionMode.Byte; // Add UTF-8 byte mode support
                qrGenerator.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.H; // Highest error correction level
                qrGenerator.Version = QRCodeVersion.AutoVersion; // Auto-select QR code version based on data size

                return true;
            }
            catch
            {
                // Any exception from the control or generator is turned into false, so callers
                // cannot tell a bad input from a setup failure.
                return false;
            }
        }





        /// <summary>
        /// Configure bottom caption label for barcode
        /// </summary>
        /// <param name="bottomCaption">Target XRLabel control</param>
        /// <param name="captionText">Caption text content</param>
        /// <param name="captionColor">Optional caption color</param>
        /// <param name="fontSizeIncrease">Font size increase (default 2pt)</param>
        public static void ConfigureBottomCaption(XRBarCode bottomCaption,
            string captionText, Color? captionColor = null,
            int fontSizeIncrease = CAPTION_FONT_SIZE_INCREASE)
        {
            // Null control or empty caption leaves the barcode untouched and returns without
            // error.
            if (bottomCaption == null || string.IsNullOrEmpty(captionText))
                return;
            try
            {
                bottomCaption.Text = captionText;
                bottomCaption.Visible = true;
                bottomCaption.ForeColor = captionColor ?? DefaultCaptionColor;

                // Font configuration
                var originalFont = bottomCaption.Font;
                // The family always comes from the application default font; only size and unit
                // are kept from the current font, and style is forced to italic. With the default
                // 2 increase, a 9 pt font becomes 11 pt.
                var newFont = new DevExpress.Drawing.DXFont(AppAppearanceCore.DefaultFont.Name,
                    originalFont.Size + fontSizeIncrease, DevExpress.Drawing.DXFontStyle.Italic, originalFont.Unit);

                var originalPadding = bottomCaption.Padding;
                
                bottomCaption.Font = newFont;
                // Set text alignment to center
                bottomCaption.TextAlignment = TextAlignment.BottomCenter;
                
                // Five is added to the top padding on every call, so calling this twice on the
                // same control adds 10.
                bottomCaption.Padding = new PaddingInfo(originalPadding.Left, originalPadding.Right,
                    originalPadding.Top + 5, originalPadding.Bottom);
            }
            catch
            {
                // Silent fail - caption is optional
            }
        }



        /// <summary>
        /// Validates if text length is within acceptable limits for QR code generation
        /// </summary>
        /// <param name="text">Text content to validate</param>
        /// <returns>Validation result with success status and error message</returns>
        public static (bool IsValid, string ErrorMessage) ValidateQRCodeData(string text)
        {
            if (string.IsNullOrEmpty(text))
                return (false, "QR code text cannot be null or empty");

            byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
            // Uses the same UTF-8 byte rule as ConfigureQRCode, so a valid result here matches
            // what that method accepts.
            if (textBytes.Length > QR_CODE_MAX_BYTES)
                return (false, $"QR code data size ({textBytes.Length} bytes) " +
                              $"exceeds maximum limit of {QR_CODE_MAX_BYTES} bytes");

            return (true, string.Empty);
        }

        /// <summary>
        /// Gets recommended barcode dimensions based on text content
        /// </summary>
        /// <param name="text">Text content for barcode</param>
        /// <returns>Recommended width and height</returns>
        public static (int Width, int Height) GetOptimalDimensions(string text)
        {
            if (string.IsNullOrEmpty(text))
                return (DEFAULT_WIDTH, DEFAULT_HEIGHT);

            int byteLength = System.Text.Encoding.UTF8.GetBytes(text).Length;
            // Arms are checked in order, so each range excludes the ones above: 100 bytes gives
            // 150x150, 101 gives 200x200, 1001 and up gives 300x300.
            return byteLength switch
            {
                <= 100 => (150, 150),    // Small dimensions for 100 bytes or less
                <= 500 => (200, 200),    // Standard dimensions for 500 bytes or less
                <= 1000 => (250, 250),   // Medium dimensions for 1000 bytes or less
                _ => (300, 300)          // Large dimensions for 1000+ bytes
            };
        }


        /// <summary>
        /// Creates a barcode from IBarcodeProps
        /// </summary>
        /// <param name="props">Barcode properties</param>
        /// <returns>Created barcode file result</returns>
        public static Result<FileInfo> CreateBarCode(IBarcodeProps props)
        {
            // props is dereferenced without a null check, so a null props throws here instead of
            // producing an error result.
            return CreateBarCode(props.GetBarcodeValue(), props.GetCaptionText(), props.Size);
        }


    }
}

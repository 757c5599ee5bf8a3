using System.Drawing;
using System.Drawing.Imaging;
using static tornevo.Core.Configuration;



namespace tornevo.Core.API.Utils;

/// <summary>
/// Loads, scales and encodes pictures and stores them through the shared connection.
/// </summary>
public static class Imaging
{
    /// <summary>
    /// Only these extensions are treated as images; any other FileExt gives null from
    /// IsImageExtension.
    /// </summary>
    private static FileExt[] ImageExtensions = [FileExt.png, FileExt.jpg, FileExt.jpeg, FileExt.bmp, FileExt.gif];
    /// <summary>
    /// Creates an <see cref="ImageValue"/> by converting the content of a file to a base64 string.
    /// </summary>
    /// <param name="filePath">Path to the image file.</param>
    /// <returns>An <see cref="ImageValue"/> containing the base64 encoded content, or null if the file is not supported or does not exist.</returns>
    public static ImageValue ConvertImageFileToBase64(ORM.Model.FilesInfo fileInfo) => ConvertImageFileToBase64(fileInfo);
    public static ImageValue ConvertImageFileToBase64(string filePath)
    {
        // An unsupported extension or a missing or empty path gives null, never an exception from
        // this check.
        if (IsImageFile(filePath) is FileExt ext)
        {
            var bytes = ReadAllBytesFromImageFile(filePath);
            if (bytes == null) return null;
            return new ImageValue(Convert.ToBase64String(bytes), Encoders.TextEncoding.Base64, ext);
        }
        return null;
    }

    public static byte[] ReadAllBytesFromImageFile(string filePath, bool check_extension = false)
    {
        // With check_extension false, any existing file is read whatever its extension.
        if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath) || check_extension && IsImageFile(filePath) == null) return null;
        return File.ReadAllBytes(filePath);
    }
    private static FileExt? IsImageFile(string filePath)
    {
        // Lower-cased so ".PNG" and ".png" match the same FileExt.
        string extension = Path.GetExtension(filePath)?.ToLowerInvariant();
        return IsImageExtension(extension);
    }
    /// <summary>
    /// Determines whether a given file extension is supported by an <see cref="ImageValue"/>.
    /// </summary>
    /// <param name="extension">File extension, including the leading dot (e.g., ".jpg").</param>
    /// <returns>The matching <see cref="FileExt"/> if the extension is supported; otherwise, <see langword="null"/>.</returns>
    public static FileExt? IsImageExtension(string extension)
    {
        if (FileSystem.GetFileExt(extension) is FileExt fileext)
            return ImageExtensions.Contains(fileext) ? fileext : null;
        else
            return null;
    }
    public static string GetMediaType(FileExt extension) => extension.GetEnumAttr<tornevo.Core.ORM.Model.Attributes.FileAttribute>()?.Mediatype;
    public static FileExt? GetFromMediaType(string mediatype)
    {
        // Linear scan in enum declaration order; the first value whose media type matches exactly
        // wins, and the comparison is case-sensitive.
        foreach (FileExt e in Enum.GetValues(typeof(FileExt)))
        {
            var attr = e.GetEnumAttr<tornevo.Core.ORM.Model.Attributes.FileAttribute>();
            if (attr != null && attr.Mediatype == mediatype)
            {
                return e; // Return the matching enum item
            }
        }
        return null;
    }
    public static Bitmap GetImageFromBytes(byte[] bytes)
    {
        try
        {
            if (bytes == null || bytes.Length == 0)
            {
                // Null or empty input is logged and gives null instead of throwing.
                Log.WriteLine("Image byte array is null or empty");
                return null;
            }
            // Bitmap requires its stream to stay open for the bitmap's lifetime, and this one is
            // disposed on return.
            using (MemoryStream ms = new())
            {
                ms.Write(bytes, 0, bytes.Length);
                // The write leaves the position at the end; without rewinding, Bitmap would see an
                // empty stream.
                ms.Position = 0; // Reset ms.Position to the beginning of the stream

                // Create the image from the stream
                Bitmap image = new(ms);

                return image;
            }
        }
        catch (Exception ex)
        {
            // Any decode error is logged and swallowed, so callers must handle null.
            Log.Exc("Error reading image from byte array: " + ex.Message, ex);
        }
        return null;
    }

    /// <summary>
    /// Calculates the maximum size while keeping the aspect ratio.
    /// </summary>
    /// <param name="width">Original width.</param>
    /// <param name="height">Original height.</param>
    /// <param name="maxWidth">Maximum allowed width.</param>
    /// <param name="maxHeight">Maximum allowed height.</param>
    /// <returns>A tuple containing the new width and height.</returns>
    public static (int width, int height) GetMaxSizeKeepRation(int width, int height, int maxWidth, int maxHeight)
    {
        // Zero width or height divides to infinity or NaN, and the cast of that to int gives an
        // undefined size.
        double widthRatio = (double)maxWidth / width;
        double heightRatio = (double)maxHeight / height;

        // The smaller ratio fits both bounds; 400x200 into 100x100 gives ratio 0.25, so 100x50.
        double scaleRatio = Math.Min(widthRatio, heightRatio);

        // Truncation can round a side down to 0, e.g. 1000x1 into 100x100 gives 100x0, and Bitmap
        // rejects 0.
        int newWidth = (int)(width * scaleRatio);
        int newHeight = (int)(height * scaleRatio);

        return (newWidth, newHeight);
    }

    public static byte[] ImageToByteArray(Image imageIn)
    {
        // Scaling to its own size redraws into a new bitmap before encoding as PNG.
        using (var scaledImage = ScaleImage(imageIn, imageIn.Width, imageIn.Height))
        using (MemoryStream ms = new())
        {
            scaledImage.Save(ms, ImageFormat.Png);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Encodes from a file path when one is given, otherwise from the bitmap, writes the bytes to
    /// table/field/where, and returns them.
    /// </summary>
    public static byte[] SaveImage(string imagefilename, Image bitmap, string table, string field, string where, int maxwidth, int maxheight)
    {
        try
        {
            var imageBytes = Array.Empty<byte>();
            if (!string.IsNullOrWhiteSpace(imagefilename))
            {
                using (Image image = Image.FromFile(imagefilename))
                using (Image scaledImage = ScaleImage(image, maxwidth, maxheight))
                using (MemoryStream ms = new())
                {
                    scaledImage.Save(ms, ImageFormat.Png);
                    // MemoryStream.ToArray still works after Close, so the bytes are read here
                    // safely.
                    ms.Close();
                    imageBytes = ms.ToArray(); // Get byte array from memory stream
                }
            }
            else if (bitmap != null)
                imageBytes = ImageToByteArray(bitmap);
            // Nothing is stored when encoding gives one byte or fewer.
            if (imageBytes != null && imageBytes.Length > 1)
            {
                conn.SaveImage(imageBytes, table, field, where);
                return imageBytes;
            }
        }
        catch (Exception ex)
        {
            // Errors are shown to the user and turned into a null return.
            Out.ShowError(ex.Message, exc: ex);
        }
        return null;
    }
    /// <summary>
    /// Scale the image according to the provided <see cref="maxWidth"/>, <see cref="maxHeight">
    /// if image is smaller, it keeps its original size
    /// </summary>
    /// <param name="image">the original <see cref="System.Drawing.Image"></param>
    /// <param name="maxWidth">maximum width allowed</param>
    /// <param name="maxHeight">maximum height allowed</param>
    public static Image ScaleImage(this Image image, int maxWidth, int maxHeight)
    {
        var ratio = GetMaxSizeKeepRation(image.Width, image.Height, maxWidth, maxHeight);

        // Smaller images are scaled up too, since the ratio can exceed 1; the summary's claim that
        // they keep their size is not what this does.
        var newImage = new Bitmap(ratio.width, ratio.height);
        using var graphics = Graphics.FromImage(newImage);
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        graphics.DrawImage(image, 0, 0, ratio.width, ratio.height);

        // The caller owns and must dispose the returned bitmap; the source image is left
        // untouched.
        return newImage;
    }

    /// <summary>
    /// Creates a simple image with the specified size and fill color.
    /// </summary>
    /// <param name="size">Image dimensions. Default is 100x100.</param>
    /// <param name="color">Background color. Default is Red.</param>
    /// <returns>The created Bitmap image.</returns>
    public static Image CreateSampleImage(Size? size = null, Color? color = null)
    {
        size ??= new Size(100, 100);
        color ??= Color.Red;

        var image = new Bitmap(size.Value.Width, size.Value.Height);
        using (var graphics = Graphics.FromImage(image))
        {
            // Fills the whole bitmap with one colour; the caller owns the result.
            graphics.Clear(color.Value);
        }

        return image;
    }
}

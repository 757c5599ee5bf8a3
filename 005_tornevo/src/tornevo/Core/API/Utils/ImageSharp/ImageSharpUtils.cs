/*
 * Creates an RGBA image of a given size, by default 100 by 100, filled with one colour, by default
 * red.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace tornevo.Core.API.Utils.ImageSharp;

public class ImageSharpUtils
{
    public static Image CreateSampleImage(Size? size = null, Color? color = null)
    {
        size ??= new Size(100, 100);
        color ??= Color.Red;
        var img = new Image<Rgba32>(size.Value.Width, size.Value.Height);
        // Paints the whole canvas with the colour, since a new Image starts with default pixels.
        img.Mutate(x => x.BackgroundColor(color.Value));
        return img;
    }
}

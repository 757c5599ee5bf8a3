using System;
using DevExpress.Utils;
using DevExpress.Utils.Svg;

using tornevo.Core;
using tornevo.Core.DataTypes.Utilities;

/// <summary>
/// Extensions for DevExpress image handling and integration
/// </summary>
public static class DXImageExtensions
{

    /// <summary>
    /// Convert an ImageUriInfo to a DevExpress DxImageUri
    /// </summary>
    public static DxImageUri ToDXImageUri(this ImageUriInfo imageuriinfo)
    {
        return new DxImageUri(imageuriinfo.ImageUri);
    }

    /// <summary>
    /// Merge another collection's images into this one
    /// </summary>
    public static void Merge(this SvgImageCollection source, SvgImageCollection other)
    {
        foreach (var key in other.Keys)
        {
            // Every key of other is added to source, and other must not be null. A key that
            // already exists in source is handled however SvgImageCollection.Add handles it.
            source.Add(key, other[key]);
        }
    }

}

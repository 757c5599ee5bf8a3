/*
 * Builds the value and caption for a barcode that opens a cross-app request. The value is a base
 * address plus a query that carries a "session|user" reference and the request type's short
 * description. ImageUriInfo holds an icon's URI, type and size, and puts a size token into the
 * second segment of the semicolon-separated URI. ImageUriPair keeps the raster and SVG entries for
 * the same icon, returns one of them by image type, and converts the icon enum to other enum types
 * by member name.
 */
using DevExpress.Utils.Design;
using tornevo.Core.API.Utils;

using tornevo.Core.Registration;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace tornevo.Core.DataTypes.Utilities
{
    public class CrossAppBarCodeInfo : IBarcodeProps
    {
        private const string dynamodbTable = "CrossAppWorkflows";
        private const string appurl = "https://crossapp.example/";

        string _captionText;


        public Size Size { get; set; }

        public string Table { get; }
        public string UserId { get; }
        public string SessionId { get; }
        public CrossAppRequestType RequestType { get; }

        public CrossAppBarCodeInfo(string userid, string sessionid, CrossAppRequestType requesttype, string table = null, string captionText = null)
        {
            // A missing table falls back to the built-in default name, and a missing session id
            // falls back to the user id.
            Table = table ?? dynamodbTable;
            UserId = userid;
            SessionId = sessionid ?? userid;
            RequestType = requesttype;
            _captionText = captionText;
        }

        /// <summary>
        /// UserRegInfo.PrimaryAFM is used as the user id, and because the session is null it also
        /// becomes the session id.
        /// </summary>
        public CrossAppBarCodeInfo(CrossAppRequestType requesttype) :
            this(UserRegInfo.PrimaryAFM, null, requesttype, null, null)
        {

        }

        public string GetBarcodeValue()
        {
            // For user U1 and session S1, the parameters become "refId=S1|U1" and "requestType="
            // followed by the type's short description, joined with "&".
            var request_tokens = new[] { $"refId={GetURLRefId(UserId, SessionId)}", $"requestType={RequestType.CommonShortDescr()}" };
            var url_params = request_tokens.ToText(removeempty: false, separator: "&");
            // The base address and the parameters are joined with "?", and removeempty is false,
            // so both parts are kept even when one is empty.
            return new[] { appurl, url_params }.ToText(removeempty: false, separator: "?");
        }

        private static string GetURLRefId(string userId, string sessionId)
        {
            // The session id comes first, then "|", then the user id. Neither id is escaped.
            return sessionId + "|" + userId;
        }

        public string GetCaptionText()
        {
            return _captionText;
        }
    }

    public class ImageUriInfo
    {
        public string ImageUri;

        public ImageType ImageType;
        public string Name;
        public IconType IconType;

        public ImageUriInfo(IconType icontype, string imageuri, ImageSize? imagesize = null, ImageType? imagetype = null, string name = null)
        {
            IconType = icontype;
            ImageUri = imageuri;
            // The defaults are the Default size, the Office2013 type, and the icon's enum name as
            // the name.
            ImageSize = imagesize ?? ImageSize.Default;
            ImageType = imagetype ?? ImageType.Office2013;
            Name = name ?? icontype.ToString();
        }

        public ImageSize ImageSize { get; set; }

        public string UriWithSize(ImageSize? imagesize = null)
        {
            // A size passed in overrides the stored one, and GetUriWithSize replaces any size
            // segment already in the URI.
            return GetUriWithSize(ImageUri, imagesize ?? ImageSize); // clean existing ImageSize
        }

        public override string ToString()
        {
            return UriWithSize();
        }

        public static string GetUriWithSize(string imageuri, ImageSize? imagesize = ImageSize.Default)
        {
            // A null or Default size returns the URI untouched.
            if (!imagesize.HasValue || imagesize == ImageSize.Default) return imageuri;

            var tks = imageuri.Split(';').ToList();
            // A three-segment URI is treated as already having a size in the middle, so
            // "a;Small;c" becomes "a;Large;c" and "a;c" becomes "a;Large;c".
            if (tks.Count == 3) tks.RemoveAt(1);
            tks.Insert(1, imagesize.ToString());
            return string.Join(";", tks);
        }
    }

    public struct ImageUriPair
    {
        public ImageUriInfo ImageUri;
        public ImageUriInfo SvgImageUri;

        public ImageUriPair(ImageUriInfo raster, ImageUriInfo svg)
        {
            ImageUri = raster;
            SvgImageUri = svg;
        }

        public ImageUriPair(IconType icon, string raster, string svg)
        {
            // The raster entry takes the Office2013 default type, and the SVG entry is marked Svg.
            ImageUri = new(icon, raster);
            SvgImageUri = new(icon, svg, imagetype: ImageType.Svg);
        }

        /// <summary>
        /// Converts the IconType enum to the specified type using the following priority:
        /// 1. Use directly provided icon value if available
        /// 2. Use icon type from class instance
        /// </summary>
        /// <typeparam name="TKey">The target enum type</typeparam>
        /// <param name="icon">Optional icon parameter to use instead of class instance icon</param>
        public TKey ConvertIconType<TKey>(IconType? icon = null) where TKey : struct, IConvertible
        {
            // When no icon is given, the raster entry's IconType is used. Enum.Parse matches by
            // member name and throws ArgumentException if TKey has no member with that name.
            icon ??= GetCommonIconType(icon);
            return (TKey)Enum.Parse(typeof(TKey), icon.ToString());
        }

        private IconType GetCommonIconType(IconType? icon = null)
        {
            return icon ?? ImageUri.IconType;
        }

        public static KeyValuePair<TKey, ImageUriPair> ToKeyValuePair<TKey>(TKey icon, string imageuri, string svgimageuri)
          where TKey : struct
        {
            // The key is kept as given, and its IconType is found from the key's name through
            // EnumUtils.ParseByEnumAttribute.
            return new(icon, new(GetIconType(icon), imageuri, svgimageuri));
        }

        static IconType GetIconType<TKey>(TKey icon) where TKey : struct
        {
            return EnumUtils.ParseByEnumAttribute<IconType>(icon.ToString());
        }

        public ImageUriInfo GetImageUri(ImageType? imagetype = null)
        {
            // Any type other than Svg, null included, returns the raster entry.
            return imagetype == ImageType.Svg ? SvgImageUri : ImageUri;
        }

    }
}

/*
 * Holds a binary payload together with its Base64 and hexadecimal text forms and an optional media
 * type. Both constructors fill Bytes first and then derive the two text forms from it, so the
 * forms match at construction. The properties stay settable, and setting Bytes later does not
 * refresh Base64 or Hex. ImageValue decodes the same way and takes its media type from the
 * FileAttribute on the given file extension.
 */
using System;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.ORM.Model.Attributes;


namespace tornevo.Core.API.Utils
{
    public class TextValue
    {
        public TextValue(byte[] bytes)
        {
            Bytes = bytes;
            GetTextValues(bytes);
        }
        /// <summary>
        /// Only HEX and Base64 are accepted; any other TextEncoding, None included, throws
        /// ArgumentException. Malformed text throws FormatException from Convert.
        /// </summary>
        public TextValue(string encodedValue, TextEncoding textEncoding, string mimeType = null)
        {
            switch (textEncoding)
            {
                case TextEncoding.HEX:
                    Bytes = Convert.FromHexString(encodedValue);
                    break;
                case TextEncoding.Base64:
                    Bytes = Convert.FromBase64String(encodedValue);
                    break;
                default:
                    throw new ArgumentException("Invalid encoding type.");
            }
            GetTextValues(Bytes);
            MimeType = mimeType;
        }

        private void GetTextValues(byte[] bytes)
        {
            Base64 = Convert.ToBase64String(bytes);
            Hex = Convert.ToHexString(bytes);
        }

        /// <summary>
        /// HEX and Base64 return the cached forms. None gives dash-separated hex pairs, e.g. bytes
        /// 0x01 0xAB give "01-AB". Any other value returns null.
        /// </summary>
        internal string GetEncodedValue(TextEncoding textEncoding)
        {
            if (textEncoding == TextEncoding.HEX)
                return Hex;
            else if (textEncoding == TextEncoding.Base64)
                return Base64;
            else if (textEncoding == TextEncoding.None)
                return BitConverter.ToString(Bytes);
            else
                return null;
        }

        public byte[] Bytes { get; set; }
        public string Base64 { get; set; }
        public string Hex { get; set; }
        public string MimeType { get; set; }
    }

    public class ImageValue : TextValue
    {
        /// <summary>
        /// When GetEnumAttr returns null, the ?. passes a null media type to the base constructor.
        /// </summary>
        public ImageValue(string encodedValue, TextEncoding textEncoding, FileExt extension) 
            : base(encodedValue, textEncoding, extension.GetEnumAttr<FileAttribute, FileExt>(false)?.Mediatype)
        {
        }
    }
}

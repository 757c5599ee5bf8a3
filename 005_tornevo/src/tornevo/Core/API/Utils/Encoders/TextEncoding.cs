namespace tornevo.Core.API.Utils.Encoders
{
    // Enumeration representing various text encoding types
    public enum TextEncoding
    {
        /// <summary>
        /// None is 0, the default when no encoding is set.
        /// </summary>
        None = 0,  // No encoding specified, indicating plain text or no specific encoding

        [EnumAttribute("base64")]  // Specify the implementation type and alternative name
        Base64,  // Represents Base64 encoding, commonly used for embedding binary data in text formats

        /// <summary>
        /// HEX is also known as "base16" and "hex". The false argument keeps it out of standard
        /// conversion.
        /// </summary>
        [EnumAttribute("base16", "hex", false)]  // Specify alternative name and exclude it from standard conversion
        HEX,  // Represents hexadecimal (Base16) encoding, widely used for cryptographic signatures and hashes
    }
}

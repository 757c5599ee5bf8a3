using tornevo.Core.API.External.POS.Common;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;
using System.Security.Cryptography;

namespace tornevo.Core.API.External.POS.WebECR
{
    /// <summary>
    /// Signature configuration for WebECR
    /// </summary>
    public class WebECRSignatureConfig : DefaultProviderSignatureConfig
    {
        /// <summary>
        /// Empty key pair, for use where signing keys are supplied later or not needed.
        /// </summary>
        public WebECRSignatureConfig() : this(("", "")) { }

        public WebECRSignatureConfig((string priv, string publ) keys)
            : base(keys, DSASignatureFormat.Rfc3279DerSequence, TextEncoding.HEX)
        {

            // This is the default format
            DataEncoding = new DataEncoding(
                CommonEncodings.ScaleAndRemoveDecimal,
                "yyyyMMddHHmmss",
                ";",
                false,
                "null",
                false,
                "[]"
                );

            // Set after the base constructor: the signature is sent as hex text.
            DigitalSignatureConfig.SignatureEncoding = TextEncoding.HEX;
        }

    }

}

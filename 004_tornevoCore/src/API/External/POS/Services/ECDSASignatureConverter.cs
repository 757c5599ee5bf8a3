/*
 * Converts signature bytes between base64 text and lowercase hex text. The bytes are copied as
 * they are and are never parsed as DER.
 */
using System;
using System.Linq;

namespace tornevo.Core.API.External.POS.Services
{
    public class ECDSASignatureConverter
    {
        public static string ConvertDERToHex(string base64DERSignature)
        {
            byte[] derBytes = Convert.FromBase64String(base64DERSignature);
            return BitConverter.ToString(derBytes).Replace("-", "").ToLower();
        }

        public static string ConvertHexToDER(string hexSignature)
        {
            // Each even index x reads characters x and x+1 as one byte, so "0a1b" gives bytes 0x0A
            // and 0x1B. An odd-length string fails on its final Substring.
            byte[] derBytes = Enumerable.Range(0, hexSignature.Length)
                                        .Where(x => x % 2 == 0)
                                        .Select(x => Convert.ToByte(hexSignature.Substring(x, 2), 16))
                                        .ToArray();
            return Convert.ToBase64String(derBytes);
        }
    }
}

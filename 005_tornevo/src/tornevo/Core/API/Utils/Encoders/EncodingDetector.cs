/*
 * Classifies a string as hex, Base64 or neither by trimming it and testing it against two compiled
 * patterns, with hex checked first.
 */
using System;
using System.Text.RegularExpressions;

namespace tornevo.Core.API.Utils.Encoders
{
    public static class EncodingDetector
    {
        private static readonly Regex HexRegex = new Regex(@"^[0-9a-fA-F]+$", RegexOptions.Compiled);
        private static readonly Regex Base64Regex = new Regex(@"^[A-Za-z0-9+/]+={0,2}$", RegexOptions.Compiled);

        public static TextEncoding GetEncodingType(this string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return TextEncoding.None;

            input = input.Trim();

            // Hex wins only at even length, so "ab12" is HEX although it also fits Base64, while
            // odd-length "abc" falls through to Base64.
            if (input.Length % 2 == 0 && HexRegex.IsMatch(input))
                return TextEncoding.HEX;

            if (Base64Regex.IsMatch(input))
                return TextEncoding.Base64;

            return TextEncoding.None;
        }
    }
}

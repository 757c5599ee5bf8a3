using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// The POS key helpers of the ECR-EFTPOS messages: a triple-DES MAC and key check values.
    /// Keys are hex texts of 16 or 24 bytes (double or triple length).
    /// </summary>
    public static partial class Crypto
    {
        /// <summary>
        /// The triple-DES CBC-MAC (ISO 9797-1 algorithm 1, zero IV, zero padding to whole blocks)
        /// of the text's ASCII bytes, as 16 uppercase hex digits. An invalid key gives an error.
        /// </summary>
        public static Result<string> CreateTDESMAC(string text, string hexkey)
        {
            var r = new Result<string>();
            try
            {
                var data = Encoding.ASCII.GetBytes(text ?? "");
                int len = Math.Max(8, (data.Length + 7) / 8 * 8);
                var padded = new byte[len];
                Array.Copy(data, padded, data.Length);
                using var tdes = CreateTripleDes(hexkey, CipherMode.CBC);
                using var enc = tdes.CreateEncryptor();
                var cipher = enc.TransformFinalBlock(padded, 0, padded.Length);
                r.Object = ToHexUpper(cipher.Skip(cipher.Length - 8).ToArray());
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }
            return r;
        }

        /// <summary>
        /// The key check value: the first three bytes of eight zero bytes encrypted with the key
        /// (triple-DES, ECB), as 6 uppercase hex digits.
        /// </summary>
        public static string GetKcv3Des(string hexkey)
        {
            using var tdes = CreateTripleDes(hexkey, CipherMode.ECB);
            using var enc = tdes.CreateEncryptor();
            var cipher = enc.TransformFinalBlock(new byte[8], 0, 8);
            return ToHexUpper(cipher.Take(3).ToArray());
        }

        private static TripleDES CreateTripleDes(string hexkey, CipherMode mode)
        {
            var key = HexToBytes(hexkey);
            if (key.Length == 16)
                key = key.Concat(key.Take(8)).ToArray(); // double length: K1 K2 K1
            var tdes = TripleDES.Create();
            tdes.Mode = mode;
            tdes.Padding = PaddingMode.None;
            tdes.IV = new byte[8];
            tdes.Key = key;
            return tdes;
        }

        private static byte[] HexToBytes(string hex)
        {
            if (hex == null || hex.Length % 2 != 0) throw new ArgumentException("The key must be an even count of hex digits", nameof(hex));
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        private static string ToHexUpper(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("X2")));
    }
}

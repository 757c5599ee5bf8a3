using System;
using System.Text;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Masks a short text (not encryption proper): its UTF-8 bytes XOR-ed with a key, in URL-safe
    /// base64 without padding.
    /// </summary>
    public static class CryptoXorEncryptor
    {
        public static string EncryptToBase64Url(string text, string key)
        {
            var data = Encoding.UTF8.GetBytes(text ?? "");
            var keybytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? "\0" : key);
            for (int i = 0; i < data.Length; i++)
                data[i] ^= keybytes[i % keybytes.Length];
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}

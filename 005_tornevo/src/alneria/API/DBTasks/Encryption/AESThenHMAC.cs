/*
 * Encrypts a text with a password into one base64 string, and reads it back only when the password
 * derives the same authentication key and the tag matches. Encryption draws two salts and an IV,
 * derives separate AES and HMAC keys from them, and appends the tag over everything written before
 * it. Decryption checks length, then the tag, and only then decrypts; every failure turns into
 * false or null, never an exception. Both sides must keep the same byte order and sizes, since the
 * layout holds no version marker.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace alneria.API.DBTasks.Encryption
{
    /// <summary>
    /// Password-based authenticated encryption of short texts (stored passwords and keys):
    /// AES-256-CBC, then HMAC-SHA256 over everything before the tag. The two keys are derived from
    /// the password with PBKDF2 and their own random salts. Base64 layout:
    /// cryptsalt(16) | authsalt(16) | iv(16) | ciphertext | tag(32).
    /// </summary>
    public static class AESThenHMAC
    {
        /// <summary>
        /// Sizes in bytes; KeyBytes * 8 gives the 256-bit AES key. The iteration count must match
        /// between encryption and decryption of the same text.
        /// </summary>
        const int SaltBytes = 16, KeyBytes = 32, IvBytes = 16, TagBytes = 32, Iterations = 10000;
        const int MinPasswordLength = 1;

        public static string SimpleEncryptWithPassword(string secretMessage, string password)
        {
            // An empty text is allowed: PKCS7 still pads it to one full 16-byte block.
            if (secretMessage == null) throw new ArgumentNullException(nameof(secretMessage));
            // A null or empty password throws here, while decryption answers false for the same
            // input.
            CheckPassword(password);
            var cryptSalt = Random(SaltBytes);
            var authSalt = Random(SaltBytes);
            var iv = Random(IvBytes);
            byte[] cipher;
            using (var aes = new AesManaged { KeySize = KeyBytes * 8, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
            using (var enc = aes.CreateEncryptor(Derive(password, cryptSalt), iv))
            {
                var plain = Encoding.UTF8.GetBytes(secretMessage);
                // The cipher is the UTF-8 length rounded up to the next multiple of 16: "hello" (5
                // bytes) gives 16, so the base64 carries 16+16+16+16+32 = 96 bytes, 128
                // characters.
                cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
            }
            using (var ms = new MemoryStream())
            {
                ms.Write(cryptSalt, 0, SaltBytes);
                ms.Write(authSalt, 0, SaltBytes);
                ms.Write(iv, 0, IvBytes);
                ms.Write(cipher, 0, cipher.Length);
                // The body is taken before the tag is written, so the tag covers salts, IV and
                // cipher but not itself.
                byte[] body = ms.ToArray();
                using (var hmac = new HMACSHA256(Derive(password, authSalt)))
                {
                    var tag = hmac.ComputeHash(body);
                    ms.Write(tag, 0, tag.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>The text, or null when it is not a message encrypted with this password.</summary>
        public static string SimpleDecryptWithPassword(string encryptedMessage, string password)
        {
            return TryDecryptWithPassword(encryptedMessage, password, out var message) ? message : null;
        }

        public static bool TryDecryptWithPassword(string encryptedMessage, string password, out string message)
        {
            message = null;
            if (string.IsNullOrEmpty(encryptedMessage) || string.IsNullOrEmpty(password)) return false;
            byte[] data;
            try { data = Convert.FromBase64String(encryptedMessage); }
            catch (FormatException) { return false; }
            // 96 bytes is the shortest possible message: two salts, IV, one AES block and the tag.
            if (data.Length < SaltBytes * 2 + IvBytes + 16 + TagBytes) return false;

            var cryptSalt = Slice(data, 0, SaltBytes);
            var authSalt = Slice(data, SaltBytes, SaltBytes);
            // Everything before the last 32 bytes is what the tag was computed over when
            // encrypting.
            int bodyLength = data.Length - TagBytes;
            using (var hmac = new HMACSHA256(Derive(password, authSalt)))
            {
                var tag = hmac.ComputeHash(data, 0, bodyLength);
                int diff = 0;
                // ORs the XOR of every byte pair instead of returning at the first mismatch, so
                // all 32 bytes are always compared.
                for (int i = 0; i < TagBytes; i++) diff |= tag[i] ^ data[bodyLength + i];
                if (diff != 0) return false;
            }
            var iv = Slice(data, SaltBytes * 2, IvBytes);
            int cipherStart = SaltBytes * 2 + IvBytes;
            try
            {
                // Reached only after the tag matched; a padding error that is still thrown ends as
                // false.
                using (var aes = new AesManaged { KeySize = KeyBytes * 8, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
                using (var dec = aes.CreateDecryptor(Derive(password, cryptSalt), iv))
                    message = Encoding.UTF8.GetString(dec.TransformFinalBlock(data, cipherStart, bodyLength - cipherStart));
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>Whether the text is a message encrypted with this password.</summary>
        public static bool CheckIfEncrypted(string encryptedMessage, string password) => TryDecryptWithPassword(encryptedMessage, password, out _);

        static void CheckPassword(string password)
        {
            if (password == null || password.Length < MinPasswordLength)
                throw new ArgumentException("A password is required.", nameof(password));
        }

        static byte[] Derive(string password, byte[] salt)
        {
            // This Rfc2898DeriveBytes constructor uses HMAC-SHA1; the same password and salt
            // always give the same 32 bytes.
            using (var kdf = new Rfc2898DeriveBytes(password, salt, Iterations))
                return kdf.GetBytes(KeyBytes);
        }

        static byte[] Random(int length)
        {
            var b = new byte[length];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(b);
            return b;
        }

        static byte[] Slice(byte[] data, int start, int length)
        {
            var b = new byte[length];
            Buffer.BlockCopy(data, start, b, 0, length);
            return b;
        }
    }
}

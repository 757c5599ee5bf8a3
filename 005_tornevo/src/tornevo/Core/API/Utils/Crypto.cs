using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using tornevo.Core.Model;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Random values and hashes used across the core (ids, file checksums, message digests).
    /// Partial: the POS key helpers (CreateTDESMAC, GetKcv3Des) belong beside their callers.
    /// </summary>
    public static partial class Crypto
    {
        /// <summary>
        /// One shared generator, so values drawn in quick succession differ.
        /// </summary>
        public static readonly Random random = new Random();

        private static readonly object randomLock = new object();

        public static int NextInt(Random rnd, int min, int max)
        {
            lock (randomLock) return (rnd ?? random).Next(min, max);
        }

        public static T GetRandom<T>(IEnumerable<T> items)
        {
            var list = items as IList<T> ?? items.ToList();
            return list.Count == 0 ? default : list[NextInt(random, 0, list.Count)];
        }

        /// <summary>
        /// A random number of the given count of hex digits, e.g. 5 gives "3fa0c".
        /// </summary>
        public static string GetRandomHexNumber(int digits)
        {
            var bytes = new byte[(digits + 1) / 2];
            lock (randomLock) random.NextBytes(bytes);
            var hex = string.Concat(bytes.Select(b => b.ToString("x2")));
            return hex.Substring(0, digits);
        }

        private const string Alphanumeric = "abcdefghijklmnopqrstuvwxyz0123456789";

        public static string RandomString(int length) =>
            new string(Enumerable.Range(0, length).Select(_ => Alphanumeric[NextInt(random, 0, Alphanumeric.Length)]).ToArray());

        /// <summary>
        /// The file's MD5 checksum as lowercase hex (as md5sum prints it).
        /// </summary>
        public static string CalculateMD5(FileInfo file)
        {
            using var md5 = MD5.Create();
            using var stream = file.OpenRead();
            return ToHex(md5.ComputeHash(stream));
        }

        /// <summary>
        /// The SHA-1 of the text (UTF-8 unless an encoding is given) as lowercase hex; with a key
        /// it is the HMAC-SHA1.
        /// </summary>
        public static string CalculateSHA1(string text, string? key = null, Encoding? enc = null)
        {
            enc ??= Encoding.UTF8;
            var data = enc.GetBytes(text ?? "");
            using HashAlgorithm sha1 = key == null ? SHA1.Create() : new HMACSHA1(enc.GetBytes(key));
            return ToHex(sha1.ComputeHash(data));
        }

        /// <summary>
        /// The digest of the message data (UTF-8) with the given algorithm, as signature details
        /// whose binary value is the digest.
        /// </summary>
        public static Result<SignatureDetails<TSchema>> HashData<TSchema>(string data, string author, HashingAlgorithm algorithm)
            where TSchema : SignMessageSchema, new()
        {
            var result = new Result<SignatureDetails<TSchema>>();
            try
            {
                using HashAlgorithm hash = algorithm switch
                {
                    HashingAlgorithm.HASH_SHA1 => SHA1.Create(),
                    HashingAlgorithm.HASH_SHA256 => SHA256.Create(),
                    _ => null,
                };
                if (hash == null)
                {
                    result.AddError($"No digest for hashing algorithm {algorithm}");
                    return result;
                }
                result.Object = new SignatureDetails<TSchema>
                {
                    SignatureValue = new TextValue(hash.ComputeHash(Encoding.UTF8.GetBytes(data ?? ""))),
                    DigestAlgorithm = algorithm,
                    Author = author,
                    CreationTimestamp = DateTimeOffset.Now,
                };
            }
            catch (Exception e)
            {
                result.AddException(e);
            }
            return result;
        }

        private static string ToHex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));
    }
}

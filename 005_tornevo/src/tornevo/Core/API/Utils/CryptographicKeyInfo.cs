using System;
using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// A (public) key by its name in the key store, e.g. "alias/name" of a KMS key, optionally with
    /// its raw data.
    /// </summary>
    public class CryptographicKeyInfo
    {
        const string AliasPrefix = "alias/";

        public CryptographicKeyInfo(string keyId)
        {
            KeyId = keyId;
        }

        public CryptographicKeyInfo(string keyId, byte[] rawdata, TextEncoding encoding) : this(keyId)
        {
            Key = rawdata == null ? null : new TextValue(rawdata);
            Encoding = encoding;
        }

        /// <summary>
        /// The key's id or alias as the key store knows it.
        /// </summary>
        public string KeyId { get; }

        /// <summary>
        /// The name without the "alias/" prefix (the name written into signature headers).
        /// </summary>
        public string KeyName => KeyId != null && KeyId.StartsWith(AliasPrefix) ? KeyId.Substring(AliasPrefix.Length) : KeyId;

        public TextValue Key { get; }

        /// <summary>
        /// How the key's data is given as text.
        /// </summary>
        public TextEncoding Encoding { get; }

        public virtual CryptographicKeyEncoding KeyEncoding => CryptographicKeyEncoding.PEM;

        /// <summary>
        /// The alias form ("alias/name") of a key id or alias name.
        /// </summary>
        public static string GetAliasName(string keyId) => keyId == null || keyId.StartsWith(AliasPrefix) ? keyId : AliasPrefix + keyId;
    }

    /// <summary>
    /// A key whose data is DER encoded (as KMS returns public keys).
    /// </summary>
    public class CryptographicKeyDER : CryptographicKeyInfo
    {
        public CryptographicKeyDER(string keyId) : base(keyId) { }

        public override CryptographicKeyEncoding KeyEncoding => CryptographicKeyEncoding.DER;
    }
}

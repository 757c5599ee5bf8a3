namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Values are implicit from 0, so inserting a member shifts every value after it.
    /// </summary>
    public enum CryproMethod
    {
        SHA1,
        SHA256,
        ECC,
        MD5,
        // The SHA-1 the myDATA providers' payment signatures take, as uppercase hex (Crypto.Calculate).
        Provider,
    }

    public enum CryptoAlgorithm
    {
        RSA,
        ECDSA,
        DSA
    }

    public enum CryptographicKeyEncoding
    {
        DER,
        PEM
    }

    /// <summary>
    /// NONE is placed last and is worth 2.
    /// </summary>
    public enum HashingAlgorithm
    {
        HASH_SHA1,
        HASH_SHA256,
        NONE,
    }
}

/*
 * Contracts for signed data. A message holds its data string; signature details carry the author,
 * digest, raw signature bytes, algorithms and a verification flag, with the digest computed on
 * request and the signature rendered as text.
 */
namespace tornevo.Core.API.Utils
{
    public interface ISignMessage
    {
        string Data { get; set; }
    }

    public interface ISignatureDetails
    {
        string Author { get; set; }
        TextValue MessageDigest { get; }
        byte[] SignatureBinary { get; }
        HashingAlgorithm DigestAlgorithm { get; set; }
        bool IsVerified { get; set; }
        SigningAlgorithm? SigningAlgorithm { get; set; }
        string MessageData { get; }

        string GetSignature(Encoders.TextEncoding encoding);
        Result CalculateMessageDigest(HashingAlgorithm algo_digest);
        string GetTextDetails();
    }
}

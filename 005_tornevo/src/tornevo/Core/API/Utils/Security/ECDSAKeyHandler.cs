using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace tornevo.Core.API.Utils.Security
{
    /// <summary>
    /// Verifies P-256 ECDSA signatures with SHA-256 against a SubjectPublicKeyInfo key given in
    /// base64.
    /// </summary>
    public class ECDSAKeyHandler
    {
        /// <summary>
        /// The key on BouncyCastle: Mono implements no ECDsa (ECDsa.Create throws
        /// NotImplementedException) and .NET Framework cannot import a SubjectPublicKeyInfo.
        /// </summary>
        private readonly Org.BouncyCastle.Crypto.AsymmetricKeyParameter _publicKey;

        /// <summary>
        /// An invalid base64 key throws FormatException, and an invalid key structure rethrows
        /// after logging.
        /// </summary>
        public ECDSAKeyHandler(StageEnum stage, string base64EncodedKey)
        {
            // Decode the base64 key
            byte[] publicKeyBytes = Convert.FromBase64String(base64EncodedKey);

            // Load the key (a SubjectPublicKeyInfo)
            try
            {
                _publicKey = Org.BouncyCastle.Security.PublicKeyFactory.CreateKey(publicKeyBytes);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error importing key: " + ex.Message);
                throw;
            }

            // Store the stage and key
            Stage = stage;
            Base64EncodedKey = base64EncodedKey;
        }

        public StageEnum Stage { get; }
        public string Base64EncodedKey { get; }

        /// <summary>
        /// Expects a DER signature. Any decode, parse or crypto exception yields false instead of
        /// throwing.
        /// </summary>
        public bool VerifySignature(byte[] data, string base64Signature)
        {
            try
            {
                // Decode the base64 signature
                byte[] derSignature = Convert.FromBase64String(base64Signature);

                // Convert from DER to IEEE P1363 format
                byte[] ieeeSignature = ConvertDerToIeee(derSignature);

                // Verify the signature
                var verifier = Org.BouncyCastle.Security.SignerUtilities.GetSigner("SHA-256withPLAIN-ECDSA");
                verifier.Init(false, _publicKey);
                verifier.BlockUpdate(data, 0, data.Length);
                bool isValid = verifier.VerifySignature(ieeeSignature);

                return isValid;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error verifying signature: " + ex.Message);
                return false;
            }
        }

        public bool VerifySignature(string plainTextData, string base64Signature)
        {
            // Convert the plain text data to bytes
            byte[] dataBytes = Encoding.UTF8.GetBytes(plainTextData);

            // Call the byte[] version of VerifySignature
            return VerifySignature(dataBytes, base64Signature);
        }

        /// <summary>
        /// Converts DER SEQUENCE{r,s} into 64 bytes as r‖s, each right-aligned into 32 bytes.
        /// </summary>
        private byte[] ConvertDerToIeee(byte[] derSignature)
        {
            using (var ms = new MemoryStream(derSignature))
            using (var reader = new BinaryReader(ms))
            {
                // Read the DER encoded sequence
                byte tag = reader.ReadByte();
                if (tag != 0x30)
                    throw new FormatException("Invalid DER signature format");

                // The sequence length is read only to advance the reader. It is not checked
                // against the input size.
                int length = ReadDERLength(reader);

                // Read r
                byte[] r = ReadDERInteger(reader);

                // Read s
                byte[] s = ReadDERInteger(reader);

                // Combine r and s into IEEE P1363 format
                byte[] ieeeSignature = new byte[64];
                // Left-pads with zeros, so a 31-byte r lands at offset 1. An integer over 32 bytes
                // makes the offset negative and throws.
                Array.Copy(r, 0, ieeeSignature, 32 - r.Length, r.Length);
                Array.Copy(s, 0, ieeeSignature, 64 - s.Length, s.Length);

                return ieeeSignature;
            }
        }

        private static int ReadDERLength(BinaryReader reader)
        {
            int length = reader.ReadByte();
            // Short form is a single byte under 0x80. For long form, 0x81 0x48 gives length 72.
            if (length > 0x7F)
            {
                // Long form
                int numLengthBytes = length & 0x7F;
                length = 0;
                for (int i = 0; i < numLengthBytes; i++)
                {
                    length = (length << 8) | reader.ReadByte();
                }
            }
            return length;
        }

        private static byte[] ReadDERInteger(BinaryReader reader)
        {
            byte tag = reader.ReadByte();
            if (tag != 0x02)
                throw new FormatException("Invalid DER integer format");

            int length = ReadDERLength(reader);
            byte[] integer = reader.ReadBytes(length);

            // Remove leading zero byte if present
            if (integer[0] == 0)
            {
                byte[] trimmed = new byte[integer.Length - 1];
                Buffer.BlockCopy(integer, 1, trimmed, 0, trimmed.Length);
                return trimmed;
            }

            return integer;
        }

  }
}

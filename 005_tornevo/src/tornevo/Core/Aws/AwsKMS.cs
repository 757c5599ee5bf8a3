/*
 * Signs and verifies messages with an asymmetric key held in AWS KMS, and fetches that key's
 * public key. Sign either hashes the message data and sends the digest with the DIGEST message
 * type, or sends the raw UTF-8 bytes with the RAW type. It records the choice in DigestAlgorithm,
 * where NONE means raw. Verify reads that field back to pick the same mode. Each SDK call blocks
 * on its async method. Errors go into the returned Result instead of being thrown from the try
 * blocks.
 */
using System;
using System.Linq;
using System.Text;
using Amazon.KeyManagementService;
using Amazon.KeyManagementService.Model;
using Amazon;
using System.IO;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System.Net;

namespace tornevo.Core.Aws
{
    public class AwsKMS
    {
        public AmazonKeyManagementServiceClient Client { get; set; }

        public string KeyId { get; }
        /// <summary>
        /// Derived from KeyId on every read; Sign uses it to label the public key.
        /// </summary>
        public string KeyAliasName => CryptographicKeyInfo.GetAliasName(KeyId);

        public AwsKMS(string keyid, string aws_accessid, string aws_accesskey)
        {
            // Requests always go to the EU West 1 endpoint with these static credentials,
            // whichever key is named.
            Client = new AmazonKeyManagementServiceClient(aws_accessid, aws_accesskey, Amazon.RegionEndpoint.EUWest1);
            KeyId = keyid;
        }

        public static bool IsBase64String(string base64)
        {
            // The buffer is one byte per input character, which is always enough, because base64
            // turns 4 characters into 3 bytes ("QUJD" gives 3). So only malformed text makes the
            // decode fail.
            Span<byte> buffer = new Span<byte>(new byte[base64.Length]);
            return Convert.TryFromBase64String(base64, buffer, out _);
        }

        public static Result<SigningAlgorithmSpec> GetKMSAlgorithm(SigningAlgorithm algorithm)
        {
            Result<SigningAlgorithmSpec> result = new Result<SigningAlgorithmSpec>();
            // Looks up the KMS constant by the enum member's name; the error is added only when
            // that lookup gives null.
            result.Object = SigningAlgorithmSpec.FindValue(algorithm.ToString());
            if (result.Object == null)
                result.AddError("Unknown requested signing algorithm: " + algorithm.ToString());
            return result;
        }

        internal static Result<SigningAlgorithm> FromKMSAlgorithm(SigningAlgorithmSpec kmsalgorithm)
        {
            Result<SigningAlgorithm> result = new Result<SigningAlgorithm>();
            // Matches the KMS constant's string value against enum member names; no match yields
            // an error and leaves Object unset.
            if (EnumUtils.GetByName<SigningAlgorithm>(kmsalgorithm.Value) is SigningAlgorithm algorithm)
                result.Object = algorithm;
            else
                result.AddError("Unknown requested signing algorithm: " + kmsalgorithm.ToString());
            return result;
        }

        public Result<SignatureDetails<TSchema>> Sign<TSchema>(SignMessage<TSchema> message, HashingAlgorithm? algo_digest = HashingAlgorithm.HASH_SHA256, string? signature_filename = null, SigningAlgorithmSpec? algorithm = null)
            where TSchema : Model.SignMessageSchema, new()
        {
            // With no algorithm given, RSASSA-PSS with SHA-256 is used.
            algorithm ??= SigningAlgorithmSpec.RSASSA_PSS_SHA_256;
            Result<SignatureDetails<TSchema>> result = new Result<SignatureDetails<TSchema>>();
            SignatureDetails<TSchema> details = new SignatureDetails<TSchema>();

            // Built from the alias name alone; no KMS call is made here.
            details.PublicKey = new CryptographicKeyDER(KeyAliasName);
            byte[]? MessageValue = null;
            details.Message = message;
            // Data is hashed when a digest algorithm is given (SHA-256 by default) or when it is
            // longer than 4096 characters. For example, null with 5000 characters still hashes
            // with SHA-256, while null with 100 characters signs the raw text. This step runs
            // before the try block.
            if (algo_digest != null || message.Data.Length > 4096)
            {
                algo_digest ??= HashingAlgorithm.HASH_SHA256;
                var hash = API.Utils.Crypto.HashData<TSchema>(message.Data, "", algo_digest.Value);
                result.Merge(hash);
                if (!hash.Finished)
                    return result;
                details.MessageDigest = new TextValue(hash.Object!.SignatureBinary);
            }
            // NONE marks raw signing; Verify relies on this value to choose RAW or DIGEST.
            details.DigestAlgorithm = algo_digest ?? HashingAlgorithm.NONE;

            try
            {
                Result<SigningAlgorithm> identified = FromKMSAlgorithm(algorithm);
                if (!result.CheckAndMerge(identified).Finished)
                    return result;
                details.SigningAlgorithm = identified.Object;

                // The message type must match what was sent: digest bytes need DIGEST, plain text
                // needs RAW.
                KMSMessageType kmstype = KMSMessageType.DIGEST;  //if using a pre-computed message digest
                if (details.DigestAlgorithm != HashingAlgorithm.NONE)
                    MessageValue = details.MessageDigest.Bytes;
                else
                {
                    MessageValue = Encoding.UTF8.GetBytes(details.Message.Data ?? "");
                    kmstype = KMSMessageType.RAW;  //if passing a message source to be signed
                }


                using MemoryStream ms = new MemoryStream(MessageValue);
                SignRequest requestSign = new SignRequest
                {
                    KeyId = KeyId,
                    Message = ms,
                    MessageType = kmstype.ToString(),
                    SigningAlgorithm = algorithm
                };

                // Blocks the calling thread until KMS answers.
                SignResponse responseSign = Client.SignAsync(requestSign).GetAwaiter().GetResult();

                if (responseSign.HttpStatusCode == HttpStatusCode.OK)
                {
                    details.SignatureValue = new TextValue(responseSign.Signature.ToArray());
                    if (signature_filename != null)
                        File.WriteAllTextAsync(signature_filename, Convert.ToBase64String(responseSign.Signature.ToArray()));
                    // Object is set only on an OK response, so callers see no details on failure.
                    result.Object = details;
                }
                else
                    result.AddError(responseSign.HttpStatusCode.ToString());
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        public Result<bool> Verify(ISignatureDetails details)
        {
            // Cleared first, so every early return or caught exception leaves the details
            // unverified.
            details.IsVerified = false;
            Result<bool> result = new Result<bool>();
            // A missing algorithm falls back to the enum's default (zero) value.
            SigningAlgorithm algorithm = details.SigningAlgorithm ?? default ;
            byte[]? MessageValue = null;
            KMSMessageType kmstype;
            if (details.DigestAlgorithm != HashingAlgorithm.NONE)
            {
                kmstype = KMSMessageType.DIGEST;
                // The digest is recomputed with SHA-256 whatever DigestAlgorithm holds.
                HashingAlgorithm digest_algorithm = HashingAlgorithm.HASH_SHA256;
                if (algorithm == SigningAlgorithm.RSASSA_PSS_SHA_256)
                    digest_algorithm = HashingAlgorithm.HASH_SHA256;
                var hashed =details.CalculateMessageDigest(digest_algorithm);
                result.Merge(hashed);
                // Stops if hashing or anything merged so far reported errors.
                if (!result.Finished)
                    return result;
            }
            else
                kmstype = KMSMessageType.RAW;
            // Maps the stored algorithm back to its KMS constant; an unmapped one ends
            // verification with an error.
            var confirmed = GetKMSAlgorithm(algorithm);
            result.Merge(confirmed);
            if (!result.Finished)
                return result;

            try
            {
                SigningAlgorithmSpec kms_signing_algorithm = confirmed.Object!;

                // The bytes sent are read from details.MessageDigest after CalculateMessageDigest
                // has run above.
                if (kmstype == KMSMessageType.DIGEST) //if using a pre-computed message digest
                    MessageValue = details.MessageDigest.Bytes;
                else
                    MessageValue = Encoding.UTF8.GetBytes(details.MessageData??"");

                using MemoryStream ms = new MemoryStream(MessageValue);
                using MemoryStream sig = new MemoryStream(details.SignatureBinary);

                VerifyRequest requestVerify = new VerifyRequest()
                {
                    KeyId = KeyId,
                    Message = ms,
                    MessageType = kmstype.ToString(),
                    Signature = sig,
                    SigningAlgorithm = kms_signing_algorithm
                };

                VerifyResponse responseVerify = Client.VerifyAsync(requestVerify).GetAwaiter().GetResult();

                if (responseVerify.HttpStatusCode == HttpStatusCode.OK)
                {
                    // SignatureValid is nullable; only an explicit true counts as verified.
                    details.IsVerified= responseVerify.SignatureValid == true;
                    result.Object = details.IsVerified;
                }
                else
                    result.AddError(responseVerify.HttpStatusCode.ToString());
            }
            catch (Exception ex)
            {
                // KMS reports a signature that does not match by throwing, so such a case ends up
                // here with IsVerified still false.
                result.AddException(ex);
            }

            return result;
        }

        public Result<CryptographicKeyInfo> GetPublicKey(string? keyid_alias = null)
        {
            // Accepts a key ID, ARN or alias; if none is given, falls back to this instance's
            // KeyId.
            keyid_alias = keyid_alias ?? KeyId;

            Result<CryptographicKeyInfo> result = new Result<CryptographicKeyInfo>();

            try
            {
                var request = new GetPublicKeyRequest
                {
                    KeyId = keyid_alias
                };

                var response = Client.GetPublicKeyAsync(request).GetAwaiter().GetResult();
                if (response.HttpStatusCode == HttpStatusCode.OK)
                {
                    byte[] rawdata = response.PublicKey.ToArray();
                    // The bytes KMS returns are the DER-encoded public key, stored under the
                    // requested identifier with Base64 as the text encoding.
                    result.Object = new CryptographicKeyInfo(keyid_alias, rawdata, API.Utils.Encoders.TextEncoding.Base64);
                }
                else
                    result.AddError(response.HttpStatusCode.ToString());
            }
            catch (Exception ex)
            {
                // Only the exception message is kept here, whereas Sign and Verify record the
                // whole exception.
                result.AddError(ex.Message);
            }

            return result;
        }
    }
}

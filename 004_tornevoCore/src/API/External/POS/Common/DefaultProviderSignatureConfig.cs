using tornevo.Core.API.External.POS.Common;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.External.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.Utils;
using System.Security.Cryptography;
using System.Text;

namespace tornevo.Core.API.External.POS.Common
{
	/// <summary>
	/// Defines provider default bind data for ECDSA signature verification
	/// </summary>
	public class DefaultProviderSignatureConfig : IProviderSignatureConfig
	{
		/// <summary>
		/// The default format is the fixed-length r||s form (64 bytes on P-256), while the key-pair
		/// constructor defaults to DER.
		/// </summary>
		public DefaultProviderSignatureConfig(
			DSASignatureFormat dSASignatureFormat = DSASignatureFormat.IeeeP1363FixedFieldConcatenation,
			TextEncoding signatureEncoding = TextEncoding.Base64)
		{
			this.DigitalSignatureConfig = new ECDSASignatureConfig
				(
					systemHashingAlgorithm: HashingAlgorithm.HASH_SHA256,
					stringEncoding: Encoding.ASCII, // ECDSA public and private keys in PEM format are typed in ASCII
					signatureEncoding: signatureEncoding,
					certificate: null,
					curve: ECCurve.NamedCurves.nistP256,
					dSASignatureFormat: dSASignatureFormat // This matches C#’s format
				);

			// These settings decide the exact bytes that get signed, so the signer and verifier
			// must use identical ones or verification fails.
			this.DataEncoding = new DataEncoding(
				CommonEncodings.ScaleAndRemoveDecimal, // Amounts are written in cents, without a decimal point
                "yyyyMMddHHmmss", // Will be used to encode datetime properties
				";", // Fields will be separated by a ; character
                false,
				"null", // Null values will be filled with null text
                false,
				"[]" // Arrays will be encoded using a pair of []
            );
		}

		/// <summary>
		/// Takes both objects as given, with no defaults filled in.
		/// </summary>
		public DefaultProviderSignatureConfig(DigitalSignatureConfig digitalSignatureConfig, DataEncoding dataEncoding)
		{
			this.DigitalSignatureConfig = digitalSignatureConfig;
			this.DataEncoding = dataEncoding;
		}

		/// <summary>
		/// Runs the default constructor first, so SetKeys writes into the config it just created.
		/// </summary>
		public DefaultProviderSignatureConfig((string PublicPemKey, string PrivatePemKey) keys,
			DSASignatureFormat dSASignatureFormat = DSASignatureFormat.Rfc3279DerSequence,
			TextEncoding signatureEncoding = TextEncoding.Base64) : this(dSASignatureFormat, signatureEncoding)
		{
			this.SetKeys(keys);
		}

		public void SetKeys((string publicKey, string privateKey) keys)
		{
			// Captures the tuple, so the keys are read when fetched, not copied into the config.
			this.DigitalSignatureConfig.FetchPublicPemKey = () => keys.Item1;
            this.DigitalSignatureConfig.FetchPrivatePemKey = () => keys.Item2;
		}

		public (string publicKey, string privateKey) GetKeys()
		{
			return (DigitalSignatureConfig.GetPublicPemKey(), DigitalSignatureConfig.GetPrivatePemKey());
		}

		/// <summary>
		/// Implements the ECDSA digital signature config
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public DigitalSignatureConfig DigitalSignatureConfig { get; set; }

		/// <summary>
		/// Implements ECDSA message encoding config
		/// </summary>
		public DataEncoding DataEncoding { get; set; }
	}
}

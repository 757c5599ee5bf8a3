using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.Model;

namespace tornevo.Core.API.Utils
{
	/// <summary>
	/// How a digital signature is made: algorithm, digest, the text encoding of the signed data and of
	/// the signature, and where the PEM keys are fetched from.
	/// </summary>
	public abstract class DigitalSignatureConfig
	{
		protected DigitalSignatureConfig(SigningAlgorithm signingAlgorithm, HashingAlgorithm hashingAlgorithm, Encoding stringEncoding, TextEncoding signatureEncoding)
		{
			SigningAlgorithm = signingAlgorithm;
			HashingAlgorithm = hashingAlgorithm;
			StringEncoding = stringEncoding ?? Encoding.UTF8;
			SignatureEncoding = signatureEncoding;
		}

		public SigningAlgorithm SigningAlgorithm { get; }
		public HashingAlgorithm HashingAlgorithm { get; }
		/// <summary>
		/// Turns the text to sign into bytes.
		/// </summary>
		public Encoding StringEncoding { get; }
		/// <summary>
		/// How the signature bytes are written as text.
		/// </summary>
		public TextEncoding SignatureEncoding { get; set; }

		public Func<string> FetchPublicPemKey { get; set; }
		public Func<string> FetchPrivatePemKey { get; set; }

		public string GetPublicPemKey() => FetchPublicPemKey?.Invoke();
		public string GetPrivatePemKey() => FetchPrivatePemKey?.Invoke();

		/// <summary>
		/// The signature made by the last SignData call.
		/// </summary>
		public byte[] LastSignature { get; private set; }

		public Result<byte[]> SignData(string text)
		{
			var r = new Result<byte[]>();
			r.Execute(() =>
			{
				var key = GetPrivatePemKey();
				if (string.IsNullOrWhiteSpace(key))
					throw new CryptographicException("The private key is not set.");
				r.Object = LastSignature = Sign(StringEncoding.GetBytes(text ?? ""), key);
			});
			return r;
		}

		public Result<bool> VerifySignature(string text, byte[] signature)
		{
			var r = new Result<bool>();
			r.Execute(() =>
			{
				var key = GetPublicPemKey();
				if (string.IsNullOrWhiteSpace(key))
					throw new CryptographicException("The public key is not set.");
				r.Object = Verify(StringEncoding.GetBytes(text ?? ""), signature, key);
			});
			return r;
		}

		/// <summary>
		/// The details of the last signature made, for the given message. It is marked for
		/// verification when a public key is at hand.
		/// </summary>
		public SignatureDetails<TSchema> GetSignatureDetail<TSchema>(SignMessage<TSchema> message, string publicKey) where TSchema : SignMessageSchema, new()
		{
			if (LastSignature == null)
				return null;
			return new SignatureDetails<TSchema>(LastSignature, Configuration.Now, message, this)
			{
				IsVerified = !string.IsNullOrWhiteSpace(publicKey ?? GetPublicPemKey())
			};
		}

		protected abstract byte[] Sign(byte[] data, string privatePemKey);
		protected abstract bool Verify(byte[] data, byte[] signature, string publicPemKey);

		protected string DigestName => HashingAlgorithm == HashingAlgorithm.HASH_SHA1 ? "SHA-1" : "SHA-256";

		/// <summary>
		/// Reads a PEM key (PKCS#8, SEC1 "EC PRIVATE KEY" or SubjectPublicKeyInfo); a key pair gives its
		/// private or public half.
		/// </summary>
		protected static AsymmetricKeyParameter ReadPemKey(string pem, bool privateKey)
		{
			using var reader = new StringReader(pem.Trim());
			var obj = new PemReader(reader).ReadObject();
			return obj switch
			{
				AsymmetricCipherKeyPair pair => privateKey ? pair.Private : pair.Public,
				AsymmetricKeyParameter key when key.IsPrivate == privateKey => key,
				_ => throw new CryptographicException($"The PEM text holds no {(privateKey ? "private" : "public")} key.")
			};
		}
	}

	/// <summary>
	/// ECDSA signatures (by default on P-256), in DER or in fixed-length r||s form.
	/// </summary>
	public class ECDSASignatureConfig : DigitalSignatureConfig
	{
		public ECDSASignatureConfig(HashingAlgorithm systemHashingAlgorithm, Encoding stringEncoding, TextEncoding signatureEncoding,
			System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, ECCurve curve, DSASignatureFormat dSASignatureFormat)
			: base(SigningAlgorithm.ECDSA, systemHashingAlgorithm, stringEncoding, signatureEncoding)
		{
			Certificate = certificate;
			Curve = curve;
			SignatureFormat = dSASignatureFormat;
		}

		public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate { get; }
		public ECCurve Curve { get; }
		public DSASignatureFormat SignatureFormat { get; }

		string SignerName => DigestName + (SignatureFormat == DSASignatureFormat.Rfc3279DerSequence ? "withECDSA" : "withPLAIN-ECDSA");

		protected override byte[] Sign(byte[] data, string privatePemKey)
		{
			var signer = SignerUtilities.GetSigner(SignerName);
			signer.Init(true, ReadPemKey(privatePemKey, true));
			signer.BlockUpdate(data, 0, data.Length);
			return signer.GenerateSignature();
		}

		protected override bool Verify(byte[] data, byte[] signature, string publicPemKey)
		{
			var signer = SignerUtilities.GetSigner(SignerName);
			signer.Init(false, ReadPemKey(publicPemKey, false));
			signer.BlockUpdate(data, 0, data.Length);
			return signer.VerifySignature(signature);
		}
	}
}

namespace System.Security.Cryptography
{
	/// <summary>
	/// Stands for the DSASignatureFormat of newer .NET (not in .NET Framework 4.8): how an (EC)DSA
	/// signature is laid out.
	/// </summary>
	public enum DSASignatureFormat
	{
		IeeeP1363FixedFieldConcatenation = 0,
		Rfc3279DerSequence = 1
	}
}

/*
 * Holds the data to be signed and the record of a signature made over it. SignMessage collects
 * named parts and hands them to a schema object that builds the message. SignatureDetails pairs
 * that message with the signature bytes, the algorithms and encoding used, an optional digest of
 * the message data and the transformations applied to it. Static helpers map the SigningAlgorithm
 * enum to and from the KMS SigningAlgorithmSpec by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.KeyManagementService;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.Model;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Utils;

/// <summary>
/// A new schema instance is created for each message and does the building; this class only gathers
/// the parts and passes them on.
/// </summary>
public class SignMessage<Tschema> : ISignMessage where Tschema: SignMessageSchema, new()
{
    public SignMessage()
    {
        Schema = new Tschema();
        Parts = new Dict<string>();
    }

    /// <summary>
    /// Parts are keyed by position, so ("a", "b") becomes {"0": "a", "1": "b"}. Building runs only
    /// when at least one part was passed, so an empty call leaves the schema untouched.
    /// </summary>
    public SignMessage(params string[] dataparts) : this()
    {
        for (int x=0; x< dataparts.Length; x++)
            Parts.Add(x.ToString(), dataparts[x]);
        if (Parts.Any())
            PrepareForSigning();
    }

    /// <summary>
    /// Entries are copied into this message's own Parts rather than keeping the caller's
    /// dictionary. As with the positional form, empty input skips building.
    /// </summary>
    public SignMessage(Dict<string> dataparts) : this()
    {
        foreach (var item in dataparts)
            Parts.Add(item.Key, item.Value);
        if (Parts.Any())
            PrepareForSigning();
    }

    /// <summary>
    /// Returns a new Result with no errors; nothing BuildMessage reports is carried into it.
    /// Virtual so a subclass can add steps around the build.
    /// </summary>
    public virtual Result PrepareForSigning()
    {
        var res = new Result();
        Schema.BuildMessage(Parts);
        return res;
    }

    public Dict<string> Parts { get; set; }
    public string Data { get; set; }
    public Tschema Schema { get; set; }
}

public class MessageTransformation()
{
    public TransformationReason Reason { get; set; }
    public TextFormatEnum Format { get; set; }
    public string Message { get; set; }
    public object Object { get; internal set; }
}

public class SignatureDetails : SignatureDetails<SingleSchema>
{
}

public class SignatureDetails<TSchema> : ISignatureDetails where TSchema : SignMessageSchema, new()
{
    public SignatureDetails()
    {
        MessageTransformations = new List<MessageTransformation>();
    }

    /// <summary>
    /// Takes the signing algorithm, hashing algorithm and signature encoding from the config.
    /// </summary>
    public SignatureDetails(byte[] signature, DateTimeOffset creationTimestamp, SignMessage<TSchema> message, DigitalSignatureConfig config) :
        this(signature, creationTimestamp, config.SigningAlgorithm, message, config.HashingAlgorithm, config.SignatureEncoding)
    {
    }

    public SignatureDetails(byte[] signature, DateTimeOffset creationTimestamp, SigningAlgorithm algorithm, SignMessage<TSchema> message, HashingAlgorithm digestAlgorithm, TextEncoding signatureEncoding = TextEncoding.Base64)
    {
        CreationTimestamp = creationTimestamp;
        DigestAlgorithm = digestAlgorithm;
        // The raw bytes are wrapped once; Signature, SignatureHex and SignatureBinary all read
        // from this wrapper.
        SignatureValue = new TextValue(signature);
        SigningAlgorithm = algorithm;
        SignatureEncoding = signatureEncoding;
        Message = message;
    }

    #region DataProperties

    public string Signature => SignatureValue.Base64;

    [ModelAttributesAPI(VisibilityScope.None)]
    public string SignatureHex => SignatureValue.Hex;

    [ModelAttributesAPI(VisibilityScope.None)]
    public string SighatureBase64 => SignatureValue.Base64;
    public byte[] SignatureBinary => SignatureValue.Bytes;

    public TextValue SignatureValue { get; set; }

    [ModelAttributesAPI(VisibilityScope.None)]
    public HashingAlgorithm DigestAlgorithm { get; set; }

    [ModelAttributesAPI(VisibilityScope.None)]
    public string SigningAlgorithmText { get; internal set; }
    public SigningAlgorithm? SigningAlgorithm { get; set; }

    [ModelAttributesAPI(VisibilityScope.None)]
    public TextEncoding SignatureEncoding { get; }

    public SignMessage<TSchema> Message { get; set; }

    /// <summary>
    /// Null until CalculateMessageDigest has succeeded.
    /// </summary>
    [ModelAttributesAPI(VisibilityScope.None)]
    public string MessageDigestBase64 => MessageDigest?.Base64;

    [ModelAttributesAPI(VisibilityScope.None)]
    public string MessageDigestHex => MessageDigest?.Hex;

    [ModelAttributesAPI(VisibilityScope.None)]
    public string MessageData => Message.Data;

    [ModelAttributesAPI(VisibilityScope.None)]
    public List<MessageTransformation> MessageTransformations { get; set; }
    /// <summary>
    /// Null when the list is null or empty.
    /// </summary>
    public string FirstMessage => MessageTransformations?.FirstOrDefault()?.Message;

    [ModelAttributesAPI(VisibilityScope.None)]
    public DateTimeOffset CreationTimestamp { get; set; }

    [ModelAttributesAPI(VisibilityScope.None)]
    public bool IsVerified { get; set; }

    public CryptographicKeyInfo PublicKey { get; set; }
    public TextValue MessageDigest { get; internal set; }

    #endregion

    public string Author { get; set; }
    /// <summary>
    /// Matches by name: the enum member's text is looked up among the KMS specs, and a null lookup
    /// becomes an error on the result.
    /// </summary>
    public static Result<Amazon.KeyManagementService.SigningAlgorithmSpec> GetKMSAlgorithm(SigningAlgorithm algorithm)
    {
        var ret = new Result<Amazon.KeyManagementService.SigningAlgorithmSpec>();
        ret.Object = Amazon.KeyManagementService.SigningAlgorithmSpec.FindValue(algorithm.ToString());
        if(ret.Object == null)
            ret.AddError($"Unknown requested signing algorithm: {algorithm}");
        return ret;
    }

    /// <summary>
    /// Reverse of GetKMSAlgorithm. The spec's string value must equal an enum member's name;
    /// otherwise the result carries an error and no object.
    /// </summary>
    internal static Result<SigningAlgorithm> FromKMSAlgorithm(Amazon.KeyManagementService.SigningAlgorithmSpec kmsalgorithm)
    {
        var ret = new Result<SigningAlgorithm>();
        if (EnumUtils.GetByName<SigningAlgorithm>(kmsalgorithm.Value) is SigningAlgorithm algorithm)
            ret.Object = algorithm;
        else
            ret.AddError($"Unknown requested signing algorithm: {kmsalgorithm}");
        return ret;
    }

    public string GetSignature(TextEncoding enc)
    {
        // Only Base64 gives Base64; every other encoding value gives hex.
        return enc == TextEncoding.Base64 ? Signature : SignatureHex;
    }

    public string GetTextDetails()
    {
        var ret = Message.Schema.GetTextDetails<TSchema>(this, SignatureEncoding,null);
        return ret;
    }

    /// <summary>
    /// Hashes Message.Data with the algorithm passed in, not with DigestAlgorithm. Errors from
    /// hashing are merged in, and if hashing did not finish, MessageDigest keeps its earlier value.
    /// The digest bytes are read from the SignatureBinary of the object HashData returns.
    /// </summary>
    public Result CalculateMessageDigest(HashingAlgorithm hashalgo)
    {
        Result ret = new Result();
        var hasheddata = Crypto.HashData<TSchema>(Message.Data, "",hashalgo);
        ret.Merge(hasheddata);
        if (!hasheddata.Finished)
            return ret;
        MessageDigest = new TextValue(hasheddata.Object.SignatureBinary);
        return ret;
    }

    internal virtual string GetSignatureAlgorithm()
    {
        // Text set through SigningAlgorithmText takes precedence over the enum's name.
        var text = SigningAlgorithmText ?? SigningAlgorithm.ToString();
        return text;
    }
}

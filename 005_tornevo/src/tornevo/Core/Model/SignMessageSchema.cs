/*
 * Defines the base signing schema: an identity made of Name and Version, a builder that joins
 * message parts with newlines, and a text form for signature details. That text has six
 * separator-joined fields: schema FullName, digest algorithm, signature algorithm, signature
 * encoding, public key name and encoded signature value. GetTextDetails writes this layout; the
 * static FromSignatureDetails reads the first field to choose a matching schema from a list, and
 * that schema's instance method parses the remaining fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.Model
{
    public abstract class SignMessageSchema
    {
        public int Version { get; set; }

        public string Name { get; set; }

        [System.Text.Json.Serialization.JsonIgnore]
        public string FullName => $"{Name}:{Version}";

        public static Result<SignatureDetails<TSchema>> FromSignatureDetails<TSchema>(SignMessageSchema[] schemas, string signatureinfo, string? separator = null) where TSchema : SignMessageSchema, new()
        {
            separator = separator ?? CommonAPI.NEWLINE;
            var result = new Result<SignatureDetails<TSchema>>();
            var sign = new SignatureDetails<TSchema>();
            
            string[] header = signatureinfo.Split(separator);

            string message_schema = null;
            // Split returns at least one element, so header[0] is the candidate FullName. If the
            // list is null or empty, or no schema in it has that FullName, an error naming it is
            // returned.
            if (header.Length > 0 && (message_schema = header[0]) != null)
            {
                if (schemas != null && schemas.Any())
                {
                    var schema = schemas.FirstOrDefault(x => x.FullName == message_schema);
                    if (schema != null)
                        return schema.FromSignatureDetails<TSchema>(signatureinfo, separator);
                }
            }
            result.AddError($"Cannot find message schema "+ (message_schema!=null? (": " + message_schema):""));
            return result;

           
        }
       

        public virtual Result<SignatureDetails<TSchema>> FromSignatureDetails<TSchema>(string signatureinfo, string? separator=null) where TSchema : SignMessageSchema, new()
        {

             separator = separator ?? CommonAPI.NEWLINE;
            var result = new Result<SignatureDetails<TSchema>>();
            var sign = new SignatureDetails<TSchema>();
            
            
            

            string[] header = signatureinfo.Split(separator);
            // At least six fields are needed, and extra fields are ignored. The first field must
            // equal this schema's FullName and the next three must parse as their enums; otherwise
            // control falls through to the error result.
            if (header.Length > 5)
            {
                string? _name = header[0];

                if (_name != null && (_name == this.FullName)
                    && Enum.TryParse(header[1], out HashingAlgorithm digest)
                    && Enum.TryParse(header[2], out SigningAlgorithm signature)
                    && Enum.TryParse(header[3], out TextEncoding signature_encoding) &&
                    (header[4]) != null && (header[5] is String sign_value))
                {
                        
                        
                    // The schema instance is created from this object's runtime type, so the cast
                    // succeeds only when TSchema is that type or one of its bases.
                    var schema = (TSchema)Activator.CreateInstance(GetType());
                    sign.Message = new SignMessage<TSchema>();
                    sign.Message.Schema = schema;

                    sign.SigningAlgorithm = signature;
                    sign.DigestAlgorithm = digest;

                    // The signature text is decoded according to the declared encoding, HEX or
                    // Base64. For any other encoding, SignatureValue is left unset.
                    if (signature_encoding == TextEncoding.HEX)
                        sign.SignatureValue = new TextValue(Convert.FromHexString(sign_value));
                    else if (signature_encoding == TextEncoding.Base64)
                        sign.SignatureValue = new TextValue(Convert.FromBase64String(sign_value));

                    // The key id field becomes a key reference by prefixing it with "alias/".
                    if (header[4] is String publickey_id)
                        sign.PublicKey = new CryptographicKeyInfo("alias/" + publickey_id);

                        result.Object=sign;
                        return result;
                }
            }

            // The error passes the input through TakeMaxWidth with a limit of 60 and appends
            // "...".
            result.AddError("Error parsing signature details: " + TextUtils.TakeMaxWidth(signatureinfo, 60) + "...");
            return result;
        }

        public virtual string GetTextDetails<TSchema>(SignatureDetails<TSchema> sign, TextEncoding signature_enc,
            string? separator = null) where TSchema : SignMessageSchema, new()
        {
            separator = separator ?? CommonAPI.NEWLINE;
            // The fields follow the order FromSignatureDetails expects. The signature is encoded
            // with the same encoding that is written as the fourth field, so the text can be
            // parsed back.
            return new[] { sign.Message.Schema.FullName, sign.DigestAlgorithm.ToString(), sign.GetSignatureAlgorithm(),
                    signature_enc.ToDefaultString(), sign.PublicKey.KeyName, sign.GetSignature(signature_enc) }
                .ToText(separator);
        }

        protected string ConcatenateParts(IEnumerable<string> dataparts, string separator = "")
        {
            return dataparts.ToTextLines(inc_sep: separator);
        }

        public virtual Result<string> BuildMessage(Dict<string> dataparts)
        {
            Result<string> r = new Result<string>();
            
            // Each part's value is converted to text and the results are joined with newlines.
            // Keys are dropped, so only the order of the values reaches the signed message.
            r.Object = ConcatenateParts(dataparts.Select(x=> x.Value?.ToDefaultString()), 
                separator: CommonAPI.NEWLINE);
            return r;
        }
    }

    public class SingleSchema : SignMessageSchema
    {

    }
}

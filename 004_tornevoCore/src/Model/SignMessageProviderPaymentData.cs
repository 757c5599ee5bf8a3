/*
 * Signs POS payment data for a provider and attaches the result as a payment token. The message
 * constructor stores the raw POS data string as Data. CreateSignature fetches the key pair and
 * hands the message to SignProviderSignaturePaymentData, which signs Data with the digital
 * signature settings and may verify the result. The provider-data constructor chains these steps
 * and stores the encoded signature on the provider data.
 */
using tornevo.Core.API;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.WebRequests;
using tornevo.Core.Model.POS;
using System.Collections.Generic;
using tornevo.Core.ProviderService.Interfaces;

namespace tornevo.Core.Model {

    public class ProviderSignatureUtils {

        /// <summary>
        /// Signs message.Data, then builds the signature details from the message and the first
        /// key. If those details report IsVerified, the new signature is checked against the text,
        /// and an error is added when it does not verify. If the signing step itself fails, an
        /// error naming the configured algorithm is added.
        /// </summary>
        public static Result<SignatureDetails<Schema_ProviderSignature>> SignProviderSignaturePaymentData(IProviderSignatureConfig providerSignatureConfig, (string, string) keys, string author, SignMessage<Schema_ProviderSignature> message){
            Result<SignatureDetails<Schema_ProviderSignature>> result = new();
            MessageTransformation postTransformation = default;

            var confData = providerSignatureConfig.DigitalSignatureConfig;
            var signingAlgorithm = confData.SigningAlgorithm;
            
            string textToSign = message.Data;
            var signingResult = confData.SignData(textToSign);
            result.Merge(signingResult);

            if(result.Finished){
                byte[] signature = signingResult.Object;
                result.Object = confData.GetSignatureDetail(message, keys.Item1);

                if(result.Object?.IsVerified == true){
                    var verifyingResult = confData.VerifySignature(textToSign, signature);
                    result.Merge(verifyingResult);                        
                    if(!result.Finished) return result;
                    
                    if(!verifyingResult.Object) result.AddError("Created signature cannot be verified");
                }
            }else result.AddError("Unknown requested signing algorithm: " + signingAlgorithm);

            if(postTransformation != null) result.Object.MessageTransformations.Add(postTransformation);
            
            // The author is set whenever details exist, even if verification added an error.
            if(result.Object != null) result.Object.Author = author;

            return result;
        }
    }



public class SignMessageProviderPaymentData : ProviderSignMessage<Schema_ProviderSignature> {
    public SignMessageProviderPaymentData(IProviderData providerData, IProviderSignatureConfig signconf) : this(providerData.SignatureData){
        PrepareForSigning();
        var signeddData = CreateSignature(signconf);
        // A token is stored only when signing finished. The amount falls back to 0 when the cast
        // to the ORM signature data, or its PaymentAmount, yields null.
        if(signeddData.Finished) providerData.SetSignature(new PaymentToken(providerData.InvoicingProvider, signeddData.Object, providerData.SignatureData, providerData.ProviderSignatureData.SignatureDateTime.DateTime, (providerData.ProviderSignatureData as ORM.Model.ProviderSignatureData)?.PaymentAmount ?? 0));
    }

    public SignMessageProviderPaymentData(string paymentposdata){
        MessageParts.Clear();
        MessageParts.AddRange(new(){ {MessagePart.PaymentPOSData, paymentposdata}});
        this.Schema.BuildMessage(MessageParts);
        
        // Data, not the built message parts, is the exact text that
        // SignProviderSignaturePaymentData signs.
        Data = paymentposdata;
    }
    public Result<string> CreateSignature(IProviderSignatureConfig sigconf){
        Result<string> result = new();
        
        (string privateKey, string publicKey) = sigconf.GetKeys();
        var signingResult = ProviderSignatureUtils.SignProviderSignaturePaymentData(sigconf, (privateKey, publicKey), "author", this);
        result.Merge(signingResult);
        
        if(result.Finished){
            var text64 = signingResult.Object.GetSignature(sigconf.DigitalSignatureConfig.SignatureEncoding);
            result.Object = text64;
        }

        return result;
    }
}
}

/*
 * Declares the version 1 ProviderSignature schema, whose signed message consists only of the
 * PaymentPOSData part taken from the caller's part dictionary.
 */
using System;
using System.Text.Json.Serialization;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.Model
{
    public class Schema_ProviderSignature : ProviderSignMessageSchema
    {
        
        public Schema_ProviderSignature()
        {
            this.Version = 1;
            this.Name = "ProviderSignature";
            this.Included = new MessagePart[] {MessagePart.PaymentPOSData};
        }
    }
}

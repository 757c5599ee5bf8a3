/*
 * Declares the version 1 InvoiceData signing schema, whose message is built from the UserIdentity
 * part followed by the InvoiceData part.
 */
using System;
using System.Text.Json.Serialization;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.Model
{
    public class Schema_InvoiceData : ProviderSignMessageSchema
    {

        public Schema_InvoiceData()
        {
            this.Version = 1;
            this.Name = "InvoiceData";
             this.Included = new MessagePart[] {MessagePart.UserIdentity, MessagePart.InvoiceData};
        }
    }
}

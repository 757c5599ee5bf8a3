/*
 * Adds schemas that pick named message parts from a dictionary keyed by MessagePart and pass them,
 * in the order listed in Included, to the base newline-joined message builder. A generic message
 * type carries such a part dictionary alongside its schema, and the invoice message binds it to
 * the InvoiceData schema.
 */
using System.Text.Json.Serialization;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;


namespace tornevo.Core.Model
{
    public class ProviderSignMessageSchema : SignMessageSchema
    {

        protected MessagePart[] Included { get; set; } 

        public virtual Result<string> BuildMessage(Dict<MessagePart, string> dataparts)
        {
            Result<string> r = new Result<string>();
            Dict<string> d = new Dict<string>();
            foreach (MessagePart i in Included)
                d.Add(i.ToString(), dataparts[i]);

            return base.BuildMessage(d);
        }
    }

    public class ProviderSignMessage<Tschema> : SignMessage<Tschema> where Tschema: SignMessageSchema, new()
    {
        public ProviderSignMessage()
        {
            MessageParts= new Dict<MessagePart, string>();
        }

        public ProviderSignMessage(params string[] dataparts) : base(dataparts)
        {

        }

        public Dict<MessagePart, string> MessageParts { get; set; }
    }


    public class SignMessageInvoiceData : ProviderSignMessage<Schema_InvoiceData>
    {

    }
}

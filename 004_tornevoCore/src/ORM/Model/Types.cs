/*
 * Message attribute and invoice attribute holders, plus a byte-size estimate for a message body
 * together with its attributes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace tornevo.Core.ORM.Model
{
    public class MessageAttribute
    {
        public string StringValue { get; set; }
        public string DataType { get; set; }
    }

    public class Utils
    {
        /// <summary>
        /// Counts the UTF-8 bytes of the JSON-serialised body plus, for each attribute, the bytes
        /// of its key and its StringValue; DataType is not counted. Example: a body "ab" serialises
        /// with quotes to 4 bytes, and key "k" with value "v" adds 2, for a total of 6.
        /// messageAttributes and every StringValue must be non-null, since GetByteCount throws on a
        /// null string.
        /// </summary>
        public static int CalculateMessageSize(object messageBody, Dictionary<string, MessageAttribute> messageAttributes)
        {

            string messageBodyString = Newtonsoft.Json.JsonConvert.SerializeObject(messageBody);
            int bodySize = System.Text.Encoding.UTF8.GetByteCount(messageBodyString);


            int attributeSize = 0;
            foreach (var attr in messageAttributes)
            {
                int keySize = System.Text.Encoding.UTF8.GetByteCount(attr.Key);
                int valueSize = System.Text.Encoding.UTF8.GetByteCount(attr.Value.StringValue);
                attributeSize += keySize + valueSize;
            }


            int totalSize = bodySize + attributeSize;

            return totalSize;
        }
    }

    public class InvoiceAttributes
    {
        public string ObstructionCause { get; set; }
        public string Priority { get; set; }
        public int RetryCount { get; set; }
        public string InvoiceUID { get; set; }
        public string Username { get; set; }
        public string VatNumber { get; set; }
    }
}

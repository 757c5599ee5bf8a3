/*
 * Result type for myDATA calls that adds request persistence: SaveRequestData stamps an
 * InvoiceSigning with the request schema version and the compressed invoice document, next to the
 * response handling inherited from MyDataResultCommon.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Newtonsoft.Json;
using System.Net.Http;


namespace tornevo.Core.WebRequests.MyData
{
    public class MyDataResult<T> : MyDataResultCommon<T>
    {
        /// <summary>
        /// Excluded from Newtonsoft JSON output; starts as true and is switched through
        /// SetObjectSerialization.
        /// </summary>
        [JsonIgnore]
        public bool SerializeObject { get; set; } = true;

        public MyDataResult(InvRequestKind? requestkind, string baseUrl = null) : base(requestkind, baseUrl)
        {
        }

        public override void SaveRequestData<T1>(InvoiceSigning invsign, AadeBookInvoiceType invdoc, T1 resptype)
        {
            // RequestKind must be set, since .Value throws on null; the version chosen from it
            // picks the serialization format for RequestText.
            invsign.RequestSchemaVersion = InvoiceSigning.GetSchemaVersion<AadeBookInvoiceType>(this.RequestKind.Value);
            var serialtype = InvoiceSigning.GetFromSchemaVersion(invsign.RequestSchemaVersion);
            invsign.RequestText = this.CompressToBase64<AadeBookInvoiceType>(invdoc, serialtype);
        }

        public void SetObjectSerialization(bool enable)
        {
            SerializeObject = enable;
        }

    }

}

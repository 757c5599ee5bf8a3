/*
 * Describes the request body for the RejectDeliveryNote endpoint. A note is named by QrUrl or
 * InvoiceMark, with an optional reason. The IXmlApiRequest methods return fixed values: no
 * namespace, prefix or schema location, a RejectDeliveryNoteDoc root around a
 * RejectDeliveryNoteRequest data element, and no custom elements.
 */
using System.Xml.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    [APIClassAttributes("aade_ddn_reject", "RejectDeliveryNote", APISchemaKind.RequestModel, true, SerializationOptions.__ALL)]
    public class RejectDeliveryNoteRequest : IXmlApiRequest
    {
        /// <summary>
        /// All three properties are OnlyIfPresent. Unlike the other request models, this class
        /// marks none of its properties Generated.
        /// </summary>
        [ModelPropertyAPI("qrUrl", DataProvision.OnlyIfPresent, 10)]
        public string QrUrl { get; set; }

        /// <summary>
        /// Nullable, so it can be left unset when the note is named by QrUrl.
        /// </summary>
        [ModelPropertyAPI("invoiceMark", DataProvision.OnlyIfPresent, 20)]
        public long? InvoiceMark { get; set; }

        [ModelPropertyAPI("rejectionReason", DataProvision.OnlyIfPresent, 30)]
        public string RejectionReason { get; set; }

        public string GetXmlNamespace()
        {
            return "";
        }

        public string GetNamespacePrefix()
        {
            return "";
        }

        public string GetSchemaLocation()
        {
            return "";
        }

        public string GetRootElementName()
        {
            return "RejectDeliveryNoteDoc";
        }

        public string GetDataElementName()
        {
            return "RejectDeliveryNoteRequest";
        }

        public XElement[] CreateCustomElements(XNamespace ns)
        {
            // An empty array, never null.
            return new XElement[0];
        }

        public string GetEndpointPath()
        {
            return "RejectDeliveryNote";
        }
    }
}

/*
 * Describes the request body for the RegisterTransfer endpoint. It identifies a delivery note by
 * QrUrl, adds the transport detail, and can carry an optional TransferMark. The IXmlApiRequest
 * methods return fixed values: no namespace, prefix or schema location, a TransportDoc root around
 * a Transport data element, no custom elements, and the endpoint path.
 */
using System.Xml.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DDN;
using TransportDetailType = tornevo.Core.ORM.Model.External.AADE.DDN.TransportDetailType;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    [APIClassAttributes("aade_ddn", "DeliveryNote", APISchemaKind.RequestModel, true, SerializationOptions.__ALL)]
    public class RegisterTransferRequest : IXmlApiRequest
    {
        /// <summary>
        /// Optional and nullable. Its attribute number, 5, is lower than the numbers of the other
        /// two properties.
        /// </summary>
        [ModelPropertyAPI("transferMark", DataProvision.OnlyIfPresent, 5)]
        public long? TransferMark { get; set; }

        [ModelPropertyAPI("qrUrl", DataProvision.Generated, 10)]
        public string QrUrl { get; set; }

        /// <summary>
        /// Required (Generated), unlike TransferMark.
        /// </summary>
        [ModelPropertyAPI("transportDetail", DataProvision.Generated, 20)]
        public TransportDetailType TransportDetail { get; set; }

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
            return "TransportDoc";
        }

        public string GetDataElementName()
        {
            return "Transport";
        }

        public XElement[] CreateCustomElements(XNamespace ns)
        {
            // An empty array, never null.
            return new XElement[0];
        }

        public string GetEndpointPath()
        {
            return "RegisterTransfer";
        }
    }
}

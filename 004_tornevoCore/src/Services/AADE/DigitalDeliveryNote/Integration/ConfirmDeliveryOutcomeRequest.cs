/*
 * Describes the request sent to the ConfirmDeliveryOutcome endpoint, which reports how a delivery
 * ended for the note identified by QrUrl. The property attributes give each value its API name.
 * The IXmlApiRequest methods return fixed values: no namespace, prefix or schema location, a
 * ConfirmDeliveryOutcomeDoc root around a ConfirmDeliveryOutcomeRequest data element, and no
 * custom elements.
 */
using System.Xml.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DDN;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    [APIClassAttributes("aade_ddn_confirm", "ConfirmDeliveryOutcome", APISchemaKind.RequestModel, true, SerializationOptions.__ALL)]
    public class ConfirmDeliveryOutcomeRequest : IXmlApiRequest
    {
        [ModelPropertyAPI("qrUrl", DataProvision.Generated, 10)]
        public string QrUrl { get; set; }

        /// <summary>
        /// This is the only property whose attribute passes SerializationOptions.OutputJSON
        /// explicitly.
        /// </summary>
        [ModelPropertyAPI("outcome", DataProvision.Generated, 20, SerializationOptions.OutputJSON)]
        public DeliveryOutcomeType Outcome { get; set; }

        /// <summary>
        /// Nullable and OnlyIfPresent, so leaving it null is different from sending false.
        /// </summary>
        [ModelPropertyAPI("deliveredWithoutRecipient", DataProvision.OnlyIfPresent, 30)]
        public bool? DeliveredWithoutRecipient { get; set; }

        [ModelPropertyAPI("deliveredPackaging", DataProvision.OnlyIfPresent, 40)]
        public PackagingDetailType[] DeliveredPackaging { get; set; }

        public string GetXmlNamespace()
        {
            // The prefix and schema location below are also empty, so the XML carries no namespace
            // information.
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
            return "ConfirmDeliveryOutcomeDoc";
        }

        public string GetDataElementName()
        {
            return "ConfirmDeliveryOutcomeRequest";
        }

        public XElement[] CreateCustomElements(XNamespace ns)
        {
            // An empty array, never null, so callers can iterate it without a check.
            return new XElement[0];
        }

        public string GetEndpointPath()
        {
            return "ConfirmDeliveryOutcome";
        }
    }
}

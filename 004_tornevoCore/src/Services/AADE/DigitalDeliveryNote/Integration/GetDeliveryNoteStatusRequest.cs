/*
 * Builds the GetDeliveryNoteStatus query and models its response. The request sends a note's mark,
 * and optionally the issuer's VAT number, as a query string and has no body model. The response
 * gives the note's current status and an optional lifecycle history. Each LifecycleEvent may carry
 * transport, outcome or rejection details. OutcomeDetailsType and PackagingDetailType have the
 * same fields as the outcome data in ConfirmDeliveryOutcomeRequest, though OutcomeDetailsType
 * holds the outcome as a string rather than an enum.
 */
using System;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DDN;
using TransportDetailType = tornevo.Core.ORM.Model.External.AADE.DDN.TransportDetailType;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    public class GetDeliveryNoteStatusRequest
    {
        public long Mark { get; set; }
        public string IssuerVatNumber { get; set; }

        public string GetEndpointPath()
        {
            return "GetDeliveryNoteStatus";
        }

        /// <summary>
        /// The VAT parameter is added only when it is neither null nor empty, and it is appended
        /// unchanged. For example, Mark 123 with VAT "999" gives
        /// "mark=123&amp;issuerVatNumber=999", and Mark 123 with no VAT gives "mark=123".
        /// </summary>
        public string GetQueryString()
        {
            var qs = $"mark={Mark}";
            if (!string.IsNullOrEmpty(IssuerVatNumber))
                qs += "&issuerVatNumber=" + IssuerVatNumber;
            return qs;
        }
    }

    [APIClassAttributes("aade_ddn_status", "DeliveryNoteStatusResponse", APISchemaKind.ResponseModel, true, SerializationOptions.OutputXML | SerializationOptions.OutputJSON)]
    public class DeliveryNoteStatusResponse
    {
        [ModelPropertyAPI("invoiceMark", DataProvision.Generated, 10)]
        public string InvoiceMark { get; set; }

        [ModelPropertyAPI("status", DataProvision.Generated, 20)]
        public string Status { get; set; }

        /// <summary>
        /// Nullable because the response may omit it.
        /// </summary>
        [ModelPropertyAPI("dispatchTimestamp", DataProvision.OnlyIfPresent, 30)]
        public DateTime? DispatchTimestamp { get; set; }

        /// <summary>
        /// The response may omit this, so null can mean either no events or no history returned.
        /// </summary>
        [ModelPropertyAPI("lifecycleHistory", DataProvision.OnlyIfPresent, 40)]
        public LifecycleEvent[] LifecycleHistory { get; set; }
    }

    /// <summary>
    /// One entry in the history. Its three optional detail properties hold the data for transport,
    /// outcome or rejection events.
    /// </summary>
    public class LifecycleEvent
    {
        [ModelPropertyAPI("eventType", DataProvision.Generated, 10)]
        public string EventType { get; set; }

        [ModelPropertyAPI("eventTimestamp", DataProvision.Generated, 20)]
        public DateTime EventTimestamp { get; set; }

        [ModelPropertyAPI("actorVat", DataProvision.Generated, 30)]
        public string ActorVat { get; set; }

        /// <summary>
        /// The mark of the event itself, when the response includes one.
        /// </summary>
        [ModelPropertyAPI("mark", DataProvision.OnlyIfPresent, 40)]
        public long? Mark { get; set; }

        [ModelPropertyAPI("transportDetails", DataProvision.OnlyIfPresent, 50)]
        public TransportDetailType TransportDetails { get; set; }

        [ModelPropertyAPI("outcomeDetails", DataProvision.OnlyIfPresent, 60)]
        public OutcomeDetailsType OutcomeDetails { get; set; }

        [ModelPropertyAPI("rejectionDetails", DataProvision.OnlyIfPresent, 70)]
        public RejectionDetailsType RejectionDetails { get; set; }
    }

    public class OutcomeDetailsType
    {
        [ModelPropertyAPI("outcome", DataProvision.Generated, 10)]
        public string Outcome { get; set; }

        [ModelPropertyAPI("deliveredWithoutRecipient", DataProvision.OnlyIfPresent, 20)]
        public bool? DeliveredWithoutRecipient { get; set; }

        [ModelPropertyAPI("deliveredPackaging", DataProvision.OnlyIfPresent, 30)]
        public PackagingDetailType[] DeliveredPackaging { get; set; }
    }

    /// <summary>
    /// PackagingType and Quantity are both required. OtherPackagingTypeTitle is optional.
    /// </summary>
    public class PackagingDetailType
    {
        [ModelPropertyAPI("packagingType", DataProvision.Generated, 10)]
        public int PackagingType { get; set; }

        [ModelPropertyAPI("quantity", DataProvision.Generated, 20)]
        public int Quantity { get; set; }

        [ModelPropertyAPI("otherPackagingTypeTitle", DataProvision.OnlyIfPresent, 30)]
        public string OtherPackagingTypeTitle { get; set; }
    }

    public class RejectionDetailsType
    {
        [ModelPropertyAPI("reason", DataProvision.OnlyIfPresent, 10)]
        public string Reason { get; set; }
    }
}

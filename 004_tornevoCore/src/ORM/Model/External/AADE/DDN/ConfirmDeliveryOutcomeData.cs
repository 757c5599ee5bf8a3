/*
 * Request and result shapes for confirming a delivery note's outcome. The request names the note
 * by QR URL and carries the outcome and the packaging delivered, and the result returns the
 * outcome MARK with its sync status.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public class ConfirmDeliveryOutcomeData
    {
        public string QrUrl { get; set; }
        /// <summary>
        /// Newtonsoft writes this as the enum member name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DeliveryOutcomeType Outcome { get; set; }
        public bool? DeliveredWithoutRecipient { get; set; }
        public Services.AADE.DigitalDeliveryNote.Integration.PackagingDetailType[] DeliveredPackaging { get; set; }
    }

    public class DDNConfirmDeliveryOutcomeResult
    {
        public long? DeliveryOutcomeMark { get; set; }
        public string StatusCode { get; set; }
        public bool IsSyncedWithAADE { get; set; }
        public string Message { get; set; }
    }
}

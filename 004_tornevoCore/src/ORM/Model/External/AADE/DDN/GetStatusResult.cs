/*
 * Data shapes for the delivery-note status, transfer, rejection and group-QR calls, plus the
 * transport types written to AADE XML. DDNGetStatusResult carries a note's status, dispatch time
 * and lifecycle events. RegisterTransferData is a flat transfer request whose vehicle, carrier,
 * time and coordinate fields match TransportDetailType, which nests the coordinates in
 * LocationType.
 */
using System;
using tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public class DDNGetStatusResult
    {
        /// <summary>
        /// InvoiceMark is text here, whereas RejectDeliveryNoteData holds it as long?.
        /// </summary>
        public string InvoiceMark { get; set; }
        public string Status { get; set; }
        public DateTime? DispatchTimestamp { get; set; }
        public LifecycleEvent[] LifecycleHistory { get; set; }
        public bool IsSyncedWithAADE { get; set; }
        public string Message { get; set; }
    }

  
    public class RegisterTransferData
    {
        /// <summary>
        /// QrUrl names the delivery note being transferred and is not one of TransportDetailType's
        /// properties.
        /// </summary>
        public string QrUrl { get; set; }
        public string VehicleNumber { get; set; }
        public int TransportType { get; set; }
        public string CarrierVatNumber { get; set; }
        public decimal? Longitude { get; set; }
        public decimal? Latitude { get; set; }
        public string PNumber { get; set; }
        public DateTime? TimeStamp { get; set; }
    }

    public class RejectDeliveryNoteData
    {
        public string QrUrl { get; set; }
        public long? InvoiceMark { get; set; }
        public string RejectionReason { get; set; }
    }

    public class RequestGroupQRDetailsData
    {
        public string GroupId { get; set; }
    }

    public class DDNRequestGroupQRDetailsResult
    {
        public string[] QrUrls { get; set; }
        public int QrUrlsCount { get; set; }
        public string CreatorVat { get; set; }
        public string ExpiresAt { get; set; }
        public string StatusCode { get; set; }
        public bool IsSyncedWithAADE { get; set; }
        public string Message { get; set; }
    }
    public class LocationType
    {
        /// <summary>
        /// The attribute gives the camel-case XML element name and a provision kind; its third
        /// argument rises in steps of ten in declaration order.
        /// </summary>
        [ModelPropertyAPI("longitude", DataProvision.Generated, 10)]
        public decimal? Longitude { get; set; }
        [ModelPropertyAPI("latitude", DataProvision.Generated, 20)]
        public decimal? Latitude { get; set; }
    }

    /// <summary>
    /// The same fields as RegisterTransferData, with the coordinates nested in Location. The AADE
    /// XML serializer writes and reads only attributed properties (the element names).
    /// </summary>
    public class TransportDetailType
    {
        [ModelPropertyAPI("vehicleNumber", DataProvision.Generated, 10)]
        public string VehicleNumber { get; set; }
        [ModelPropertyAPI("transportType", DataProvision.Generated, 20)]
        public int TransportType { get; set; }
        /// <summary>
        /// TimeStamp, PNumber and Location are marked OnlyIfPresent, unlike the Generated fields
        /// around them.
        /// </summary>
        [ModelPropertyAPI("timeStamp", DataProvision.OnlyIfPresent, 30)]
        public DateTime? TimeStamp { get; set; }
        [ModelPropertyAPI("carrierVatNumber", DataProvision.Generated, 40)]
        public string CarrierVatNumber { get; set; }
        [ModelPropertyAPI("pNumber", DataProvision.OnlyIfPresent, 50)]
        public string PNumber { get; set; }
        /// <summary>
        /// Nested element holding the longitude and latitude, both marked Generated.
        /// </summary>
        [ModelPropertyAPI("location", DataProvision.OnlyIfPresent, 60)]
        public LocationType Location { get; set; }
    }
}

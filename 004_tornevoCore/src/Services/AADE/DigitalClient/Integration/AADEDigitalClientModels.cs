/*
 * Defines the data shapes exchanged with the AADE digital client (DCL) service. The response
 * models extend AADEResponseBase and add one result identifier each. A correlations request
 * repackages DigitalClientCorrelationData into its FIM detail form. The vehicle use-case payloads
 * form a chain: AADEUsecaseCommonData holds the common vehicle fields, AADEGarageData adds
 * service-category fields, AADEParkingCarWashData adds a mixed-service flag on top of those, and
 * AADERentalData branches separately with movement and pickup details. Property attributes carry
 * the wire names, English and Greek labels, and an order value read by the API attribute layer.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.WebRequests.MyData;
using System;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{
    #region Response Models

    [APIClassAttributes("aade_dcl_cancel_response", "CancelClientResponse", APISchemaKind.View)]
    public class AADECancelClientResponse : AADEResponseBase
    {
        /// <summary>
        /// Nullable, so a response that carries no cancellation identifier leaves this null rather
        /// than 0.
        /// </summary>
        [ModelPropertyAPI("cancellationID", DataProvision.Display, order: 0)]
        public long? CancellationId { get; set; }

        /// <summary>
        /// StatusCode is nullable, so a response whose status was never set compares unequal to
        /// Success and reports false instead of throwing.
        /// </summary>
        public bool IsSuccess => StatusCode == ResponseTypeStatusCodeEnum.Success;

        /// <summary>
        /// Returns null in two cases. If Errors is null, the null-conditional makes the length
        /// null, and null &gt; 0 is false. If Errors is an empty array, 0 &gt; 0 is false.
        /// Otherwise only the first entry's message is returned, and any later errors are ignored.
        /// </summary>
        public string GetFirstErrorMessage() => Errors?.Length > 0 ? Errors[0].Message : null;
    }

    /// <summary>
    /// Correlation request sent as XML: it inherits the flat correlation fields and describes its
    /// envelope and endpoint through the IXmlApiRequest members below.
    /// </summary>
    public class AADEClientCorrelationsRequest : DigitalClientCorrelationData, IXmlApiRequest
    {
        public AADEClientCorrelationsRequest() { }
        /// <summary>
        /// Copies the flat correlation data and gathers the four FIM* fields into one
        /// FIMDetailType. data must not be null, because its members are read without a check.
        /// </summary>
        public AADEClientCorrelationsRequest(DigitalClientCorrelationData data)
        {
            EntityVatNumber = data.EntityVatNumber;
            Mark = data.Mark;
            FIM = new FIMDetailType
            {
                FIMNumber = data.FIMNumber,
                FIMAA = data.FIMAA,
                FIMIssueDate = data.FIMIssueDate,
                FIMIssueTime = data.FIMIssueTime
            };
            _CorrelatedDCLIds = data._CorrelatedDCLIds;
        }

        /// <summary>
        /// These members together describe the XML envelope: namespace, prefix and schema location
        /// must agree with one another, followed by the root and data element names and the
        /// relative endpoint path.
        /// </summary>
        public string GetXmlNamespace() => "http://www.aade.gr/myDATA/dcrudtcor/v1.0";
        public string GetNamespacePrefix() => "dcrudtcor";
        public string GetSchemaLocation() => "http://www.aade.gr/myDATA/dcrudtcor/v1.0 clientCorrelations-v1.1.xsd";
        public string GetRootElementName() => "ClientCorrelationDoc";
        public string GetDataElementName() => "clientCorrelation";
        /// <summary>
        /// Adds no custom elements; the result is an empty array, never null.
        /// </summary>
        public System.Xml.Linq.XElement[] CreateCustomElements(System.Xml.Linq.XNamespace ns) => Array.Empty<System.Xml.Linq.XElement>();
        public string GetEndpointPath() => "DCL/ClientCorrelations";
    }

    [APIClassAttributes("aade_dcl_correlation_response", "ClientCorrelationsResponse", APISchemaKind.View)]
    public class AADEClientCorrelationsResponse : AADEResponseBase
    {
        /// <summary>
        /// Order 30 places this after any lower-ordered fields that the attribute layer sorts by
        /// order.
        /// </summary>
        [Common("AADE Correlation ID", "Μοναδικός Αριθμός Συσχέτισης")]
        [ModelPropertyAPI("clientCorrelationID", DataProvision.Display, order: 30)]
        public long? CorrelateId { get; set; }

        public bool IsSuccess => StatusCode == ResponseTypeStatusCodeEnum.Success;

        public string GetFirstErrorMessage() => Errors?.Length > 0 ? Errors[0].Message : null;
    }

    /// <summary>
    /// Error pair whose Code is a string; AADEClientResponseError uses an int Code, so the two
    /// types cannot be swapped without conversion.
    /// </summary>
    public class ErrorDetail
    {
        [Common("Error Code", "Κωδικός Σφάλματος")]
        [ModelPropertyAPI("code", DataProvision.OrganizationMandatoryValue, order: 10)]
        public string Code { get; set; }

        [Common("Error Message", "Μήνυμα Σφάλματος")]
        [ModelPropertyAPI("message", DataProvision.OrganizationMandatoryValue, order: 20)]
        public string Message { get; set; }
    }

    #endregion

    #region Request Models

    public class AADEEntryCompletionData
    {
        /// <summary>
        /// Leaves CompletionDateTime at DateTime.MinValue and every nullable field null.
        /// </summary>
        public AADEEntryCompletionData() { }

        /// <summary>
        /// ProvidedServiceCategory and InvoiceKind are taken as non-nullable values, so any
        /// instance built here has both set even though the properties allow null. The last three
        /// arguments default to null.
        /// </summary>
        public AADEEntryCompletionData(
            DateTime completionDateTime,
            ProvidedCategoryServiceType providedServiceCategory,
            DCLInvoiceType invoiceKind,
            string providedServiceCategoryOther = null,
            OffSiteProvidedServiceType? offSiteProvidedService = null,
            DateTime? exitDateTime = null)
        {
            CompletionDateTime = completionDateTime;
            ProvidedServiceCategory = providedServiceCategory;
            InvoiceKind = invoiceKind;
            ProvidedServiceCategoryOther = providedServiceCategoryOther;
            OffSiteProvidedService = offSiteProvidedService;
            ExitDateTime = exitDateTime;
        }

        /// <summary>
        /// Not nullable, so an instance from the parameterless constructor holds DateTime.MinValue
        /// here rather than an absent value.
        /// </summary>
        [ModelAttributesAPI("completionDateTime")]
        public DateTime CompletionDateTime { get; set; }

        [ModelAttributesAPI("providedServiceCategory")]
        public ProvidedCategoryServiceType? ProvidedServiceCategory { get; set; }

        [ModelAttributesAPI("providedServiceCategoryOther")]
        public string ProvidedServiceCategoryOther { get; set; }

        [ModelAttributesAPI("invoiceKind")]
        public DCLInvoiceType? InvoiceKind { get; set; }

        [ModelAttributesAPI("offSiteProvidedService")]
        public OffSiteProvidedServiceType? OffSiteProvidedService { get; set; }

        [ModelAttributesAPI("exitDateTime")]
        public DateTime? ExitDateTime { get; set; }
    }

    /// <summary>
    /// Vehicle fields shared by all the use-case payloads use orders 10–40. The subclasses' own
    /// fields use 50–70 (rental) and 100–120 (garage chain), so the values do not overlap.
    /// </summary>
    public class AADEUsecaseCommonData
    {
        /// <summary>
        /// Backing store for VehicleCategory; the property reads and writes it directly, with no
        /// conversion or validation.
        /// </summary>
        private VehicleCategoryEnum? _vehicleCategoryValue;

        public AADEUsecaseCommonData() { }

        public AADEUsecaseCommonData(
            string vehicleRegistrationNumber,
            string foreignVehicleRegistrationNumber,
            VehicleCategoryEnum? vehicleCategory,
            string vehicleFactory)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            ForeignVehicleRegistrationNumber = foreignVehicleRegistrationNumber;
            VehicleCategory = vehicleCategory;
            VehicleFactory = vehicleFactory;
        }

        [Common("Vehicle registration number", "Αρ.Κυκλ. Οχήματος")]
        [ModelPropertyAPI("vehicleRegistrationNumber", DataProvision.Display, order: 10)]
        public string VehicleRegistrationNumber { get; set; }

        [Common("Foreign vehicle registration number", "Αρ. Κυκλ. Οχήματος Αλλοδαπής")]
        [ModelPropertyAPI("foreignVehicleRegistrationNumber", DataProvision.Display, order: 20)]
        public string ForeignVehicleRegistrationNumber { get; set; }

        /// <summary>
        /// Within this class, VehicleCategory is the only field marked Optional. VehicleFactory is
        /// marked Editable, and the two registration numbers carry no serialization options.
        /// </summary>
        [Common("Vehicle category", "Κατηγορία Οχήματος")]
        [ModelPropertyAPI("vehicleCategory", DataProvision.Display, order: 30, SerializationOptions.IncludeOnSerialize | SerializationOptions.Optional)]
        public VehicleCategoryEnum? VehicleCategory
        {
            get => _vehicleCategoryValue;
            set => _vehicleCategoryValue = value;
        }

        [Common("Vehicle manufacturer", "Εργοστάσιο Οχήματος")]
        [ModelPropertyAPI("vehicleFactory", DataProvision.Display, order: 40, SerializationOptions.IncludeOnSerialize | SerializationOptions.Editable)]
        public string VehicleFactory { get; set; }
    }

    public class AADEGarageData : AADEUsecaseCommonData
    {
        public AADEGarageData() { }

        /// <summary>
        /// Passes the vehicle fields to the base constructor, then sets the two category fields,
        /// which stay null when omitted.
        /// </summary>
        public AADEGarageData(
            string vehicleRegistrationNumber,
            string foreignVehicleRegistrationNumber,
            VehicleCategoryEnum? vehicleCategory,
            string vehicleFactory,
            ProvidedCategoryServiceType? providedServiceCategory = null,
            string providedServiceCategoryOther = null)
            : base(vehicleRegistrationNumber, foreignVehicleRegistrationNumber, vehicleCategory, vehicleFactory)
        {
            ProvidedServiceCategory = providedServiceCategory;
            ProvidedServiceCategoryOther = providedServiceCategoryOther;
        }

        [Common("Category of provided services", "Κατηγορία Παρεχόμενων Υπηρεσιών")]
        [ModelPropertyAPI("providedServiceCategory", DataProvision.Display, order: 110, SerializationOptions.IncludeOnSerialize | SerializationOptions.Editable)]
        public ProvidedCategoryServiceType? ProvidedServiceCategory { get; set; }

        [Common("Other service category description", "Περιγραφή Κατηγορίας Παρεχόμενων Υπηρεσιών Λοιπά")]
        [ModelPropertyAPI("providedServiceCategoryOther", DataProvision.Display, order: 120, SerializationOptions.IncludeOnSerialize | SerializationOptions.Editable)]
        public string ProvidedServiceCategoryOther { get; set; }
    }

    /// <summary>
    /// Parking and car-wash payload: every garage and common vehicle field, plus MixedService.
    /// </summary>
    public class AADEParkingCarWashData : AADEGarageData
    {
        public AADEParkingCarWashData() { }

        public AADEParkingCarWashData(
            string vehicleRegistrationNumber,
            string foreignVehicleRegistrationNumber,
            VehicleCategoryEnum? vehicleCategory,
            string vehicleFactory,
            ProvidedCategoryServiceType? providedServiceCategory = null,
            string providedServiceCategoryOther = null)
            : base(vehicleRegistrationNumber, foreignVehicleRegistrationNumber, vehicleCategory, vehicleFactory, providedServiceCategory, providedServiceCategoryOther)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            ForeignVehicleRegistrationNumber = foreignVehicleRegistrationNumber;
            VehicleCategory = vehicleCategory;
            VehicleFactory = vehicleFactory;
        }

        /// <summary>
        /// Neither constructor sets this, so it stays null until assigned.
        /// </summary>
        [Common("Mixed services flag", "Μικτή Υπηρεσία (Πλυντήρια & Χώροι Στάθμευσης)")]
        [ModelPropertyAPI("mixedService", DataProvision.Display, order: 100)]
        public bool? MixedService { get; set; }
    }

    public class AADERentalData : AADEUsecaseCommonData
    {
        public AADERentalData() { }

        /// <summary>
        /// Unlike the garage classes, this does not chain to the parameterized base constructor.
        /// The parameterless base constructor runs, and the common fields are assigned here
        /// instead. vehicleMovementPurpose is required, but the property is nullable, so the
        /// parameterless constructor leaves it null.
        /// </summary>
        public AADERentalData(
            string vehicleRegistrationNumber,
            string foreignVehicleRegistrationNumber,
            VehicleCategoryEnum? vehicleCategory,
            string vehicleFactory,
            VehicleMovementPurposeType vehicleMovementPurpose,
            bool? isDiffVehPickupLocation = null,
            string vehiclePickupLocation = null)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            ForeignVehicleRegistrationNumber = foreignVehicleRegistrationNumber;
            VehicleCategory = vehicleCategory;
            VehicleFactory = vehicleFactory;
            VehicleMovementPurpose = vehicleMovementPurpose;
            IsDiffVehPickupLocation = isDiffVehPickupLocation;
            VehiclePickupLocation = vehiclePickupLocation;
        }

        [Common("Vehicle movement purpose", "Σκοπός Κίνησης Οχήματος")]
        [ModelPropertyAPI("vehicleMovementPurpose", DataProvision.Display, order: 50, SerializationOptions.IncludeOnSerialize | SerializationOptions.Editable)]
        public VehicleMovementPurposeType? VehicleMovementPurpose { get; set; }

        [Common("Different pickup location flag", "Διαφορετικός Τόπος Παραλαβής Οχήματος")]
        [ModelPropertyAPI("isDiffVehPickupLocation", DataProvision.Display, order: 60, SerializationOptions.IncludeOnSerialize | SerializationOptions.Editable)]
        public bool? IsDiffVehPickupLocation { get; set; }

        [Common("Vehicle pickup location", "Τόπος Παραλαβής Οχήματος")]
        [ModelPropertyAPI("vehiclePickupLocation", DataProvision.Display, order: 70, SerializationOptions.IncludeOnSerialize | SerializationOptions.Editable)]
        public string VehiclePickupLocation { get; set; }
    }

    #endregion
}

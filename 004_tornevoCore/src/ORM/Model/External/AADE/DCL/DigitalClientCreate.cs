using System;
using System.Data;
using System.Linq;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API.Utils;
using System.Net.Http;
using static tornevo.Core.API.Utils.EnumUtils;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    /// <summary>
    /// Persisted row in the DCLRecords table; the property overrides below re-declare base members
    /// so that the [Common] captions and column bindings apply to this type.
    /// </summary>
    [Serializable()]
    [ClassAttributes(TableName = "DCLRecords", IsApiProviderReady = true)]
    [APIClassAttributes("aade_dcl", "DigitalClient", APISchemaKind.client, true,
        SerializationOptions.PublishOptions_App | SerializationOptions.PublishOptions_Public | SerializationOptions.MobilePreferredOptions)]
    public class DigitalClientCreate : DigitalClientBase
    {

        public DigitalClientCreate()
        {
            // A Code of -1 marks a record built in memory and not yet loaded from a row.
            Code = -1;
        }

        /// <summary>
        /// When keepinternalcopy is true, the base keeps its own copy of the row; the
        /// single-argument overload always passes true.
        /// </summary>
        public DigitalClientCreate(Dict row, bool keepinternalcopy = true) : base(row, null, keepinternalcopy)
        {
        }

        public DigitalClientCreate(Dict row) : this(row, true)
        {
        }

        public DigitalClientCreate(DataRow row) : base(row, null)
        {
        }

        // Override base properties with [Common] attributes for validation

        [Common("Branch number", "Αρ. Εγκατάστασης")]
        [ModelAttributes("dcls_branch")]
        public int Branch { get; set; }

        /// <summary>
        /// The local and foreign plate fields are alternatives; GetVehicleRegistrationInfo prefers
        /// the local one when both are set.
        /// </summary>
        [Common("Vehicle registration number", "Αρ. Κυκλ. Οχήματος")]
        [ModelAttributes("dcls_vehicle_reg_number")]
        public override string? VehicleRegistrationNumber { get; set; }

        [Common("Foreign vehicle registration number", "Αρ. Κυκλ. Οχήματος Αλλοδαπής")]
        [ModelAttributes("dcls_foreign_vehicle_reg")]
        public override string? ForeignVehicleRegistrationNumber { get; set; }

        [Common("Vehicle category", "Κατηγορία Οχήματος")]
        [ModelAttributes("dcls_vehicle_category", SaveEnumAsString = true)]
        public override VehicleCategoryEnum? VehicleCategory { get; set; }

        [Common("Vehicle manufacturer", "Εργοστάσιο Οχήματος")]
        [ModelAttributes("dcls_vehicle_factory")]
        public override string? VehicleFactory { get; set; }

        [Common("Vehicle movement purpose", "Σκοπός Κίνησης Οχήματος")]
        [ModelAttributes("dcls_vehicle_movement_purpose")]
        public override VehicleMovementPurposeType? VehicleMovementPurpose { get; set; }

        [Common("Different pickup location flag", "Διαφορετικός Τόπος Παραλαβής Οχήματος")]
        [ModelAttributes("dcls_is_diff_pickup_location")]
        public override bool? IsDiffVehPickupLocation { get; set; }

        [Common("Vehicle pickup location", "Τόπος Παραλαβής Οχήματος")]
        [ModelAttributes("dcls_vehicle_pickup_location")]
        public override string? VehiclePickupLocation { get; set; }

        /// <summary>
        /// Gets a formatted string representation of vehicle registration
        /// </summary>
        public string GetVehicleRegistrationInfo()
        {
            // An empty string counts as absent here, just as null does, so a blank local plate
            // falls through to the foreign plate.
            if (!string.IsNullOrEmpty(VehicleRegistrationNumber))
                return VehicleRegistrationNumber;
            // Foreign plates get a " (Foreign)" suffix; for example "AB1234" becomes "AB1234
            // (Foreign)".
            if (!string.IsNullOrEmpty(ForeignVehicleRegistrationNumber))
                return ForeignVehicleRegistrationNumber + " (Foreign)";
            // With neither plate set, the result is "N/A" rather than an empty string, so callers
            // always get displayable text.
            return "N/A";
        }

        /// <summary>
        /// Gets registration, category and manufacturer of the vehicle as one string
        /// </summary>
        public string GetVehicleDetails()
        {
            // Built from the registration text, so the result starts with "N/A" when no plate is
            // set.
            string details = GetVehicleRegistrationInfo();
            // Example: "ABC1234 - <category short text> (Ford)"; the parts for a missing category
            // or factory are left out.
            if (VehicleCategory.HasValue)
                details += " - " + VehicleCategory.Value.CommonShortDescr();
            if (!string.IsNullOrEmpty(VehicleFactory))
                details += " (" + VehicleFactory + ")";
            return details;
        }

        // Date/Time fields - override base with [Common] attributes
        [Common("Service start date", "Από Συμφωνημένη Περίοδο")]
        [ModelAttributes("dcls_fromagreedperioddate")]
        public override DateTime? FromAgreedPeriodDate { get; set; }

        [Common("Service end date", "Έως Συμφωνημένη Περίοδο")]
        [ModelAttributes("dcls_toagreedperioddate")]
        public override DateTime? ToAgreedPeriodDate { get; set; }

        // Service periodicity fields - override base with [Common] attributes
        [Common("Periodicity in months", "Περιοδικότητα Διαρκούς Μίσθωσης/Υπηρεσίας (σε μήνες)")]
        [ModelAttributes("dcls_periodicity", MinNumericValue = 0)]
        public override int? Periodicity { get; set; }

        [Common("Other periodicity description", "Περιγραφή Άλλης Περιοδικότητας")]
        [ModelAttributes("dcls_periodicityother")]
        public override string? PeriodicityOther { get; set; }

        // Customer info fields - override base with [Common] attributes
        [Common("Customer VAT number", "ΑΦΜ Πελάτη")]
        [ModelAttributes("dcls_customervatnumber")]
        public override string? CustomerVatNumber { get; set; }

        [Common("Customer country", "Χώρα Πελάτη")]
        [ModelAttributes("dcls_customercountry")]
        public override CountryType? CustomerCountry { get; set; }
    }

    /// <summary>
    /// Wrapper class for DCL creation data submission to AADE
    /// </summary>
    public class DigitalClientCreateData
    {
        /// <summary>
        /// Client service type (Τύπος Υπηρεσίας Πελάτη) - Required
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public ClientServiceType? ClientServiceType { get; set; }

        #region Vehicle Information

        /// <summary>
        /// Branch number - Required
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public int Branch { get; set; }

        /// <summary>
        /// Vehicle registration number (ΠΙΝΑΚΙΔΑ)
        /// </summary>
        public string? VehicleRegistrationNumber { get; set; }

        /// <summary>
        /// Foreign vehicle registration number (ΑΡΙΘΜΟΣ ΚΥΚΛΟΦΟΡΙΑΣ ΑΛΛΟΔΑΠΗΣ)
        /// </summary>
        public string? ForeignVehicleRegistrationNumber { get; set; }

        /// <summary>
        /// Flag indicating if using foreign vehicle registration
        /// </summary>
        public bool IsForeignVehicleRegistrationNumber { get; set; }

        /// <summary>
        /// Vehicle category
        /// </summary>
        public VehicleCategoryEnum? VehicleCategory { get; set; }

        /// <summary>
        /// Vehicle factory/manufacturer
        /// </summary>
        public string? VehicleFactory { get; set; }

        #endregion

        #region Service Contract Information

        /// <summary>
        /// Recurring service flag (ΔΙΑΡΚΗΣ ΥΠΗΡΕΣΙΑ ΜΕ ΠΕΡΙΟΔΙΚΟΤΗΤΑ) (ΑΡ. 4α ΥΠ. Α.1159396 ΕΞ 2023/15-03-2023)
        /// </summary>
        public bool? RecurringService { get; set; }

        /// <summary>
        /// Continuous rental contract flag (ΔΙΑΡΚΗΣ ΜΙΣΘΩΣΗ) (ΑΡ. 4α ΥΠ. Α.1159396 ΕΞ 2023/15-03-2023)
        /// </summary>
        public bool? ContinuousService { get; set; }

        /// <summary>
        /// Continuous lease contract flag (ΔΙΑΡΚΗΣ ΜΙΣΘΩΣΗ) (ΑΡ. 4α ΥΠ. Α.1159396 ΕΞ 2023/15-03-2023)
        /// </summary>
        public bool? ContinuousLeaseService { get; set; }

        /// <summary>
        /// Service/rental start date (ΑΠΟ ΣΥΜΦΩΝΗΘΕΙΣΑ ΠΕΡΙΟΔΟ)
        /// </summary>
        public DateTime? FromAgreedPeriodDate { get; set; }

        /// <summary>
        /// Service/rental end date (ΕΩΣ ΣΥΜΦΩΝΗΘΕΙΣΑ ΠΕΡΙΟΔΟ)
        /// </summary>
        public DateTime? ToAgreedPeriodDate { get; set; }

        /// <summary>
        /// Service periodicity in months (ΠΕΡΙΟΔΙΚΟΤΗΤΑ ΔΙΑΡΚΗΣ ΜΙΣΘΩΣΗΣ/ΥΠΗΡΕΣΙΑΣ (ΣΕ ΜΗΝΕΣ))
        /// </summary>
        public int? Periodicity { get; set; }

        /// <summary>
        /// Mixed service flag
        /// </summary>
        public bool? MixedService { get; set; }

        #endregion

        #region Customer Information

        /// <summary>
        /// Customer VAT number (ΑΦΜ Πελάτη)
        /// </summary>
        public string? CustomerVatNumber { get; set; }

        /// <summary>
        /// Customer country code (ΧΩΡΑ ΠΕΛΑΤΗ)
        /// </summary>
        public CountryType? CustomerCountry { get; set; }

        #endregion

        #region Vehicle Storage

        /// <summary>
        /// Vehicle movement purpose
        /// </summary>
        public VehicleMovementPurposeType? VehicleMovementPurpose { get; set; }

        /// <summary>
        /// Different vehicle pickup location address (Αν διαφορετικό = δήλωση Διεύθυνσης)
        /// </summary>
        public string? VehiclePickupLocation { get; set; }

        /// <summary>
        /// Flag if vehicle pickup location differs (Αν διαφορετικό = δήλωση Διεύθυνσης)
        /// </summary>
        public bool? IsDiffVehPickupLocation { get; set; }

        #endregion

        #region Additional Information

        /// <summary>
        /// Additional comments/remarks
        /// </summary>
        [System.ComponentModel.DataAnnotations.MaxLength(150)]
        public string? Comments { get; set; }

        /// <summary>
        /// Transmission failure indicator
        /// </summary>
        public byte? TransmissionFailure { get; set; }

        /// <summary>
        /// Creation date/time
        /// </summary>
        public DateTime? CreationDateTime { get; set; }

        /// <summary>
        /// Correlated DCL ID
        /// </summary>
        public long? CorrelatedDclId { get; set; }

        #endregion

        /// <summary>
        /// Only assembly-internal code can set this property, so API callers cannot supply it
        /// directly.
        /// </summary>
        public string PeriodicityOther { get; internal set; }

        /// <summary>
        /// The backing field is only a cache; the getter recomputes it from the three service flags
        /// on each read.
        /// </summary>
        private ServiceInvoicingType servicingType = ServiceInvoicingType.OneTime;
        public ServiceInvoicingType ServicingType
        {
            get
            {
                // Reading the property overwrites the cached value with whatever the flags imply,
                // so a value set earlier is kept only if the flags still map to it. When no flag
                // combination maps to a type, the result falls back to OneTime.
                this.servicingType = SetServiceInvoicingType() ?? ServiceInvoicingType.OneTime;
                return this.servicingType;
            }
            set
            {
                // Setting the property also rewrites all three flags, so the flags and the type
                // stay consistent.
                servicingType = value;
                SetFromServiceInvoicingType(value);
            }
        }

        /// <summary>
        /// At most one of the three flags ends up true. A null value, or any type other than the
        /// three handled ones, clears all three flags.
        /// </summary>
        public void SetFromServiceInvoicingType(ServiceInvoicingType? value)
        {
            if (value == null)
            {
                this.RecurringService = false;
                this.ContinuousService = false;
                this.ContinuousLeaseService = false;
            }
            else if (value.Value == ServiceInvoicingType.Recurring)
            {
                this.RecurringService = true;
                this.ContinuousService = false;
                this.ContinuousLeaseService = false;
            }
            else if (value == ServiceInvoicingType.ContinuousRightsAcquisition)
            {
                this.RecurringService = false;
                this.ContinuousService = true;
                this.ContinuousLeaseService = false;
            }
            else if (value == ServiceInvoicingType.ContinuousLeaseService)
            {
                this.RecurringService = false;
                this.ContinuousService = false;
                this.ContinuousLeaseService = true;
            }
            else
            {
                this.RecurringService = false;
                this.ContinuousService = false;
                this.ContinuousLeaseService = false;
            }
        }


        /// <summary>
        /// Despite its name, this method reads the flags and derives the type from them. Missing
        /// flags count as false. When the strict decision returns null, the method returns null and
        /// leaves the cache untouched.
        /// </summary>
        public ServiceInvoicingType? SetServiceInvoicingType()
        {
            ServiceInvoicingType type;
            var newType = DigitalClientBase.DecideServiceInvoicingTypeStrict(RecurringService ?? false, ContinuousService ?? false, ContinuousLeaseService ?? false);
            if (newType != null)
            {
                type = newType.Value;
                servicingType = type;
                return type;
            }
            return null;
        }

        public string? CustomerInfo { get; set; }
    }


    /// <summary>
    /// Result class for DCL creation response
    /// </summary>
    public class DigitalClientCreateResult
    {
        /// <summary>
        /// DCL unique ID (Μοναδικός Αριθμός Δήλωσης ΑΑΔΕ)
        /// </summary>
        public long DclId { get; set; }

        /// <summary>
        /// Local record ID in DCLRecords table
        /// </summary>
        public int LocalRecordId { get; set; }

        /// <summary>
        /// DCL submission timestamp
        /// </summary>
        public DateTime CreationDateTime { get; set; }

        /// <summary>
        /// Current status/phase
        /// </summary>
        public WorkflowPhase CurrentPhase { get; set; }

        /// <summary>
        /// Status message from AADE
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Complete DCL record for further processing
        /// </summary>
        public DigitalClientCreate Record { get; set; }
    }


    /// <summary>
    /// Search/Filter criteria for retrieving DCL records
    /// </summary>
    public class DigitalClientSearchCriteria
    {
        /// <summary>
        /// Minimum DCL ID (Μοναδικός Αριθμός Δήλωσης ΑΑΔΕ) for filtering
        /// </summary>
        public long? MinDclId { get; set; }

        /// <summary>
        /// Maximum DCL ID (Μοναδικός Αριθμός Δήλωσης ΑΑΔΕ) for filtering
        /// </summary>
        public long? MaxDclId { get; set; }

        /// <summary>
        /// Entity VAT number (ΑΦΜ Επιχείρησης)
        /// </summary>
        public string? EntityVatNumber { get; set; }

        /// <summary>
        /// Client service type filter
        /// </summary>
        public ClientServiceType? ClientServiceType { get; set; }

        /// <summary>
        /// Vehicle registration number filter
        /// </summary>
        public string? VehicleRegistrationNumber { get; set; }

        /// <summary>
        /// Branch number (Αρ. Εγκατάστασης) filter
        /// </summary>
        public int? Branch { get; set; }

        /// <summary>
        /// Created from date filter
        /// </summary>
        public DateTime? CreatedFrom { get; set; }

        /// <summary>
        /// Created to date filter
        /// </summary>
        public DateTime? CreatedTo { get; set; }

        /// <summary>
        /// Current phase/status filter
        /// </summary>
        public WorkflowPhase? CurrentPhase { get; set; }

        /// <summary>
        /// Filter by AADE synchronization status
        /// </summary>
        public bool? IsSyncedWithAADE { get; set; }

        /// <summary>
        /// Filter for cancelled records only
        /// </summary>
        public bool? IsCancelled { get; set; }

        /// <summary>
        /// Maximum number of records to retrieve
        /// </summary>
        public int? MaxRecords { get; set; }
    }
}

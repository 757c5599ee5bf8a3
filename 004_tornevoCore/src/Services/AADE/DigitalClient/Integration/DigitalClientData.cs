using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.External.AADE.DCL;

using System.ComponentModel.DataAnnotations;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{
    #region DCL Data valid for Integration Testing for Updating and Completing

    /// <summary>
    /// Data structure for completing an existing DCL record
    /// </summary>
    /// <remarks>
    /// Documentation Reference:
    /// - API Usage: API-USAGE-DCL_2.37.md, Section: Record Completion
    /// - Field Definitions: Mandatory for DCL entry completion
    /// </remarks>
    [Serializable]
    public class DigitalClientCompletionData
    {
        
        /// <summary>
        /// Initial DCL ID to be completed
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Αρ. ΨΠΕ Αρχικής Εγγραφής" (Initial DCL Registry Number)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 36-37
        /// - Note: Mandatory attribute for entry completion
        /// </remarks>
        [ModelPropertyAPI("dclId", DataProvision.Get, 0, SerializationOptions.Serialize)]
        [Required]
        public long DclId { get; set; }
        
        /// <summary>
        /// Local record code (optional)
        /// </summary>
        [ModelPropertyAPI("localRecordCode", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public int? LocalRecordCode { get; set; }
        
        /// <summary>
        /// Service completion timestamp
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Ημ/νία και Ώρα λήξης Παροχής Υπηρεσιών" (Service Completion Date and Time)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 88-91
        /// - Data Type: Date and Time
        /// </remarks>
        [ModelPropertyAPI("completionDateTime", DataProvision.Get, 0, SerializationOptions.Serialize)]
        [Required]
        public DateTime CompletionDateTime { get; set; }
        
        /// <summary>
        /// Vehicle exit datetime (optional)
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Ημ/νία και Ώρα εξόδου Οχήματος" (Vehicle Exit Date and Time)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 92-93
        /// </remarks>
        [ModelPropertyAPI("exitDateTime", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public DateTime? ExitDateTime { get; set; }
        
        /// <summary>
        /// Service category
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Κατηγορία εργασιών" (Category of Works)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 98-100
        /// - Available Values: Check "Πινάκας 3 Παρεχόμενων Υπηρεσιών"
        /// </remarks>
        [ModelPropertyAPI("providedServiceCategory", DataProvision.Get, 0, SerializationOptions.Serialize)]
        [Required]
        public ProvidedCategoryServiceType? ProvidedServiceCategory { get; set; }
        
        /// <summary>
        /// Other service category description (required if ProvidedServiceCategory is Other)
        /// </summary>
        [ModelPropertyAPI("providedServiceCategoryOther", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string ProvidedServiceCategoryOther { get; set; }
        
        /// <summary>
        /// Invoice document type
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Είδος Παραστατικού" (Document Type)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 111-114
        /// - Available Values: Check "Πινάκας 4 Τύπων Παραστατικού"
        /// </remarks>
        [ModelPropertyAPI("invoiceKind", DataProvision.Get, 0, SerializationOptions.Serialize)]
        [Required]
        public DCLInvoiceType? InvoiceKind { get; set; }
        
        /// <summary>
        /// Off-site service provision type (optional)
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Παροχή Υπηρεσιών εκτός Εγκατάστασης" (Provision of Services Off-Site)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 41-42
        /// </remarks>
        [ModelPropertyAPI("offSiteProvidedService", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public OffSiteProvidedServiceType? OffSiteProvidedService { get; set; }
        
        /// <summary>
        /// Agreed service amount
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Συμφωνηθέν Ποσό" (Agreed Amount)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 119-123
        /// - Data Type: Decimal (max 15 digits, 2 decimal places)
        /// </remarks>
        [ModelPropertyAPI("amount", DataProvision.Get, 0, SerializationOptions.Serialize)]
        [Required]
        public decimal Amount { get; set; }
        
        /// <summary>
        /// Non-issue reason type
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "ΑΙΤΙΟΛΟΓΙΑ ΜΗ ΕΚΔΟΣΗΣ ΠΑΡΑΣΤΑΤΙΚΟΥ" (Reason for non-issue of document)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 46, 132-134
        /// - Available Values: Check Table "Πινάκας 11 Αιτιολογία μη Έκδοσης Παραστατικού"
        /// </remarks>
        [ModelPropertyAPI("reasonNonIssueType", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public ReasonNonIssueType? ReasonNonIssueType { get; set; }
        
        /// <summary>
        /// Invoice counterparty
        /// </summary>
        [ModelPropertyAPI("invoiceCounterparty", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string InvoiceCounterparty { get; set; }
        
        /// <summary>
        /// Counterparty country (MANDATORY if InvoiceCounterparty is set)
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Χώρα Αντισυμβαλλόμενου" (Counterparty Country)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 56-58
        /// - Note: Must be 2-letter ISO country code
        /// </remarks>
        [ModelPropertyAPI("invoiceCounterpartyCountry", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string InvoiceCounterpartyCountry { get; set; }
        
        /// <summary>
        /// ΑΦΜ Επιχείρησης (Entity VAT Number)
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "ΑΦΜ Επιχείρησης" (Entity VAT Number)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 147-150
        /// - Available Values: Check "Πινάκας 13 VAT Numbers"
        /// </remarks>
        [ModelPropertyAPI("entityVatNumber", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string EntityVatNumber { get; set; }
        
        /// <summary>
        /// ΑΦΜ Συνεργαζόμενης Επιχείρησης  
        /// </summary>
        [ModelPropertyAPI("cooperatingVatNumber", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string CooperatingVatNumber { get; set; }
        
        /// <summary>
        /// ΑΡ. ΚΑΤΑΣΤΗΜΑΤΟΣ (Other Branch Number)
        /// </summary>
        [ModelPropertyAPI("otherBranch", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public int? OtherBranch { get; set; }
        
        /// <summary>
        /// Flag indicating if vehicle returns to a different location
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Επιστροφή εκτός Εγκατάστασης" (Return Outside Installation)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 74-77
        /// </remarks>
        [ModelPropertyAPI("isDiffVehReturnLocation", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public bool IsDiffVehReturnLocation { get; set; }
        
        /// <summary>
        /// Vehicle return location if different from service provision location
        /// </summary>
        [ModelPropertyAPI("vehicleReturnLocation", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string VehicleReturnLocation { get; set; }
        
        /// <summary>
        /// Additional comments or observations
        /// </summary>
        [ModelPropertyAPI("comments", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string Comments { get; set; }
        
        /// <summary>
        /// User who completed the service
        /// </summary>
        [ModelPropertyAPI("completedBy", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        public string CompletedBy { get; set; }
        
        /// <summary>
        /// Converts completion data to update data for API submission
        /// </summary>
        /// <returns>DigitalClientUpdateData ready for API</returns>
        public DigitalClientUpdateData ToUpdateData()
        {
            // Copies the completion fields into an update payload, with DclId going to
            // InitialDclId. CompletedBy, LocalRecordCode and CompletionTimestamp have no
            // counterpart and are dropped. EntryCompletion and NonIssueInvoice are left null, so
            // an update built here does not set them. IsDiffVehReturnLocation widens from bool to
            // bool?, so the update always carries an explicit true or false, never null.
            return new DigitalClientUpdateData
            {
                InitialDclId = DclId,
                CompletionDateTime = CompletionDateTime,
                ExitDateTime = ExitDateTime,
                ProvidedServiceCategory = ProvidedServiceCategory,
                ProvidedServiceCategoryOther = ProvidedServiceCategoryOther,
                InvoiceKind = InvoiceKind,
                OffSiteProvidedService = OffSiteProvidedService,
                Amount = Amount,
                ReasonNonIssueType = ReasonNonIssueType,
                InvoiceCounterparty = InvoiceCounterparty,
                InvoiceCounterpartyCountry = InvoiceCounterpartyCountry,
                EntityVatNumber = EntityVatNumber,
                CooperatingVatNumber = CooperatingVatNumber,
                OtherBranch = OtherBranch,
                IsDiffVehReturnLocation = IsDiffVehReturnLocation,
                VehicleReturnLocation = VehicleReturnLocation,
                Comments = Comments
            };
        }

        /// <summary>
        /// Validates that all required fields for potential entry completion are present
        /// </summary>
        /// <returns>True if data can be used for update/completion, false otherwise</returns>
        public bool IsValid()
        {
            // Documentation-based validation for DCL update/completion
            
            // Required fields according to AADE API documentation
            if (DclId <= 0) return false;                                       // Mandatory field
            // The [Required] attribute cannot catch a missing category, because a nullable enum
            // left unset passes as null, so the check has to be made here. A null category makes
            // the data unusable for completion.
            if (ProvidedServiceCategory == null) return false;                  // Required for completion
            // Zero and negative amounts are both rejected, so an entry completed through this
            // model always has a positive agreed amount. For example, 0.00 fails and 0.01 passes.
            // The decimal range stated in the remarks is not enforced here.
            if (Amount <= 0) return false;                                      // Service amount required for completion

            // Conditional validation rules
            if (ProvidedServiceCategory == ProvidedCategoryServiceType.Other && 
                string.IsNullOrEmpty(ProvidedServiceCategoryOther)) return false;
                
            // A different return location needs a non-empty address. When the flag is false, any
            // value in VehicleReturnLocation is accepted and still copied by ToUpdateData.
            if (IsDiffVehReturnLocation && string.IsNullOrEmpty(VehicleReturnLocation)) return false;

            // Only the fields above are checked. CompletionDateTime, InvoiceKind, the counterparty
            // and country pairing, and the VAT numbers pass through here unchecked, so the API is
            // the only place those rules are applied.
            return true;
        }

        /// <summary>
        /// Timestamp of the completion record
        /// </summary>
        [ModelPropertyAPI("completionTimestamp", DataProvision.Get, 0, SerializationOptions.Serialize)]
        public DateTime CompletionTimestamp { get; set; } = DateTime.UtcNow;
    }
    #endregion

    #region Structured Setup for Providing DCL and Updating

    /// <summary>
    /// Payload for updating or completing an existing entry by InitialDclId. Every field except
    /// InitialDclId is nullable or a reference type, so a partial update can leave fields unset.
    /// The numbers 10 to 40 on the last four properties are order values given to ModelPropertyAPI,
    /// and every other property uses 0.
    /// </summary>
    [Serializable]
    public class DigitalClientUpdateData
    {
        /// <summary>
        /// Initial DCL ID to update
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Αρ. ΨΠΕ Αρχικής Εγγραφής" (Initial DCL Registry Number)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 36-37
        /// - Note: Mandatory attribute for entry completion
        /// </remarks>
        [ModelPropertyAPI("initialDclId", DataProvision.Get, 0, SerializationOptions.Serialize)]
        [Required]
        [Common("Initial DCL ID to update", "Αρχική Εγγραφή Ψηφιακού Πελατολογίου")]
        public long InitialDclId { get; set; }

        /// <summary>
        /// Service category
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Κατηγορία εργασιών / πωλήσεων" (Category of works/sales) - Updated from 'services'
        /// - Source: API-USAGE-DCL_2.37.md, Lines 98-100
        /// - Available Values: Check "Πινάκας 3 Παρεχόμενων Υπηρεσιών"
        /// </remarks>
        [ModelPropertyAPI("providedServiceCategory", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Category of provided services", "Κατηγορία Παρεχόμενων Υπηρεσιών")]
        public ProvidedCategoryServiceType? ProvidedServiceCategory { get; set; }
        
        /// <summary>
        /// Description of other service category when Type is 3 (Λοιπά)
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Περιγραφή 'Λοιπά' (Observations)" - Updated field 'servicesOther'
        /// - Source: API-USAGE-DCL_2.37.md, Line 200
        /// </remarks>
        [ModelPropertyAPI("providedServiceCategoryOther", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Other service category description", "Περιγραφή Κατηγορίας Παρεχόμενων Υπηρεσιών Λοιπά")]
        public string? ProvidedServiceCategoryOther { get; set; }
        
        /// <summary>
        /// Off-site services provision
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: Equivalent to "Παροχή Υπηρεσιών εκτός Εγκατάστασης" (Provision of Services Off-Site)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 41-42
        /// </remarks>
        [ModelPropertyAPI("offSiteProvidedService", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Off-site service provision", "Παροχή Υπηρεσιών εκτός Εγκατάστασης")]
        public OffSiteProvidedServiceType? OffSiteProvidedService { get; set; }
        
        /// <summary>
        /// Service completion date/time
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Ημ/νία και Ώρα λήξης Παροχής Υπηρεσιών" (Service Completion Date and Time)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 88-91
        /// - Data Type: Date and Time
        /// </remarks>
        [ModelPropertyAPI("completionDateTime", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Service completion date/time", "Ημερομηνία και ώρα ολοκλήρωσης")]
        public DateTime? CompletionDateTime { get; set; }

        /// <summary>
        /// Entry completion flag
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "1) Ολοκλήρωση Εγγραφής (True-1 / False-2)" (Entry Completion)
        /// - Source: API-USAGE-DCL_2.37.md, Line 197
        /// - Data Type: Boolean
        /// </remarks>
        [ModelPropertyAPI("entryCompletion", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Entry completion flag", "Ολοκλήρωση Εγγραφής")]
        public Boolean? EntryCompletion { get; set; }
        
        /// <summary>
        /// Vehicle exit datetime
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: Not explicitly listed in basic Service Completion table, but available in full structure
        /// - Note: Optional field for enhanced service completion data
        /// </remarks>
        [ModelPropertyAPI("exitDateTime", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Vehicle exit date/time", "Ημερομηνία/Ώρα Εξόδου Οχήματος")]
        public DateTime? ExitDateTime { get; set; }
        
        /// <summary>
        /// Vehicle return to different location flag
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: Completion of Return Location from Installation
        /// - Source: API-USAGE-DCL_2.37.md, Lines 178-179
        /// </remarks>
        [ModelPropertyAPI("isDiffVehReturnLocation", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Different vehicle return location", "Επιστροφή Οχήματος σε Διαφορετική Τοποθεσία")]
        public bool? IsDiffVehReturnLocation { get; set; }
        
        /// <summary>
        /// Vehicle return location description
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Επιθυμητή τοποθεσία επιστροφής οχήματος" (desired return location)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 190-191
        /// </remarks>
        [ModelPropertyAPI("vehicleReturnLocation", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Vehicle return location address", "Διεύθυνση Επιστροφής Οχήματος")]
        public string VehicleReturnLocation { get; set; }
        
        /// <summary>
        /// Non-issue of document flag
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "ΑΙΤΙΟΛΟΓΙΑ ΜΗ ΕΚΔΟΣΗΣ ΠΑΡΑΣΤΑΤΙΚΟΥ" (Reason for non-issue of document)
        /// - Source: API-USAGE-DCL_2.37.md, Line 46 & Field 11 in Price Information table
        /// </remarks>
        [ModelPropertyAPI("nonIssueInvoice", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Non-issue invoice flag", "Μη Έκδοση Παραστατικού")]
        public bool? NonIssueInvoice { get; set; }
        
        /// <summary>
        /// Reason for non-issue of receipt
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "ΑΙΤΙΟΛΟΓΙΑ ΜΗ ΕΚΔΟΣΗΣ ΠΑΡΑΣΤΑΤΙΚΟΥ" (Reason for non-issue of document)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 132-134
        /// - Available Values: Check Table "Πινάκας 11 Αιτιολογία μη Έκδοσης Παραστατικού"
        /// </remarks>
        [ModelPropertyAPI("reasonNonIssueType", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Reason for non-issue", "Αιτιολογία mη έκδοσης Παραστατικού")]
        public ReasonNonIssueType? ReasonNonIssueType { get; set; }
        
        /// <summary>
        /// Entity VAT number
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "ΑΦΜ Επιχείρησης" (Entity VAT Number)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 147-150
        /// - Available Values: Check "Πινάκας 13 VAT Numbers"
        /// </remarks>
        [ModelPropertyAPI("entityVatNumber", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Entity VAT number", "ΑΦΜ Επιχείρησης")]
        public string EntityVatNumber { get; set; }
        
        /// <summary>
        /// Cooperating entity VAT number
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "ΑΦΜ Συνεργαζόμενης Επιχείρησης" (Cooperating Entity VAT Number)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 155-157
        /// </remarks>
        [ModelPropertyAPI("cooperatingVatNumber", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Cooperating entity VAT number", "ΑΦΜ Συνεργαζόμενης Επιχείρησης")]
        public string CooperatingVatNumber { get; set; }
        
        /// <summary>
        /// Other branch number
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "ΑΡ.ΚΑΤΑΣΤΗΜΑΤΟΣ" (Branch Number)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 159-161
        /// </remarks>
        [ModelPropertyAPI("otherBranch", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Other branch number", "Άλλο Κατάστημα")]
        public int? OtherBranch { get; set; }
        
        /// <summary>
        /// Comments/Observations field
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: Available in expanded structure for additional notes
        /// - Note: This field may exist for internal comments and observations
        /// </remarks>
        [ModelPropertyAPI("comments", DataProvision.Recieve, 0, SerializationOptions.Serialize)]
        [Common("Comments", "Σχόλια Παρατηρήσεις")]
        public string Comments { get; set; }
        
        /// <summary>
        /// Invoice document type
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Είδος Παραστατικού" (Document Type)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 111-114
        /// - Available Values: Check "Πινάκας 4 Τύπων Παραστατικού"
        /// </remarks>
        [ModelPropertyAPI("invoiceKind", DataProvision.Recieve, 10, SerializationOptions.Serialize)]
        [Common("Invoice document type", "Είδος Παραστατικού")]
        public DCLInvoiceType? InvoiceKind { get; set; } = null;

        /// <summary>
        /// Service agreed amount
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Συμφωνηθέν Ποσό" (Agreed Amount)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 119-123
        /// - Data Type: Decimal (max 15 digits, 2 decimal places)
        /// </remarks>
        [ModelPropertyAPI("amount", DataProvision.Recieve, 20, SerializationOptions.Serialize, displayFormat: "c3")]
        [Common("Service agreed amount", "Συμφωνηθέν Ποσό")]
        public decimal? Amount { get; set; } = null;
        
        /// <summary>
        /// Invoice counterparty
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Αντισυμβαλλόμενος Παραστατικού" (Invoice Counterparty)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 24-25
        /// </remarks>
        [ModelPropertyAPI("invoiceCounterparty", DataProvision.Recieve, 30, SerializationOptions.Serialize)]
        [Common("Invoice counterparty", "Αντισυμβαλλόμενος Παραστατικού")]
        public string InvoiceCounterparty { get; set; }
        
        /// <summary>
        /// Counterparty country
        /// </summary>
        /// <remarks>
        /// Documentation Reference:
        /// - Field: "Χώρα Αντισυμβαλλόμενου" (Counterparty Country)
        /// - Source: API-USAGE-DCL_2.37.md, Lines 56-57
        /// - Note: Field 18 in Price Information table
        /// </remarks>
        [ModelPropertyAPI("invoiceCounterpartyCountry", DataProvision.Recieve, 40, SerializationOptions.Serialize)]
        [Common("Invoice counterparty country", "Χώρα Αντισυμβαλλόμενου")]
        public string InvoiceCounterpartyCountry { get; set; }
    }
    
    #endregion
}

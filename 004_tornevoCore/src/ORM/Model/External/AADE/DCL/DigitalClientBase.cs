/*
 * Defines the model for an AADE digital client registry entry, plus a small value type for FIM
 * receipt details. DigitalClientBase maps database columns to properties through attributes. From
 * the stored phase, sync, completion, correlation and cancellation fields it derives a status for
 * every workflow phase, then picks the active phase from those statuses. The three service flags
 * and the single ServicingType value are kept in step by a decision helper and a flag setter, so a
 * write through ServicingType leaves at most one flag true.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public class FIMDetailType
    {
        [CommonAttribute("FIM Number", "Αριθμός ΦΗΜ")]
        public string FIMNumber { get; set; }
        [CommonAttribute("FIM Sequential Number", "Ημερήσιος Αριθμός ΦΗΜ")]
        public long? FIMAA { get; set; }
        [CommonAttribute("FIM Issue Date", "Ημερομηνία Απόδειξης ΦΗΜ")]
        public DateTime? FIMIssueDate { get; set; }
        [CommonAttribute("FIM Issue Time", "Ώρα Απόδειξης ΦΗΜ")]
        public TimeSpan? FIMIssueTime { get; set; }
        /// <summary>
        /// Valid only with a non-empty number and a positive sequence; a null FIMAA fails the
        /// lifted comparison. The date check rejects only DateTime.MinValue, so a null date still
        /// passes.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(FIMNumber) && FIMAA > 0 && FIMIssueDate != DateTime.MinValue;
        }
    }

    [Serializable]
    [APIClassAttributes("aade_dcl", "DigitalClient", APISchemaKind.PublicApi, true, SerializationOptions.API | SerializationOptions.Data | SerializationOptions.Selective)]
    public abstract class DigitalClientBase : ORMObjectSave, ITimeValue
    {
        /// <summary>
        /// Cache for ActivePhase. It is filled on the first read and kept until the setter replaces
        /// it, so later changes to the fields read by GetPhaseStatuses do not show until the cache
        /// is reset.
        /// </summary>
        private WorkflowPhase? activePhase = null;

        /// <summary>
        /// Determines the next phase of the workflow based on current phase statuses.
        /// </summary>
        [CommonAttribute("Next workflow phase", "Επόμενη Φάση Ροής Εργασιών")]
        public WorkflowPhase ActivePhase
        {
            get
            {
                if (activePhase == null)
                {
                    // Keeps phases whose status number exceeds 10, then ranks them: a completed
                    // Cancelled phase first, then the highest status, then the highest phase. If
                    // none qualifies, FirstOrDefault yields a default pair and the result is the
                    // enum's zero value.
                    activePhase = GetPhaseStatuses()
                        .Where(x => (int)x.Value > 10)
                        .OrderByDescending(x => x.Key == WorkflowPhase.Cancelled && x.Value == PhaseStatus.Completed)  //  Group matches to their ends and order by phase value
                                                                                                                       //  ---  The complicated sorting is required because of the existence of both Cancelled and Phase4 statuses.  ---
                        .ThenByDescending(x => x.Value)
                        .ThenByDescending(x => x.Key)
                        .FirstOrDefault()
                        .Key;
                }
                return (WorkflowPhase)activePhase;
            }
            set
            {
                activePhase = value;
            }
        }

        /// <summary>
        /// Determines the workflow phase status for all phases based on db records.
        /// </summary>
        public Dictionary<WorkflowPhase, PhaseStatus> GetPhaseStatuses()
        {
            // Reads the inputs once, so every phase in the projection below is judged against the
            // same values.
            bool isSynced = IsSyncedWithAADE;
            bool hasDclsId = IdDcl != null;

            WorkflowPhase phase = CurrentPhase;

            // A null completion flag counts as not completed, and a null or non-positive
            // correlated ID counts as not correlated.
            bool entryCompleted = EntryCompletion ?? false;
            bool entryCorrelated = CorrelatedDclId > 0;
            bool entryCancelled = IsCancelled;

            //  build dictionary
            Dictionary<WorkflowPhase, PhaseStatus> sortedDict =
                EnumUtils.GetAllEnumCommon<WorkflowPhase>()  //  Get all phases from enum, ExceptFirstItem
                .Where(x => (int)x.Item1 > 0)
                .OrderBy(x => (int)x.Item1)
                .Select(x =>
                {
                    //  calc status
                    PhaseStatus? status = null;
                    // The first matching branch wins. Lower, equal and higher phases are all
                    // covered, so status is always set before the cast below. Example: current
                    // phase 2, not synced, no IdDcl, not completed gives phase 1 Completed, 2
                    // Next, 3 Pending (it is phase+1 but neither synced nor completed) and 4
                    // Pending. If the record were synced, phase 2 would be Completed and phase 3
                    // Next.
                    if (x.Item1 == WorkflowPhase.Phase1 && hasDclsId)
                        status = PhaseStatus.Completed;
                    else if ((int)x.Item1 <= 3 && entryCompleted)
                        status = PhaseStatus.Completed;
                    else if ((int)x.Item1 < (int)phase)
                        status = PhaseStatus.Completed;
                    else if (x.Item1 == phase && isSynced)
                        status = PhaseStatus.Completed;
                    else if (x.Item1 == phase && !isSynced)
                        status = PhaseStatus.Next;
                    else if ((int)x.Item1 == (int)phase + 1 && (isSynced || entryCompleted))
                        status = PhaseStatus.Next;
                    else if ((int)x.Item1 > (int)phase)
                        status = PhaseStatus.Pending;

                    //  check if cancelled
                    if (entryCancelled && (
                        x.Item1 == WorkflowPhase.Phase4
                        || (x.Item1 == WorkflowPhase.Phase3 && !entryCorrelated)
                        || (x.Item1 == WorkflowPhase.Phase2 && !entryCompleted)
                        || (x.Item1 == WorkflowPhase.Phase1 && !hasDclsId)
                        ))
                        status = PhaseStatus.Cancelled;

                    // The cancellation check just above overrides the computed status. When
                    // cancelled, Phase4 always becomes Cancelled, and so do Phase3 without a
                    // correlated ID, Phase2 without entry completion and Phase1 without an IdDcl.
                    // Steps already backed by stored IDs or flags keep their status.
                    return new KeyValuePair<WorkflowPhase, PhaseStatus>(x.Item1, (PhaseStatus)status);
                })
                .ToDictionary(x => x.Key, x => x.Value);

            return sortedDict;
        }




        /// <summary>
        /// Falls back from update time to creation time to the configured current time, so it
        /// always yields a value.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return UpdatedAt ?? CreatedAt ?? tornevo.Core.Configuration.Now;
            }
        }
        /// <summary>
        /// Exposes the record Code as a decimal, which is -1 for an object built with the
        /// parameterless constructor until a Code is assigned.
        /// </summary>
        public decimal Value
        {
            get
            {
                return Code;
            }
        }

        /// <summary>
        /// Backing value for ServicingType; the getter overwrites it from the three flags on every
        /// read.
        /// </summary>
        ServiceInvoicingType servicingType = ServiceInvoicingType.OneTime;

        /// <summary>
        /// Marks a new, unloaded object with Code -1; the row constructors do not set Code
        /// themselves.
        /// </summary>
        public DigitalClientBase()
        {
            this.Code = -1;
        }
        public DigitalClientBase(Dict row, Dict[] custom, bool keepinternalcopy = true) : base(row, custom, keepinternalcopy)
        {

        }
        public DigitalClientBase(Dict row, Dict[] custom) : this(row, custom, true)
        {

        }
        public DigitalClientBase(System.Data.DataRow row, Dict[] custom) : base(row, custom, true)
        {
        }

        [CommonAttribute("Invoice local record","Κωδικός εγγραφής παραστατικού")]
        [ModelAttributes("invi_code")]
        public int? InvoiceCode { get; set; }

        
        /// <summary>
        /// Carries no column mapping attribute, unlike InvoiceCode.
        /// </summary>
        [CommonAttribute("Invoice local record","Αριθμός παραστατικού")]
        public string? InvoiceName { get; set; }  //  Invoice number, for example "ΔΑΟΕΛ - 000002"



        [ModelAttributes("dcls_code")]
        public override int Code { get; set; }
        [ModelAttributes("dcls_visible")]
        public override bool Visible { get; set; }

        //  the existence of this field is an indication that the record has been sent to AADE
        [CommonAttribute("Digital Client Registry ID", "Μοναδικός Αριθμός Ψηφιακού Πελατολογίου")]
        [ModelAttributes("dcls_id")]
        public long? IdDcl { get; set; }  // Unique Client Identifier MARK



        [CommonAttribute("Type of service business","Τύπος Πελατολογίου")]
        [ModelAttributes("dcls_clientservicetype")]
        public ClientServiceType? ClientServiceType { get; set; }

        //  The ServicingType is a wrapper for the three service types, RecurringService, ContinuousService, ContinuousLeaseService.

        [CommonAttribute("Servicing type","Τύπος Υπηρεσίας")]  //  internal wrapper for the three ServiceInvoicingType
        public ServiceInvoicingType ServicingType 
        { 
            // Recomputed from the flags on each read: a single true flag gives its type, while
            // none or several give OneTime. Example: setting Recurring leaves only
            // RecurringService true, so the getter returns Recurring. Setting OneTime clears all
            // flags, so the getter falls back to OneTime.
            get
            {
                return this.servicingType = this.SetServiceInvoicingType() ?? ServiceInvoicingType.OneTime;
            }
            set
            {
                this.servicingType = value;
                // Writes the flags so that the next read agrees with the value just set.
                this.SetFromServiceInvoicingType(value);
            }
        }


        /// <summary>
        /// Main input to GetPhaseStatuses: phases below it count as Completed.
        /// </summary>
        [CommonAttribute("Current workflow phase","Τρέχουσα Φάση Ροής Εργασιών")]
        [ModelAttributes("dcls_current_phase")]
        public WorkflowPhase CurrentPhase { get; set; }
        /// <summary>
        /// Decides whether CurrentPhase itself is Completed or Next, and whether the phase after it
        /// becomes Next.
        /// </summary>
        [CommonAttribute("AADE synchronization status","Συγχρονισμός με ΑΑΔΕ")]
        [ModelAttributes("dcls_is_synced")]
        public bool IsSyncedWithAADE { get; set; }  // Synchronization Status
        [CommonAttribute("Validation errors","Σφάλματα Επικύρωσης")]
        [ModelAttributes("dcls_validation_errors")]
        public string? ValidationErrors { get; set; }
        [CommonAttribute("Creation date/time","Ημερομηνία και ώρα δημιουργίας")]
        [ModelAttributes("dcls_creationdatetime")]
        public DateTime? CreationDateTime { get; set; }
        [CommonAttribute("Entity VAT number", "ΑΦΜ Επιχείρησης")]
        [ModelAttributes("dcls_entityvatnumber")]
        public virtual string EntityVatNumber { get; set; }  // Entity VAT number (optional)
        /// <summary>
        /// When true, GetPhaseStatuses marks every phase numbered up to 3 as Completed and opens
        /// the phase after the current one.
        /// </summary>
        [CommonAttribute("Entry completion flag","Ολοκλήρωση Εγγραφής")]
        [ModelAttributes("dcls_entrycompletion")]
        public bool? EntryCompletion { get; set; }  // Completion Flag


        [CommonAttribute("Recurring service flag", "Επαναλαμβανόμενη Υπηρεσία")]
        [ModelAttributes("dcls_recurringservice")]
        public virtual bool? RecurringService { get; set; }  // Recurring Service
        

        [CommonAttribute("Continuous service flag","Διαρκής Υπηρεσία (Λήψη Δικαιώματος)")]
        [ModelAttributes("dcls_continuousservice")]
        public virtual bool? ContinuousService { get; set; }  // Continuous Service (for continuous rights acquisition)
        [CommonAttribute("Service start date","Από Συμφωνημένη Περίοδο")]
        [ModelAttributes("dcls_fromagreedperioddate")]
        public virtual DateTime? FromAgreedPeriodDate { get; set; }  // Start Date
        [CommonAttribute("Service end date","Έως Συμφωνημένη Περίοδο")]
        [ModelAttributes("dcls_toagreedperioddate")]
        public virtual DateTime? ToAgreedPeriodDate { get; set; }  // End Date
        [CommonAttribute("Mixed services flag","Μικτή Υπηρεσία")]
        [ModelAttributes("dcls_mixedservice")]
        public virtual bool? MixedService { get; set; }  // Mixed (of services) Service (for artificial cost elements)
        [CommonAttribute("Customer VAT number", "ΑΦΜ Πελάτη")]
        [ModelAttributes("dcls_customervatnumber")]
        public virtual string CustomerVatNumber { get; set; }  // Tax Number


        [CommonAttribute("Customer country", "Χώρα Πελάτη")]
        public virtual CountryType? CustomerCountry { get; set; }  // Country code (ISO 3166-1 alpha-2)
        /// <summary>
        /// The column-mapped numeric form of CustomerCountry, which has no mapping of its own.
        /// Reading converts the enum to its code, writing looks the code up and sets the enum, and
        /// null clears it in both directions.
        /// </summary>
        [CommonAttribute("Customer country", "Χώρα Πελάτη")]
        [ModelAttributes("dcls_customercountry")]
        public virtual int? CustomerCountryCode 
        { 
            get
            {
                return CustomerCountry == null ? null : Country.GetCountryCode(CustomerCountry.Value);
            }
            set
            {
                if (value != null)
                {
                    this.CustomerCountry = Data.GetCountry(value.Value).GetCountryType(true);
                }
                else
                {
                    this.CustomerCountry = null;
                }
            }
        }
        [CommonAttribute("Transmission failure flag","Αποτυχία Διαβίβασης")]
        [ModelAttributes("dcls_transmissionfailure")]
        public virtual byte? TransmissionFailure { get; set; }  // Transmission Failure (Null, 1, 2)
        /// <summary>
        /// Any positive value counts as correlated, which keeps Phase3 from being marked Cancelled
        /// in GetPhaseStatuses.
        /// </summary>
        [CommonAttribute("Correlated DCL ID","Συσχετιζόμενο DC ID")]
        [ModelAttributes("dcls_correlateddclid")]
        public virtual long? CorrelatedDclId { get; set; }  // Correlated Mark
        [CommonAttribute("Comments","Σχόλια Παρατηρήσεις")]
        [ModelAttributes("dcls_comments")]
        public virtual string? Comments { get; set; }  // Comments
        public AADEUseCaseData? UseCase { get; set; }  // UseCase

        [CommonAttribute("Periodicity in months", "Περιοδικότητα Διαρκούς Μίσθωσης/Υπηρεσίας (σε μήνες)")]
        [ModelAttributes("dcls_periodicity", MinNumericValue = 0)]
        public virtual int? Periodicity { get; set; }
        [CommonAttribute("Continuous lease service flag", "Διαρκής Μίσθωση/Υπηρεσία")]
        [ModelAttributes("dcls_continuousleaseservice")]
        public virtual bool? ContinuousLeaseService { get; set; }
        [CommonAttribute("Other periodicity description", "Περιγραφή Άλλης Περιοδικότητας")]
        [ModelAttributes("dcls_periodicityother")]
        public virtual string PeriodicityOther { get; set; }



        [CommonAttribute("Vehicle registration number", "Αρ. Κυκλ. Οχήματος")]
        [ModelAttributes("dcls_vehicle_reg_number")]
        public virtual string VehicleRegistrationNumber { get; set; }
        [CommonAttribute("Foreign vehicle registration number", "Αρ. Κυκλ. Οχήματος Αλλοδαπής")]
        [ModelAttributes("dcls_foreign_vehicle_reg")]
        public virtual string ForeignVehicleRegistrationNumber { get; set; }

        /// <summary>
        /// Prefers the foreign number whenever it is non-null, even if it is empty, and otherwise
        /// uses the domestic one.
        /// </summary>
        [CommonAttribute("Vehicle registration number", "Αρ. Κυκλ. Οχήματος")]
        public string AnyVehicleRegistrationNumber => ForeignVehicleRegistrationNumber ?? VehicleRegistrationNumber;
        /// <summary>
        /// Not mapped and not updated automatically; SetIfForeignVehicle sets it from whether the
        /// foreign number is non-null.
        /// </summary>
        [CommonAttribute("Origin of Vehicle registration number", "Προέλευση")]
        public bool IsForeignVehicleRegistrationNumber { get; set; }


        [CommonAttribute("Vehicle category", "Κατηγορία Οχήματος")]
        [ModelAttributes("dcls_vehicle_category", SaveEnumAsString = true)]
        public virtual VehicleCategoryEnum? VehicleCategory { get; set; }

        [CommonAttribute("Vehicle manufacturer", "Εργοστάσιο Οχήματος")]
        [ModelAttributes("dcls_vehicle_factory")]
        public virtual string VehicleFactory { get; set; }

        [CommonAttribute("Vehicle movement purpose", "Σκοπός Κίνησης Οχήματος")]
        [ModelAttributes("dcls_vehicle_movement_purpose")]
        public virtual VehicleMovementPurposeType? VehicleMovementPurpose { get; set; }

        [CommonAttribute("Different pickup location flag", "Διαφορετικός Τόπος Παραλαβής Οχήματος")]
        [ModelAttributes("dcls_is_diff_pickup_location")]
        public virtual bool? IsDiffVehPickupLocation { get; set; }
        [CommonAttribute("Vehicle pickup location", "Τόπος Παραλαβής Οχήματος")]
        [ModelAttributes("dcls_vehicle_pickup_location")]
        public virtual string VehiclePickupLocation { get; set; }

        /// <summary>
        /// Any positive value makes IsCancelled true, which drives the Cancelled overrides in
        /// GetPhaseStatuses.
        /// </summary>
        [CommonAttribute("AADE cancelled unique ID", "Μοναδικός Αριθμός Ακύρωσης ΑΑΔΕ")]
        [ModelAttributes("dcls_cancellationid")]
        public long? CancellationId { get; set; }
        public bool IsCancelled => CancellationId != null && CancellationId > 0;

        public void SetIfForeignVehicle()
        {
            if (ForeignVehicleRegistrationNumber != null)
                IsForeignVehicleRegistrationNumber = true;
            else
                IsForeignVehicleRegistrationNumber = false;
        }

        /// <summary>
        /// Counts the true flags first, so a conflicting combination returns null instead of the
        /// first match. Examples: (true, true, false) gives null, (false, false, true) gives
        /// ContinuousLeaseService, and all false gives null.
        /// </summary>
        public static ServiceInvoicingType? DecideServiceInvoicingTypeStrict(bool recurringService, bool continuousService, bool continuousLeaseService)
        {
            int trueCount = (recurringService ? 1 : 0) + (continuousService ? 1 : 0) + (continuousLeaseService ? 1 : 0);

            if (trueCount > 1)
                return null; // More than one boolean is true
            else if (recurringService)
                return ServiceInvoicingType.Recurring;
            else if (continuousService)
                return ServiceInvoicingType.ContinuousRightsAcquisition;
            else if (continuousLeaseService)
                return ServiceInvoicingType.ContinuousLeaseService;
            else
                return null; // No flag is true
        }

        /// <summary>
        /// Sets exactly one flag for Recurring, ContinuousRightsAcquisition or
        /// ContinuousLeaseService. Null or any other value, such as OneTime, clears all three
        /// flags, which then reads back as OneTime.
        /// </summary>
        public void SetFromServiceInvoicingType(ServiceInvoicingType? value)
        {
            if (value == null)
            {
                RecurringService = false;
                ContinuousService = false;
                ContinuousLeaseService = false;
            }
            else if (value.Value == ServiceInvoicingType.Recurring)
            {
                RecurringService = true;
                ContinuousService = false;
                ContinuousLeaseService = false;
            }
            else if (value == ServiceInvoicingType.ContinuousRightsAcquisition)
            {
                RecurringService = false;
                ContinuousService = true;
                ContinuousLeaseService = false;
            }
            else if (value == ServiceInvoicingType.ContinuousLeaseService)
            {
                RecurringService = false;
                ContinuousService = false;
                ContinuousLeaseService = true;
            }
            else
            {
                RecurringService = false;
                ContinuousService = false;
                ContinuousLeaseService = false;
            }
        }
        /// <summary>
        /// Derives the type from the flags, treating null flags as false. Only a single true flag
        /// updates servicingType and is returned. Otherwise the method returns null and leaves the
        /// field as it was, and the ServicingType getter supplies the OneTime fallback.
        /// </summary>
        public ServiceInvoicingType? SetServiceInvoicingType()
        {
            ServiceInvoicingType value;
            if (DecideServiceInvoicingTypeStrict(RecurringService ?? false, ContinuousService ?? false, ContinuousLeaseService ?? false) is ServiceInvoicingType serviceInvoicingType)
            {
                value = serviceInvoicingType;
            }
            else
            {
                return null;
            }

            this.servicingType = value;
            return value;
        }

    }
}

/*
 * Checks rental-service digital client data at three stages: creation, update and completion.
 * Creation runs three independent checks and merges them into one Result, so every problem is
 * reported together. Update checks stop at the first rule that fails and return that single
 * ResultItem, or null if none fails. Completion collects every error it finds. Each message
 * carries English and Greek text and the name of the offending field, and the class plugs into its
 * base handler through overrides.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;

namespace tornevo.Core.Services.AADE.DigitalClient.ServiceTypes;

public class RentalServiceHandler : ServiceTypeHandlerBase
{
    /// <summary>
    /// The constructor caches the attribute metadata of the Rental enum value, which is the same
    /// value ServiceType returns, so the two stay in step.
    /// </summary>
    public RentalServiceHandler() { ServiceTypeAttr = EnumUtils.GetEnumAttrCommon(ClientServiceType.Rental); }

    public override ClientServiceType ServiceType => ClientServiceType.Rental;

    public override Result ValidatePhase1Data(DigitalClientCreateData data)
    {
        var result = new Result();

        // Returns before any other check runs because every validator below reads fields of data
        // without a null check.
        if (data == null) { result.AddError("Client data cannot be null", "Τα δεδομένα πελάτη δεν μπορούν να είναι κενά"); return result; }
        // The three validators do not short-circuit one another: each one runs on the same data
        // and its errors are merged, so a single call reports problems from all three groups at
        // once.
        var requiredFieldsResult = ValidateRequiredFields(data);
        result.Merge(requiredFieldsResult);
        var businessRulesResult = ValidateBusinessRules(data);
        result.Merge(businessRulesResult);
        var foreignVehicleResult = ValidateForeignVehicleData(data);
        result.Merge(foreignVehicleResult);
        return result;
    }

    /// <summary>
    /// Returns fixed descriptive text for callers to display. The checks themselves are in the
    /// validators in this class, and nothing here reads this array.
    /// </summary>
    public override string[] GetValidationRules()
    {
        return new[]
        {
            "Vehicle movement purpose is required for rental services", "Vehicle registration number (domestic or foreign) is required",
            "For foreign vehicles: vehicle category and factory are required", "For recurring services: customer VAT number and country are required",
            "Mixed service is not applicable for rental services", "Recurring service movement purpose can only be 'Rental'",
            "Pickup location is required when different pickup location flag is set", "For continuous services: start and end dates are required",
            "For continuous lease services: periodicity is required", "Service start date must be before end date"
        };
    }

    /// <summary>
    /// Takes the service-type names as parameters so the messages can name any service type. If
    /// both the flag and the location are set, only the flag error is returned because it is
    /// checked first. Returns null when neither is set.
    /// </summary>
    protected ResultItem ValidateVehicleReturnLocationNotApplicable(DigitalClientUpdateData data, string serviceTypeName, string serviceTypeNameGreek)
    {
        // Comparing a nullable bool with true treats both null and false as not set.
        if (data.IsDiffVehReturnLocation == true)
            return new ResultItem(
                $"Different vehicle return location flag is not applicable for {serviceTypeName}",
                                  MessageVisibility.Internal,
                                  null,
                                  nameof(data.IsDiffVehReturnLocation),
                                  null,
                                  ResultItemKindEnum.Error,
                                  null,
                                  null,
                                  0,
                                  $"Η ένδειξη διαφορετικού τόπου επιστροφής οχήματος δεν εφαρμόζεται για υπηρεσίες {serviceTypeNameGreek}",
                                  null);

        // A null or empty location counts as absent, so an empty string never triggers this error.
        if (!string.IsNullOrEmpty(data.VehicleReturnLocation))
            return new ResultItem(
                $"Vehicle return location is not applicable for {serviceTypeName}",
                                  MessageVisibility.Internal,
                                  null,
                                  nameof(data.VehicleReturnLocation),
                                  null,
                                  ResultItemKindEnum.Error,
                                  null,
                                  null,
                                  0,
                                  $"Ο τόπος επιστροφής οχήματος δεν εφαρμόζεται για υπηρεσίες {serviceTypeNameGreek}",
                                  null);

        return null;
    }

    /// <summary>
    /// Each rule returns as soon as it fails, so the caller sees at most one error per call. The
    /// fields under test come from data, and the active phase and movement purpose come from the
    /// stored record.
    /// </summary>
    protected override ResultItem ValidateServiceSpecificUpdateRules(DigitalClientUpdateData data, DigitalClientUpdate record)
    {
        // This check runs before the phase checks, so the category is rejected in every phase.
        if (data.ProvidedServiceCategory.HasValue)
            return new ResultItem(
                "Service category (providedServiceCategory) is not applicable for rental services during updates",
                                  MessageVisibility.Internal,
                                  null,
                                  nameof(data.ProvidedServiceCategory),
                                  null,
                                  ResultItemKindEnum.Error,
                                  null,
                                  null,
                                  0,
                                  "Η κατηγορία υπηρεσιών (providedServiceCategory) δεν εφαρμόζεται σε υπηρεσίες ενοικίασης κατά τις ενημερώσεις",
                                  null);
        // In Phase 2 the invoice kind is checked against the stored record's movement purpose, not
        // against a purpose in the update data. A non-null result from that check ends the
        // validation.
        if (record.ActivePhase == WorkflowPhase.Phase2)
            if (data.InvoiceKind.HasValue || data.ProvidedServiceCategory.HasValue || record.VehicleMovementPurpose.HasValue)
            {
                var invoiceValidationResult = ValidateInvoiceKind(data, record.VehicleMovementPurpose);
                if (invoiceValidationResult != null)
                    return invoiceValidationResult;
            }  

        // Phase 3 rules run in order, and the first rule that fails is the only error returned.
        if (record.ActivePhase == WorkflowPhase.Phase3)
        {
            if (data.OffSiteProvidedService.HasValue)
                return new ResultItem(
                    "OffSiteProvidedService is not allowed for rental services",
                                      MessageVisibility.Internal,
                                      null,
                                      nameof(data.OffSiteProvidedService),
                                      null,
                                      ResultItemKindEnum.Error,
                                      null,
                                      null,
                                      0,
                                      "Η παροχή υπηρεσιών εκτός εγκατάστασης δεν επιτρέπεται για υπηρεσίες ενοικίασης",
                                      null);
            // Together with the next rule, this keeps the return location set exactly when the
            // flag is true. Flag true with no location fails here.
            if (data.IsDiffVehReturnLocation.HasValue && data.IsDiffVehReturnLocation.Value && string.IsNullOrEmpty(data.VehicleReturnLocation))
                return new ResultItem(
                    "Vehicle return location is required for rental services when different return location is specified",
                                      MessageVisibility.Internal,
                                      null,
                                      nameof(data.VehicleReturnLocation),
                                      null,
                                      ResultItemKindEnum.Error,
                                      null,
                                      null,
                                      0,
                                      "Ο τόπος επιστροφής οχήματος απαιτείται για υπηρεσίες ενοικίασης όταν καθορίζεται διαφορετικός τόπος επιστροφής",
                                      null);
            // A null flag counts as false, so a location sent with no flag, for example flag null
            // and location "A", fails here.
            if ((!data.IsDiffVehReturnLocation.HasValue || !data.IsDiffVehReturnLocation.Value) && !string.IsNullOrEmpty(data.VehicleReturnLocation))
                return new ResultItem(
                    "Vehicle return location should not be specified when different return location is not used",
                                      MessageVisibility.Internal,
                                      null,
                                      nameof(data.VehicleReturnLocation),
                                      null,
                                      ResultItemKindEnum.Error,
                                      null,
                                      null,
                                      0,
                                      "Ο τόπος επιστροφής οχήματος δεν πρέπει να καθορίζεται όταν δεν χρησιμοποιείται διαφορετικός τόπος επιστροφής",
                                      null);
            // Uses the purpose stored on the record, so a Rental record in Phase 3 must supply an
            // invoice kind in every update.
            if (record.VehicleMovementPurpose == VehicleMovementPurposeType.Rental && !data.InvoiceKind.HasValue)
                return new ResultItem(
                    "InvoiceKind is mandatory when VehicleMovementPurposeType is Rental.",
                    MessageVisibility.Internal,
                    null,
                    nameof(data.InvoiceKind),
                    null,
                    ResultItemKindEnum.Error,
                    null,
                    null,
                    0,
                    "Το είδος παραστατικού είναι υποχρεωτικό όταν ο σκοπός κίνησης οχήματος είναι ενοικίαση.",
                    null);
        }

        return null;
    }

    /// <summary>
    /// Unlike the update rules, every check here adds to one Result, so several errors can come
    /// back from a single call.
    /// </summary>
    protected override Result ValidateServiceSpecificCompletionRules(DigitalClientCompletionData data)
    {
        var result = new Result();

        if (data.ProvidedServiceCategory.HasValue)
            result.AddError("Service category (providedServiceCategory) should not be specified for rental service completion",
                            "Η κατηγορία υπηρεσιών (providedServiceCategory) δεν πρέπει να καθορίζεται για την ολοκλήρωση υπηρεσιών ενοικίασης",
                            nameof(data.ProvidedServiceCategory));

        // Recorded through AddError like the other checks in this method, so it lands in the same
        // Result as the errors above.
        if (!data.ExitDateTime.HasValue)
            result.AddError("Exit date/time is highly recommended for rental service completion",
                            "Η ημερομηνία/ώρα εξόδου συνιστάται ιδιαίτερα για την ολοκλήρωση υπηρεσιών ενοικίασης",
                            nameof(data.ExitDateTime));

        // Here the flag is a plain bool, so there is no null case: only true with a null or empty
        // location adds this error.
        if (data.IsDiffVehReturnLocation && string.IsNullOrEmpty(data.VehicleReturnLocation))
            result.AddError("Vehicle return location is required for rental completion when different return location is specified",
                            "Ο τόπος επιστροφής οχήματος απαιτείται για την ολοκλήρωση ενοικίασης όταν καθορίζεται διαφορετικός τόπος επιστροφής",
                            nameof(data.VehicleReturnLocation));

        return result;
    }

    /// <summary>
    /// Each rule adds its error on its own and none returns early, so a single call can report
    /// missing purpose, recurring, continuous, lease, mixed and pickup problems together.
    /// </summary>
    public override Result ValidateBusinessRules(DigitalClientCreateData data)
    {
        var result = new Result();

        if (data.VehicleMovementPurpose == null)
            result.AddError("Vehicle movement purpose is required for rental services",
                            "Ο σκοπός κίνησης οχήματος απαιτείται για υπηρεσίες ενοικίασης",
                            nameof(data.VehicleMovementPurpose));
        // Recurring services need customer identity. A VAT number that is null or empty fails, and
        // so does a null country.
        if (data.RecurringService == true)
        {
            if (string.IsNullOrEmpty(data.CustomerVatNumber))
                result.AddError("Customer VAT number is required for recurring services",
                                "Το ΑΦΜ πελάτη απαιτείται για επαναλαμβανόμενες υπηρεσίες",
                                nameof(data.CustomerVatNumber));
            
            if (data.CustomerCountry == null)
                result.AddError("Customer country is required for recurring services", 
                               "Η χώρα πελάτη απαιτείται για επαναλαμβανόμενες υπηρεσίες",
                               nameof(data.CustomerCountry));
                               
            // Only OwnUse and FreeService are rejected. A null purpose passes this check because
            // the missing purpose was already reported at the top of the method.
            if (data.VehicleMovementPurpose.HasValue && 
                (data.VehicleMovementPurpose.Value == VehicleMovementPurposeType.OwnUse ||
                 data.VehicleMovementPurpose.Value == VehicleMovementPurposeType.FreeService))
                result.AddError("Recurring service vehicle movement purpose can only be 'Rental'",
                               "Ο σκοπός κίνησης οχήματος για επαναλαμβανόμενες υπηρεσίες μπορεί να είναι μόνο 'Ενοικίαση'",
                               nameof(data.VehicleMovementPurpose));
        }
        // A start date after the end date is rejected. Equal dates pass, because the comparison is
        // a strict greater-than; for example, both dates on the same day produce no ordering
        // error.
        if (data.ContinuousService == true)
        {
            if (data.FromAgreedPeriodDate == null)
                result.AddError("Service start date is required for continuous services",
                                "Η ημερομηνία έναρξης υπηρεσίας απαιτείται για διαρκείς υπηρεσίες",
                                nameof(data.FromAgreedPeriodDate));
            if (data.ToAgreedPeriodDate == null)
                result.AddError("Service end date is required for continuous services",
                                "Η ημερομηνία λήξης υπηρεσίας απαιτείται για διαρκείς υπηρεσίες",
                                nameof(data.ToAgreedPeriodDate));
            if (data.FromAgreedPeriodDate != null && data.ToAgreedPeriodDate != null && data.FromAgreedPeriodDate.Value > data.ToAgreedPeriodDate.Value)
                result.AddError("Service start date must be before end date", "Η ημερομηνία έναρξης υπηρεσίας δεν πρέπει να είναι μεταγενέστερη της ημερομηνίας λήξης",
                                nameof(data.FromAgreedPeriodDate));
        }
        // This block has no ordering check on the dates. If ContinuousService is also true, a
        // missing date is reported twice, once with each message.
        if (data.ContinuousLeaseService == true)
        {
            if (data.FromAgreedPeriodDate == null)
                result.AddError("Service start date is required for continuous lease services",
                                "Η ημερομηνία έναρξης υπηρεσίας απαιτείται για διαρκείς υπηρεσίες μίσθωσης",
                                nameof(data.FromAgreedPeriodDate));

            if (data.ToAgreedPeriodDate == null)
                result.AddError("Service end date is required for continuous lease services",
                                "Η ημερομηνία λήξης υπηρεσίας απαιτείται για διαρκείς υπηρεσίες μίσθωσης",
                                nameof(data.ToAgreedPeriodDate));

            // Periodicity is met by either the enum value or non-empty free text in
            // PeriodicityOther. The error is added only when both are absent.
            if (data.Periodicity == null && string.IsNullOrEmpty(data.PeriodicityOther))
                result.AddError("Periodicity is required for continuous lease services",
                                "Η περιοδικότητα απαιτείται για διαρκείς υπηρεσίες μίσθωσης",
                                nameof(data.Periodicity));
        }
        if (data.MixedService == true)
            result.AddError("Mixed service is not applicable for rental services",
                            "Η μικτή υπηρεσία δεν εφαρμόζεται για υπηρεσίες ενοικίασης",
                            nameof(data.MixedService));
        // With the flag false or null, the pickup location is not checked at all.
        if (data.IsDiffVehPickupLocation == true && string.IsNullOrEmpty(data.VehiclePickupLocation))
            result.AddError("Vehicle pickup location is required when different pickup location flag is set",
                            "Ο τόπος παραλαβής οχήματος απαιτείται όταν έχει οριστεί η ένδειξη διαφορετικού τόπου παραλαβής",
                            nameof(data.VehiclePickupLocation));
        return result;
    }

    /// <summary>
    /// Lists field names as plain strings. Renaming a property will not update them.
    /// </summary>
    public override string[] GetRequiredFields() { return new[] { "ClientServiceType", "Branch", "VehicleMovementPurpose", "VehicleRegistration" }; }

    /// <summary>
    /// A vehicle must have exactly one registration number, domestic or foreign. Null and empty
    /// strings both count as absent.
    /// </summary>
    public override Result ValidateForeignVehicleData(DigitalClientCreateData data)
    {
        var result = new Result();

        var hasDomesticVehicle = !string.IsNullOrEmpty(data.VehicleRegistrationNumber);
        var hasForeignVehicle = !string.IsNullOrEmpty(data.ForeignVehicleRegistrationNumber);

        // With no registration at all, this returns at once, so the foreign-vehicle checks below
        // never run.
        if (!hasDomesticVehicle && !hasForeignVehicle)
        {
            result.AddError("Either domestic or foreign vehicle registration number is required",
                            "Απαιτείται είτε ελληνικός είτε αλλοδαπός αριθμός κυκλοφορίας οχήματος",
                            nameof(data.VehicleRegistrationNumber));
            return result;
        }

        // Both numbers set is also rejected and returns early. For example, a domestic "A"
        // together with a foreign "B" yields only this one error.
        if (hasDomesticVehicle && hasForeignVehicle)
        {
            result.AddError("Cannot specify both domestic and foreign vehicle registration numbers",
                            "Δεν μπορούν να καθοριστούν και ελληνικός και αλλοδαπός Αρ. Κυκλ. Οχήματος",
                            nameof(data.VehicleRegistrationNumber));
            return result;
        }

        // Only foreign vehicles need category and factory, and both can be reported in the same
        // call.
        if (hasForeignVehicle)
        {
            if (data.VehicleCategory == null)
                result.AddError("Vehicle category is required for foreign vehicles",
                                "Η κατηγορία οχήματος απαιτείται για αλλοδαπά οχήματα",
                                nameof(data.VehicleCategory));

            if (string.IsNullOrEmpty(data.VehicleFactory))
                result.AddError("Vehicle factory is required for foreign vehicles",
                                "Το εργοστάσιο οχήματος απαιτείται για αλλοδαπά οχήματα",
                                nameof(data.VehicleFactory));
        }

        return result;
    }

    /// <summary>
    /// Catches data routed to this handler with a different service type.
    /// </summary>
    private Result ValidateRequiredFields(DigitalClientCreateData data)
    {
        var result = new Result();

        if (data.ClientServiceType != ClientServiceType.Rental) result.AddError("Invalid client service type for rental handler", "Μη έγκυρος τύπος υπηρεσίας πελάτη για χειριστή ενοικιάσεων", nameof(data.ClientServiceType));
        // Branch zero is valid, and only negative numbers are rejected.
        if (data.Branch < 0) result.AddError("Branch number must be zero or any positive integer", "Ο αριθμός εγκατάστασης πρέπει να είναι μηδέν ή θετικός ακέραιος", nameof(data.Branch));

        return result;
    }
}

/*
 * Validates digital client data for the garage service type at the create, update and completion
 * stages. For creation, ValidatePhase1Data first guards against null. It then runs the
 * required-field, business-rule and vehicle-registration checks, merging them into one Result so
 * that every error is reported together. Update validation works differently: it returns the first
 * failing ResultItem, and which checks run depends on the stored record's ActivePhase. The static
 * GarageValidValues set is shared by the update and completion paths, and the constructor sets the
 * inherited ServiceTypeAttr from the Garage enum value.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;

namespace tornevo.Core.Services.AADE.DigitalClient.ServiceTypes;

public class GarageServiceHandler : ServiceTypeHandlerBase
{
    /// <summary>
    /// Categories allowed for garages. Updates pass this set to the inherited
    /// ValidateServiceCategory, and completion checks membership directly, so one set governs both
    /// paths. It is static and shared by every handler instance.
    /// </summary>
    public static readonly HashSet<ProvidedCategoryServiceType> GarageValidValues =
    [
        ProvidedCategoryServiceType.WorkWithParts,
        ProvidedCategoryServiceType.WorkWithCustomerParts,
        ProvidedCategoryServiceType.WorkWithoutParts,
        ProvidedCategoryServiceType.FreeService,
        ProvidedCategoryServiceType.Other,
        ProvidedCategoryServiceType.WarrantyCompensation,
        ProvidedCategoryServiceType.OwnUse
    ];


    public override ClientServiceType ServiceType => ClientServiceType.Garage;

    public GarageServiceHandler() : base()
    {
        // Reads the attribute attached to ClientServiceType.Garage into the inherited
        // ServiceTypeAttr, so it must match the ServiceType property above.
        this.ServiceTypeAttr = EnumUtils.GetEnumAttrCommon(ClientServiceType.Garage);
    }

    public override Result ValidatePhase1Data(DigitalClientCreateData data)
    {
        Result result = new Result();

        // The later validators dereference data without their own null checks, so returning here
        // keeps them from throwing.
        if (data == null)
        {
            result.AddError("Creation data cannot be null", "Τα δεδομένα δημιουργίας δεν μπορούν να είναι κενά");
            return result;
        }

        // Required fields for garage services
        Result requiredFieldsResult = ValidateRequiredFields(data);
        // Each validator builds its own Result and all of them run regardless of earlier failures,
        // so the caller sees every problem at once. A wrong ClientServiceType is reported by both
        // ValidateRequiredFields and ValidateBusinessRules, giving two errors with different Greek
        // texts.
        result.Merge(requiredFieldsResult);

        // Garage-specific business rules
        Result businessRulesResult = ValidateBusinessRules(data);
        result.Merge(businessRulesResult);

        // Validate foreign vehicle information
        Result foreignVehicleResult = ValidateForeignVehicleData(data);
        result.Merge(foreignVehicleResult);

        return result;
    }


    public override string[] GetValidationRules()
    {
        // These are descriptive texts only; none of the shown validation logic reads them.
        return new string[]
        {
            "Vehicle registration number is required",
            "Service category must be appropriate for garage operations",
            "Invoice type must be specified for completion",
            "Service amount must be positive for completed services",
            "For foreign vehicles: vehicle category and factory are required",
            "Mixed service is not applicable for garage services",
            "Provided service category is required during updates",
            "Off-site service type cannot be undefined during updates"
        };
    }

    public override Result ValidateBusinessRules(DigitalClientCreateData data)
    {
        // This method is public and can be called on its own, but unlike ValidatePhase1Data it
        // does not check data for null.
        Result result = new Result();

        // Verify correct service type
        if (data.ClientServiceType != ClientServiceType.Garage)
        {
            result.AddError("Invalid client service type for garage handler",
                "Μη έγκυρος τύπος πελατολογίου για χειριστή συνεργείου",
                nameof(DigitalClientCreateData.ClientServiceType));
        }

        // Mixed service is not applicable for garages
        if (data.MixedService == true)
        {
            // Comparing with true means a null MixedService is treated as not mixed and passes.
            result.AddError("Mixed service is not applicable for garage services",
                "Η μικτή υπηρεσία δεν εφαρμόζεται για υπηρεσίες συνεργείου",
                nameof(DigitalClientCreateData.MixedService));
        }

        // Validate vehicle pickup location logic
        if (data.IsDiffVehPickupLocation == true && string.IsNullOrEmpty(data.VehiclePickupLocation))
        {
            result.AddError("Vehicle pickup location is required when different pickup location flag is set",
                "Ο τόπος παραλαβής οχήματος είναι υποχρεωτικός όταν έχει οριστεί η ένδειξη διαφορετικού τόπου παραλαβής",
                "VehiclePickupLocation");
        }
        // Additional business rule: if IsDiffVehPickupLocation is false, VehiclePickupLocation should not be provided
        if (data.IsDiffVehPickupLocation != true && !string.IsNullOrEmpty(data.VehiclePickupLocation))
        {
            // Together with the previous check this makes the flag and the location move together.
            // A true flag needs a location, and a false or null flag forbids one. For example,
            // flag null with location "A" gives an error keyed on IsDiffVehPickupLocation, while
            // flag true with location "" gives one keyed on VehiclePickupLocation.
            result.AddError("Vehicle pickup location should not be specified when different pickup location is not used",
                "Ο τόπος παραλαβής οχήματος δεν πρέπει να καθορίζεται όταν δεν χρησιμοποιείται διαφορετικός τόπος παραλαβής",
                "IsDiffVehPickupLocation");
        }

        // Validate recurring service logic
        if (data.RecurringService == true)
        {
            // Only applies when RecurringService is exactly true. An empty VAT string counts as
            // missing, just like null.
            if (string.IsNullOrEmpty(data.CustomerVatNumber))
            {
                result.AddError("Customer VAT number is required for recurring garage services",
                    "Ο ΑΦΜ πελάτη είναι υποχρεωτικός για επαναλαμβανόμενες υπηρεσίες συνεργείου",
                    "CustomerVatNumber");
            }
            if (data.CustomerCountry == null)
            {
                result.AddError("Customer country is required for recurring garage services",
                    "Η χώρα πελάτη είναι υποχρεωτική για επαναλαμβανόμενες υπηρεσίες συνεργείου",
                    "CustomerCountry");
            }
        }

        // Validate continuous service logic
        if (data.ContinuousService == true)
        {
            if (data.FromAgreedPeriodDate == null)
            {
                result.AddError("Service start date is required for continuous garage services",
                    "Η ημερομηνία έναρξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες συνεργείου",
                    "FromAgreedPeriodDate");
            }
            if (data.ToAgreedPeriodDate == null)
            {
                result.AddError("Service end date is required for continuous garage services",
                    "Η ημερομηνία λήξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες συνεργείου",
                    "ToAgreedPeriodDate");
            }
            // The order check runs only when both dates exist, so a missing date produces only the
            // missing-date error. The comparison is strict: a start equal to the end passes, while
            // a start one day after the end fails.
            if (data.FromAgreedPeriodDate != null && data.ToAgreedPeriodDate != null && data.FromAgreedPeriodDate > data.ToAgreedPeriodDate)
            {
                result.AddError("Service start date must be before end date",
                    "Η ημερομηνία έναρξης υπηρεσίας δεν πρέπει να είναι μεταγενέστερη της ημερομηνίας λήξης",
                    "FromAgreedPeriodDate");
            }
        }

        // Validate continuous lease service logic
        if (data.ContinuousLeaseService == true)
        {
            // The lease branch uses the same date fields as the continuous branch. If both flags
            // are true and the start date is null, two separate start-date errors are added. This
            // branch has no start-before-end check of its own.
            if (data.FromAgreedPeriodDate == null)
            {
                result.AddError("Service start date is required for continuous lease garage services",
                    "Η ημερομηνία έναρξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες μίσθωσης συνεργείου",
                    "FromAgreedPeriodDate");
            }
            if (data.ToAgreedPeriodDate == null)
            {
                result.AddError("Service end date is required for continuous lease garage services",
                    "Η ημερομηνία λήξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες μίσθωσης συνεργείου",
                    "ToAgreedPeriodDate");
            }
            // Either a Periodicity value or non-empty PeriodicityOther text satisfies the rule;
            // only when both are absent is an error added.
            if (data.Periodicity == null && string.IsNullOrEmpty(data.PeriodicityOther))
            {
                result.AddError("Periodicity is required for continuous lease garage services",
                    "Η περιοδικότητα είναι υποχρεωτική για διαρκείς υπηρεσίες μίσθωσης συνεργείου",
                    "Periodicity");
            }
            // VehicleMovementPurpose is rejected only inside the continuous lease branch. When
            // ContinuousLeaseService is not true, any value passes here.
            if (data.VehicleMovementPurpose != null)
            {
                result.AddError("Vehicle movement purpose is not applicable for garage services",
                    "Ο σκοπός κίνησης οχήματος δεν εφαρμόζεται για υπηρεσίες συνεργείου",
                    nameof(DigitalClientCreateData.VehicleMovementPurpose));
            }
        }

        return result;
    }

    public override string[] GetRequiredFields()
    {
        // Names come from nameof, so renaming a property on DigitalClientCreateData keeps these
        // entries in step with it.
        return new string[]
        {
            nameof(DigitalClientCreateData.ClientServiceType),
            nameof(DigitalClientCreateData.Branch),
            nameof(DigitalClientCreateData.VehicleRegistrationNumber)
        };
    }

    /// <summary>
    /// Enforces exactly one registration number. Neither set gives one error, and both set gives
    /// one error. Only a foreign number leads on to the category and factory checks, and only a
    /// domestic number passes with no further checks.
    /// </summary>
    public override Result ValidateForeignVehicleData(DigitalClientCreateData data)
    {
        Result result = new Result();

        bool hasForeignVehicle = !string.IsNullOrEmpty(data.ForeignVehicleRegistrationNumber);
        bool hasDomesticVehicle = !string.IsNullOrEmpty(data.VehicleRegistrationNumber);

        // At least one vehicle registration number must be provided for garage services
        if (!hasDomesticVehicle && !hasForeignVehicle)
        {
            result.AddError("Either domestic or foreign vehicle registration number is required for garage services",
                "Είτε ο εγχώριος είτε ο αλλοδαπός Αρ. Κυκλ. Οχήματος είναι υποχρεωτικός για υπηρεσίες συνεργείου",
                nameof(DigitalClientCreateData.VehicleRegistrationNumber));
            // Returning early keeps the foreign-only checks below from running on data already
            // known to be invalid.
            return result;
        }

        // Cannot have both domestic and foreign vehicle registration numbers
        if (hasDomesticVehicle && hasForeignVehicle)
        {
            result.AddError("Cannot specify both domestic and foreign vehicle registration numbers",
                "Δεν μπορούν να καθοριστούν και εγχώριος και αλλοδαπός Αρ. Κυκλ. Οχήματος",
                nameof(DigitalClientCreateData.VehicleRegistrationNumber));
            return result;
        }

        // If foreign vehicle is present, vehicle category and factory are required for garage services
        if (hasForeignVehicle)
        {
            if (data.VehicleCategory == null)
            {
                result.AddError("Vehicle category is required for foreign vehicles in garage services",
                    "Η κατηγορία οχήματος είναι υποχρεωτική για αλλοδαπά οχήματα σε υπηρεσίες συνεργείου",
                    nameof(DigitalClientCreateData.VehicleCategory));
            }

            // An empty factory string counts as missing, while VehicleCategory is checked only for
            // null.
            if (string.IsNullOrEmpty(data.VehicleFactory))
            {
                result.AddError("Vehicle factory is required for foreign vehicles in garage services",
                    "Το εργοστάσιο οχήματος είναι υποχρεωτικό για αλλοδαπά οχήματα σε υπηρεσίες συνεργείου",
                    nameof(DigitalClientCreateData.VehicleFactory));
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the first failing ResultItem or null when all checks pass, so the order of checks
    /// decides which single error the caller sees. The category check runs in every phase; the
    /// invoice and location checks depend on the stored record's ActivePhase, not on the incoming
    /// data.
    /// </summary>
    protected override ResultItem? ValidateServiceSpecificUpdateRules(DigitalClientUpdateData data, ORM.Model.External.AADE.DCL.DigitalClientUpdate record)
    {
        // Garage-specific update validations
        if (data.ProvidedServiceCategory != null)
        {
            var categoryError = ValidateServiceCategory(data, GarageValidValues);
            if (categoryError != null) return categoryError;
        }

        // During Phase2: completion or category updates require invoice kind
        if (record.ActivePhase == WorkflowPhase.Phase2)
        {
            // For example, a Phase2 update that sends only a new ProvidedServiceCategory still
            // goes through ValidateInvoiceKind, even though InvoiceKind itself is null.
            if ((data.InvoiceKind != null) || (data.ProvidedServiceCategory != null))
            {
                var invoiceError = ValidateInvoiceKind(data);
                if (invoiceError != null) return invoiceError;
            }
        }

        // Garage services do not support vehicle return location
        if (record.ActivePhase == WorkflowPhase.Phase3)
        {
            // A return-location error takes priority over the off-site checks below, because this
            // returns first.
            var returnLocationError = ValidateVehicleReturnLocationNotApplicable(data);
            if (returnLocationError != null) return returnLocationError;


            // Cooperating VAT number is required when off-site service is Cooperating
            if (data.OffSiteProvidedService == OffSiteProvidedServiceType.MovementToCooperatingEntityFacility &&
                string.IsNullOrEmpty(data.CooperatingVatNumber))
            {
                // This is checked before entry completion, so a move to a cooperating facility
                // missing both the VAT number and entry completion reports only the VAT error.
                return new ResultItem(
                    message: "Cooperating VAT number is required when off-site service is to a cooperating entity",
                    message2: "Ο ΑΦΜ συνεργαζόμενης οντότητας είναι υποχρεωτικός όταν η υπηρεσία εκτός εγκατάστασης παρέχεται σε συνεργαζόμενη οντότητα",
                    field: nameof(DigitalClientUpdateData.CooperatingVatNumber));
            }

            // Any non-null off-site type requires EntryCompletion to be exactly true. A false or
            // null value fails.
            if (data.OffSiteProvidedService != null && data.EntryCompletion != true)
            {
                return new ResultItem(
                    message: "Entry completion is required when off-site service type is defined",
                    message2: "Η ολοκλήρωση εισόδου είναι υποχρεωτική όταν ο τύπος υπηρεσίας εκτός εγκατάστασης έχει οριστεί",
                    field: nameof(DigitalClientUpdateData.EntryCompletion));
            }
        }

        return null;
    }

    protected override Result ValidateServiceSpecificCompletionRules(DigitalClientCompletionData data)
    {
        // Unlike the update path, this collects errors into a Result instead of stopping at the
        // first error.
        var result = new Result();

        // A null category passes; only a supplied value outside GarageValidValues is rejected.
        if (data.ProvidedServiceCategory != null && !GarageValidValues.Contains(data.ProvidedServiceCategory.Value))
        {
            result.AddError(
                $"Service category {data.ProvidedServiceCategory} is not valid for garage service completion",
                $"Η κατηγορία υπηρεσίας {data.ProvidedServiceCategory} δεν είναι έγκυρη για ολοκλήρωση υπηρεσίας συνεργείου",
                nameof(DigitalClientCompletionData.ProvidedServiceCategory));
        }

        return result;
    }

    /// <summary>
    /// Called only from ValidatePhase1Data, after the null guard.
    /// </summary>
    private Result ValidateRequiredFields(DigitalClientCreateData data)
    {
        Result result = new Result();

        if (data.ClientServiceType != ClientServiceType.Garage)
        {
            result.AddError("Invalid client service type for garage handler",
                "Μη έγκυρος τύπος πελατολογίου για υπηρεσία συνεργείου",
                nameof(DigitalClientCreateData.ClientServiceType));
        }

        // Zero is accepted as a valid branch; only negative numbers, such as -1, are rejected.
        if (data.Branch < 0)
        {
            result.AddError("Branch number must be zero or any positive integer",
                "Ο αριθμός εγκατάστασης πρέπει να είναι μηδέν ή θετικός ακέραιος",
                nameof(DigitalClientCreateData.Branch));
        }

        return result;
    }
}

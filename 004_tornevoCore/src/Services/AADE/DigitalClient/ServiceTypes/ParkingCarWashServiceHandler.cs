/*
 * Validates digital-client data for the parking/car-wash service type at each workflow phase.
 * ValidatePhase1Data stops at once on null data; otherwise it runs the required-field,
 * business-rule and foreign-vehicle checks and merges all their errors into one Result. The update
 * hook stops at the first failing rule and returns that item, or null if none fails. The
 * completion hook gathers every error it finds. Each error carries an English message, a Greek
 * message and the name of the field it refers to.
 */
using System.Collections.Generic;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;

namespace tornevo.Core.Services.AADE.DigitalClient.ServiceTypes;

/// <summary>
/// Handler for ParkingCarWash service type validation and business logic
/// </summary>
public class ParkingCarWashServiceHandler : ServiceTypeHandlerBase
{
    /// <summary>
    /// Ties this handler to ClientServiceType.ParkingCarWash. ValidateRequiredFields also rejects
    /// create data whose ClientServiceType is any other value.
    /// </summary>
    public override ClientServiceType ServiceType => ClientServiceType.ParkingCarWash;

    /// <summary>
    /// Validates Phase 1 data for Parking/CarWash services
    /// </summary>
    public override Result ValidatePhase1Data(DigitalClientCreateData data)
    {
        var result = new Result();

        // The null guard has to come first, because the three validators below read properties of
        // data without checking for null.
        if (data == null)
        {
            result.AddError("Client data cannot be null", "Τα δεδομένα πελάτη δεν μπορούν να είναι κενά");
            return result;
        }

        // Call the regular validation for required fields
        var validationResult = ValidateRequiredFields(data);
        // Each validator builds its own Result and all three are merged, so the caller gets every
        // Phase 1 error in one pass instead of only the first.
        result.Merge(validationResult);

        // Call business rules validation
        var businessResult = ValidateBusinessRules(data);
        result.Merge(businessResult);

        // Runs even when earlier checks failed. For example, data with Branch -1 and no
        // registration number gets both the Branch error and the registration error.
        var foreignResult = ValidateForeignVehicleData(data);
        result.Merge(foreignResult);

        return result;
    }

    /// <summary>
    /// Gets validation rules specific to Parking/CarWash services
    /// </summary>
    public override string[] GetValidationRules()
    {
        // These strings are descriptive text only and no check in this class reads them. Changing
        // a validator does not update them, so they must be kept in step by hand.
        return
        [
            "Vehicle registration number (domestic or foreign) is required",
            "For foreign vehicles: vehicle category is required (factory optional)",
            "For recurring services: customer VAT number and country are required",
            "Vehicle movement purpose is not applicable for parking/car wash",
            "Vehicle pickup location is not applicable for parking/car wash",
            "Mixed service is allowed for parking/car wash services",
            "For continuous services: start and end dates are required",
            "For continuous lease services: periodicity is required",
            "Service start date must be before end date",
            "Service category is required for updates and completion",
            "Valid service categories: Free, Other, Catalog-based, Agreement-based, Own Use"
        ];
    }

    /// <summary>
    /// Validates Parking/CarWash service-specific update rules during Phase 3
    /// </summary>
    protected override ResultItem? ValidateServiceSpecificUpdateRules(DigitalClientUpdateData data, DigitalClientUpdate record)
    {
        // Validate service category for Parking/CarWash
        if (data.ProvidedServiceCategory.HasValue)
        {
            // Category is checked only when one is supplied. A non-null item from the base helper
            // ends update validation before any phase-specific check runs.
            var serviceCategoryResult = ValidateServiceCategory(data, ParkingCarWashValidValues);
            if (serviceCategoryResult != null)
                return serviceCategoryResult;
        }

        // Validate invoice kind for Parking/CarWash
        if (record.ActivePhase == WorkflowPhase.Phase2 &&
            (data.InvoiceKind.HasValue || data.ProvidedServiceCategory.HasValue))
        {
            // Invoice kind is checked only while the record is in Phase 2. It is also triggered
            // when only a category is sent, so a category change in Phase 2 re-validates the
            // invoice kind as well.
            var invoiceKindResult = ValidateInvoiceKind(data);
            if (invoiceKindResult != null)
                return invoiceKindResult;
        }

        // Validate Parking/CarWash-specific phase 3 rules
        if (record.ActivePhase == WorkflowPhase.Phase3)
        {
            // Off-site service is not applicable
            if (data.OffSiteProvidedService.HasValue)
            {
                // Any supplied value is rejected in Phase 3, because HasValue alone triggers the
                // error, whatever the enum value is.
                return new ResultItem(
                    $"Invalid off-site service type for parking/car wash: {data.OffSiteProvidedService.Value}",
                    MessageVisibility.User,
                    field: "OffSiteProvidedService",
                    message2: $"Μη έγκυρος τύπος εκτός εγκατάστασης υπηρεσίας για πάρκινγκ/πλυντήριο: {data.OffSiteProvidedService.Value}"
                );
            }

            // Vehicle return location not applicable
            var vehicleReturnResult = ValidateVehicleReturnLocationNotApplicable(data);
            // The base helper decides whether return-location data is present. A non-null result
            // is passed straight back to the caller.
            if (vehicleReturnResult != null)
                return vehicleReturnResult;
        }

        // Null means no rule failed. Because each check returns early, the caller sees only the
        // first violation, in this order: category, invoice kind, off-site service, return
        // location.
        return null;
    }

    /// <summary>
    /// Validates Parking/CarWash service-specific completion rules during Phase 3
    /// </summary>
    protected override Result ValidateServiceSpecificCompletionRules(DigitalClientCompletionData data)
    {
        // Unlike the update hook, completion gathers every failing rule into one Result instead of
        // stopping at the first.
        var result = new Result();

        // Validate service category
        if (data.ProvidedServiceCategory.HasValue &&
            !ParkingCarWashValidValues.Contains(data.ProvidedServiceCategory.Value))
        {
            // The message lists the allowed categories by joining ParkingCarWashValidValues, so
            // adding to that set also changes this text. A missing category skips the check
            // entirely.
            result.AddError(
                $"Invalid service category for parking/car wash " +
                $"completion: {data.ProvidedServiceCategory}. " +
                $"Valid categories are: {string.Join(", ", ParkingCarWashValidValues)}",
                $"Μη έγκυρη κατηγορία υπηρεσίας για ολοκλήρωση πάρκινγκ/πλυντήριο: {data.ProvidedServiceCategory}. " +
                $"Έγκυρες κατηγορίες είναι: {string.Join(", ", ParkingCarWashValidValues)}",
                field: "ProvidedServiceCategory"
            );
        }

        // Exit date/time must not precede completion date/time
        if (data.ExitDateTime.HasValue && data.ExitDateTime.Value < data.CompletionDateTime)
        {
            // Skipped when ExitDateTime is absent. Equal times pass; only an exit strictly earlier
            // than completion is rejected.
            result.AddError(
                "Exit date/time cannot be before completion date/time for parking/car wash services",
                "Η ημερομηνία/ώρα εξόδου δεν μπορεί να είναι πριν την ημερομηνία/ώρα ολοκλήρωσης για υπηρεσίες πάρκινγκ/πλυντήριο",
                field: "ExitDateTime"
            );
        }

        // For free services, amount should typically be 0
        if (data.ProvidedServiceCategory == ProvidedCategoryServiceType.FreeService &&
            data.Amount > 0)
        {
            // Only an amount greater than zero is rejected, and only for FreeService. Any other
            // category, or no category at all, skips this check.
            result.AddError(
                "Amount should be zero for free parking/car wash services",
                "Το ποσό πρέπει να είναι μηδέν για δωρεάν υπηρεσίες πάρκινγκ/πλυντήριο",
                field: "Amount"
            );
        }

        // An empty Result means completion passed these service-specific rules.
        return result;
    }

    /// <summary>
    /// Parking/CarWash valid service categories
    /// </summary>
    public static readonly HashSet<ProvidedCategoryServiceType> ParkingValidValues = [
        ProvidedCategoryServiceType.FreeService,
        ProvidedCategoryServiceType.Other,
        ProvidedCategoryServiceType.ServiceBasedOnPriceList,
        ProvidedCategoryServiceType.ServiceByAgreement,
        ProvidedCategoryServiceType.OwnUse
    ];

    /// <summary>
    /// Parking/CarWash valid service categories
    /// </summary>
    public static readonly HashSet<ProvidedCategoryServiceType> ParkingCarWashValidValues = [
        ProvidedCategoryServiceType.FreeService,
        ProvidedCategoryServiceType.Other,
        ProvidedCategoryServiceType.ServiceBasedOnPriceList,
        ProvidedCategoryServiceType.ServiceByAgreement,
        ProvidedCategoryServiceType.OwnUse
    ];

    public ParkingCarWashServiceHandler() : base()
    {
        // Fills ServiceTypeAttr from the attribute data that EnumUtils reads off the
        // ParkingCarWash enum value, when the handler is constructed.
        ServiceTypeAttr = EnumUtils.GetEnumAttrCommon(ClientServiceType.ParkingCarWash);
    }

    /// <summary>
    /// Validates Parking/CarWash-specific business rules during Phase 1
    /// </summary>
    public override Result ValidateBusinessRules(DigitalClientCreateData data)
    {
        // Every rule below adds to the same Result without returning early, so one call can report
        // several errors.
        var result = new Result();

        // Validate recurring service fields
        if (data.RecurringService == true)
        {
            // IsNullOrEmpty treats an empty string as missing, but a string of only spaces passes.
            if (string.IsNullOrEmpty(data.CustomerVatNumber))
            {
                result.AddError(
                    "Customer VAT number is required for recurring services",
                    "Ο ΑΦΜ πελάτη είναι υποχρεωτικός για επαναλαμβανόμενες υπηρεσίες",
                    field: "CustomerVatNumber"
                );
            }

            // Country is checked separately from the VAT number, so a recurring service missing
            // both gets two errors.
            if (data.CustomerCountry == null)
            {
                result.AddError(
                    "Customer country is required for recurring services",
                    "Η χώρα πελάτη είναι υποχρεωτική για επαναλαμβανόμενες υπηρεσίες",
                    field: "CustomerCountry"
                );
            }
        }

        // Validate continuous service fields
        if (data.ContinuousService == true)
        {
            // Start and end dates are checked separately; if both are missing, two errors are
            // added.
            if (data.FromAgreedPeriodDate == null)
            {
                result.AddError(
                    "Service start date is required for continuous services",
                    "Η ημερομηνία έναρξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες",
                    field: "FromAgreedPeriodDate"
                );
            }

            if (data.ToAgreedPeriodDate == null)
            {
                result.AddError(
                    "Service end date is required for continuous services",
                    "Η ημερομηνία λήξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες",
                    field: "ToAgreedPeriodDate"
                );
            }

            // Order is compared only when both dates exist. Equal dates pass, and a start one day
            // after the end is rejected, with the error placed on FromAgreedPeriodDate.
            if (data.FromAgreedPeriodDate != null && data.ToAgreedPeriodDate != null &&
                data.FromAgreedPeriodDate.Value > data.ToAgreedPeriodDate.Value)
            {
                result.AddError(
                    "Service start date must be before end date",
                    "Η ημερομηνία έναρξης υπηρεσίας δεν πρέπει να είναι μεταγενέστερη της ημερομηνίας λήξης",
                    field: "FromAgreedPeriodDate"
                );
            }
        }

        // Validate continuous lease service
        if (data.ContinuousLeaseService == true)
        {
            // The lease block repeats the date-presence checks but not the order check. If both
            // ContinuousService and ContinuousLeaseService are true, each missing date yields two
            // errors, one from each block.
            if (data.FromAgreedPeriodDate == null)
            {
                result.AddError(
                    "Service start date is required for continuous lease services",
                    "Η ημερομηνία έναρξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες μίσθωσης",
                    field: "FromAgreedPeriodDate"
                );
            }

            if (data.ToAgreedPeriodDate == null)
            {
                result.AddError(
                    "Service end date is required for continuous lease services",
                    "Η ημερομηνία λήξης υπηρεσίας είναι υποχρεωτική για διαρκείς υπηρεσίες μίσθωσης",
                    field: "ToAgreedPeriodDate"
                );
            }

            // Periodicity counts as given if either the enum value or a non-empty PeriodicityOther
            // text is present.
            if (data.Periodicity == null && string.IsNullOrEmpty(data.PeriodicityOther))
            {
                result.AddError(
                    "Periodicity is required for continuous lease services",
                    "Η περιοδικότητα είναι υποχρεωτική για διαρκείς υπηρεσίες μίσθωσης",
                    field: "Periodicity"
                );
            }
        }

        // Parking/CarWash services specific validations
        // No vehicle movement purpose or pickup location for parking services
        if (data.VehicleMovementPurpose.HasValue)
        {
            // Any supplied movement purpose is rejected, whatever its value.
            result.AddError(
                "Vehicle movement purpose is not applicable for parking/car wash services",
                "Ο σκοπός κίνησης οχήματος δεν εφαρμόζεται για υπηρεσίες πάρκινγκ/πλυντήριο",
                field: "VehicleMovementPurpose"
            );
        }

        // Either a non-empty pickup location or a true IsDiffVehPickupLocation flag triggers one
        // error, always attached to VehiclePickupLocation.
        if (!string.IsNullOrEmpty(data.VehiclePickupLocation) || data.IsDiffVehPickupLocation == true)
        {
            result.AddError(
                "Vehicle pickup location is not applicable for parking/car wash services",
                "Ο τόπος παραλαβής οχήματος δεν εφαρμόζεται για υπηρεσίες πάρκινγκ/πλυντήριο",
                field: "VehiclePickupLocation"
            );
        }

        // Empty when recurring, continuous and lease fields are complete and no vehicle-movement
        // data was sent.
        return result;
    }

    /// <summary>
    /// Gets the list of required fields for the specific service type
    /// </summary>
    /// <returns>Array of required field names</returns>
    public override string[] GetRequiredFields()
    {
        // The vehicle requirement is enforced in ValidateForeignVehicleData, which accepts either
        // a domestic or a foreign registration number, but not both.
        return
        [
            "ClientServiceType",
            "Branch",
            "VehicleRegistration",
        ];
    }

    /// <summary>
    /// Validates foreign vehicle specific requirements
    /// </summary>
    /// <param name="data">Client data to validate</param>
    /// <returns>Validation result</returns>
    public override Result ValidateForeignVehicleData(DigitalClientCreateData data)
    {
        var result = new Result();

        // A registration number counts as present when it is neither null nor empty.
        var isForeignVehicle = !string.IsNullOrEmpty(data.ForeignVehicleRegistrationNumber);
        var isDomesticVehicle = !string.IsNullOrEmpty(data.VehicleRegistrationNumber);

        if (!isDomesticVehicle && !isForeignVehicle)
        {
            result.AddError(
                "Either domestic or foreign vehicle registration number is required",
                "Είτε ο εγχώριος είτε ο αλλοδαπός αριθμός κυκλοφορίας οχήματος είναι υποχρεωτικός",
                field: "VehicleRegistrationNumber"
            );
            // Returns early, so the vehicle-category check below is never reached when no
            // registration is given.
            return result;
        }

        if (isDomesticVehicle && isForeignVehicle)
        {
            result.AddError(
                "Cannot specify both domestic and foreign vehicle registration numbers",
                "Δεν μπορούν να καθοριστούν και εγχώριος και αλλοδαπός Αρ. Κυκλ. Οχήματος",
                field: "VehicleRegistrationNumber"
            );
            // Exactly one kind of registration is allowed. Supplying both also returns before the
            // category check.
            return result;
        }

        // For foreign vehicles, vehicle category is required
        if (isForeignVehicle)
        {
            // Category is required only for foreign vehicles; a domestic registration passes with
            // no category.
            if (data.VehicleCategory == null)
            {
                result.AddError(
                    "Vehicle category is required for foreign vehicles",
                    "Η κατηγορία οχήματος είναι υποχρεωτική για αλλοδαπά οχήματα",
                    field: "VehicleCategory"
                );
            }
        }

        // At this point exactly one registration number is present, so the only possible error is
        // the missing foreign-vehicle category.
        return result;
    }

    /// <summary>
    /// Validates required fields based on service type and business rules
    /// </summary>
    /// <param name="data">Client data to validate</param>
    /// <returns>Validation result</returns>
    private Result ValidateRequiredFields(DigitalClientCreateData data)
    {
        // Private helper; in this class it is called only from ValidatePhase1Data, after that
        // method has already rejected null data.
        var result = new Result();

        // Check if ClientServiceType is ParkingCarWash
        if (data.ClientServiceType != ClientServiceType.ParkingCarWash)
        {
            // Guards against data built for another service type reaching this handler.
            result.AddError(
                "Invalid client service type for parking/car wash handler",
                "Μη έγκυρος τύπος πελατολογίου για χειριστή πάρκινγκ/πλυντήριο",
                field: "ClientServiceType"
            );
        }

        // Zero is a valid branch, while -1 or any other negative value is rejected.
        if (data.Branch < 0)
        {
            result.AddError(
                "Branch number must be zero or any positive integer",
                "Ο αριθμός εγκατάστασης πρέπει να είναι μηδέν ή θετικός ακέραιος",
                field: "Branch"
            );
        }
        // Both checks always run, so a wrong service type and a negative branch are reported
        // together.
        return result;
    }
}

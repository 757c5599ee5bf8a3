/*
 * Validates the input for digital client log (DCL) records before they are created, updated,
 * completed or correlated with a MARK or FIM, and reports every problem as an English and Greek
 * message on a returned Result. Each public entry point checks for null first and then runs
 * private helpers for amounts, dates, locations, comments, VAT numbers and vehicle plates, merging
 * their findings. Creation hands the service-type checks to a handler taken from the injected
 * factory, and it relies on the basic-field check running first. Static state sits beside the
 * instance methods: a rule list that the static constructor fills and logs once, and a flag that
 * turns plate-format checks on.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Services.AADE.DigitalClient.ServiceTypes;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using myDATA = tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.Services.AADE.DigitalClient.Validation
{
    /// <summary>
    /// Generic validation service that works across different service types (Garage, Hotel, etc.)
    /// </summary>
    public class DigitalClientValidationService : IDigitalClientValidationService
    {
        /// <summary>
        /// Shared by every instance and filled once by the static constructor. LoadRules only
        /// appends and nothing clears the list, so an extra call to LoadRules adds the same three
        /// rules a second time.
        /// </summary>
        public static List<DCLRule> Rules { get; set; } = new List<DCLRule>();

        /// <summary>
        /// This static flag affects every instance. While it stays false,
        /// ValidateVehicleRegistration rejects only empty input and skips the format and length
        /// checks.
        /// </summary>
        public static bool ApplyValidationForVehiceRegNumber = false;

        /// <summary>
        /// Set once in the constructor and used only by ValidateServiceType to find the handler for
        /// a client service type.
        /// </summary>
        private readonly IServiceTypeHandlerFactory _serviceTypeHandlerFactory;


        // Validation patterns and constants
        private static string allowedGreekPlateChars = TextUtils.IncludedBothInGreekAndLatin.ToText(separator: "");

        /// <summary>
        /// Static initializers run in textual order, so allowedGreekPlateChars is already built
        /// when this pattern is composed. The pattern is anchored and needs three allowed letters,
        /// an optional hyphen and four digits, so it matches "ΑΒΕ-1234" or "ΑΒΕ1234".
        /// </summary>
        private static readonly Regex GreekPlateRegex = new Regex(
           @"^[" + allowedGreekPlateChars + @"]{3}-?\d{4}$",
           RegexOptions.Compiled);

        /// <summary>
        /// The second plate layout has two allowed letters, an optional hyphen and five digits, as
        /// in "ΑΒ-12345". Input is accepted if it matches either this pattern or the three-letter
        /// one.
        /// </summary>
        private static readonly Regex GreekPlateTwoRegex = new Regex(
            @"^[" + allowedGreekPlateChars + @"]{2}-?\d{5}$",
            RegexOptions.Compiled);


        /// <summary>
        /// MARK-329: Validates correlation data for MarkEntry association
        /// Ensures all required parameters are properly structured
        /// </summary>
        public Result ValidateCorrelationData(DigitalClientCorrelationData data)
        {
            // Collects every problem instead of stopping at the first, so one call can report a
            // missing MARK/FIM, bad IDs and a bad VAT number together.
            var result = new Result();

            // Any exception thrown while the data is read is stored on the result through
            // AddException and is not rethrown, so callers see a failed Result and no throw.
            try
            {
                // Basic validation
                if (data == null)
                {
                    // Returns at once because every later check reads from data.
                    result.AddError("Correlation data cannot be null");
                    return result;
                }

                // Either MARK or FIM must be provided
                if (!data.Mark.HasValue && data.FIM == null)
                {
                    // Does not return here, so the remaining checks still run and add their own
                    // errors.
                    result.AddError("Either MARK or valid FIM details must be provided");
                }

                // Validate DCL IDs
                if (data._CorrelatedDCLIds == null || data._CorrelatedDCLIds.Length == 0)
                {
                    result.AddError("At least one DCL ID must be provided for correlation");
                }
                else
                {
                    // Validate each DCL ID
                    foreach (var dclId in data._CorrelatedDCLIds)
                    {
                        // Each non-positive ID is reported on its own. For IDs [0, -3, 4], two
                        // errors are added, one for 0 and one for -3.
                        if (dclId <= 0)
                        {
                            result.AddError($"Invalid DCL ID: {dclId}");
                        }
                    }

                    // Check for duplicates
                    var duplicates = data._CorrelatedDCLIds.GroupBy(x => x).Where(g => g.Count() > 1).Select(g => g.Key);
                    // Grouping reports each repeated value once, however often it appears. For [5,
                    // 5, 5, 7] the result is a single "Duplicate DCL ID: 5". A repeated 0 is
                    // reported both as invalid and as a duplicate.
                    foreach (var duplicate in duplicates)
                    {
                        result.AddError($"Duplicate DCL ID: {duplicate}");
                    }
                }

                // Validate MARK if provided
                if (data.Mark.HasValue && data.Mark.Value <= 0)
                {
                    // A null MARK is allowed here, because the earlier check already requires
                    // either a MARK or a FIM.
                    result.AddError("MARK must be a positive number");
                }

                // Validate FIM if provided
                if (data.FIM != null)
                {
                    // A non-null FIM only switches these checks on. The values tested are
                    // FIMNumber, FIMAA and FIMIssueDate read from data.
                    if (string.IsNullOrWhiteSpace(data.FIMNumber))
                    {
                        result.AddError("FIM Number is required when FIM details are provided");
                    }

                    if (data.FIMAA <= 0)
                    {
                        result.AddError("FIM sequential number (FIMAA) must be positive");
                    }

                    // default(DateTime), which is DateTime.MinValue, is treated as "not supplied".
                    if (data.FIMIssueDate == default(DateTime))
                    {
                        result.AddError("FIM issue date is required");
                    }
                    else if (data.FIMIssueDate > DateTime.Now)
                    {
                        // Compared with local DateTime.Now and allows no tolerance, unlike the
                        // one-hour allowance in ValidateCompletionDateTime.
                        result.AddError("FIM issue date cannot be in the future");
                    }
                }

                // Validate Entity VAT Number
                if (!string.IsNullOrEmpty(data.EntityVatNumber))
                {
                    // Skipped for null or empty input. A whitespace-only value still reaches this
                    // point, and IsValidVATNumber rejects it.
                    if (!IsValidVATNumber(data.EntityVatNumber))
                    {
                        result.AddError("Invalid Entity VAT Number format");
                    }
                }
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Validates if a VAT number is structurally valid
        /// </summary>
        private bool IsValidVATNumber(string vatNumber)
        {
            // Basic validation - 9 digits
            if (string.IsNullOrWhiteSpace(vatNumber)) return false;
            // Needs exactly nine characters that char.IsDigit accepts. Unlike ValidateVatNumber,
            // there is no cleaning and no checksum, so "12345678-" fails while "123456789" passes.
            return vatNumber.Length == 9 && vatNumber.All(char.IsDigit);
        }



        /// <summary>
        /// Loads validation rules for DCL (Digital Client Log) operations.
        /// This method initializes required field validations for Garage and ParkingCarWash services.
        /// </summary>
        static DigitalClientValidationService()
        {
            // The static constructor runs once, before the type is first used and after the static
            // field initializers, so Rules already exists. If it throws, for example from Describe
            // during logging, .NET marks the type as failed to initialize, and every later use
            // throws TypeInitializationException.
            LoadRules();
        }

        /// <summary>
        /// Appends three rules. Two make ProvidedServiceCategory required in Phase2 for Garage and
        /// for ParkingCarWash. The third makes IsDiffVehReturnLocation required when its rule data
        /// matches. All three share one DigitalClientUpdate entity.
        /// </summary>
        public static void LoadRules()
        {
            // This one instance is passed as the entity to all three rules.
            var entityUpdate = new DigitalClientUpdate();

            // Both rules name a specific service type and Phase2, so neither covers Phase1 or any
            // other service type.
            Rules.AddRange(new[] {
                new DCLRule(
                    propertyName: nameof(DigitalClientUpdate.ProvidedServiceCategory),
                    // Use null for ClientServiceType to make the rule applicable for all service types,
                    // and use null for WorkflowPhase to make it applicable for both Phase1 and Phase2
                    clientServiceType: (ClientServiceType?)ClientServiceType.Garage,
                    workflowPhase: (WorkflowPhase?)WorkflowPhase.Phase2,
                    ruleType: myDATA.RuleEnum.Required,
                    entity: entityUpdate
                ),
                new DCLRule(
                    propertyName: nameof(DigitalClientUpdate.ProvidedServiceCategory),
                                        // Use null for ClientServiceType to make the rule applicable for all service types,
                    // and use null for WorkflowPhase to make it applicable for both Phase1 and Phase2
                    clientServiceType: ClientServiceType.ParkingCarWash,
                    workflowPhase: WorkflowPhase.Phase2,
                    ruleType: myDATA.RuleEnum.Required,
                    entity: entityUpdate
                ),
            });

            // Matching is built from rule data here instead of the explicit service-type and phase
            // arguments used by the first two rules.
            var eDataRuleData = new DCLRuleData(
                clientServiceType: null, // Rule applies to all service types
                workflowPhase: (WorkflowPhase?)WorkflowPhase.Phase2 // Rule applies only to Phase2
            );
            eDataRuleData.VehicleReturnLocation = EntityRule.NonEmptyValue.ToString(); // Match any non-empty value for VehicleReturnLocation

            // The rule targets IsDiffVehReturnLocation, while the condition it tests is the
            // VehicleReturnLocation value set on eDataRuleData just above.
            Rules.Add(
                new DCLRule(
                    propertyName: nameof(DigitalClientUpdate.IsDiffVehReturnLocation), // The DCL property to validate
                    ruleData: eDataRuleData, // The rule data to match 
                    ruleType: myDATA.RuleEnum.Required, // The rule must have a non-empty value
                    entity: entityUpdate
                )
                );

            // Every rule is described in both styles, so with three rules six descriptions go to
            // the debug log, each after a line naming the style.
            DescriptionStyles[] styles = [DescriptionStyles.Full, DescriptionStyles.SHOW_SPECIFIC_CONDITIONS];
            foreach (var rule in Rules)
            {
                foreach (var eStyle in styles)
                {
                    Log.WriteLineDebug("Testing style: " + eStyle.ToString(), true);
                    Log.WriteLineDebug(rule.Describe(LangEnum._default, eStyle), true);
                }
            }
        }
        /// <summary>
        /// Validates update data for an existing DCL
        /// </summary>
        public Result ValidateUpdateData(DigitalClientUpdateData data, UserInfo userInfo = null)
        {
            // Unlike creation, most checks here run only when their field has a value. A partial
            // update is therefore validated field by field, and the cross-field rules at the end
            // follow.
            var result = new Result();

            if (data == null)
            {
                result.AddError("Update data cannot be null",
                    message2: "Τα δεδομένα ενημέρωσης δεν μπορούν να είναι κενά");
                // Returns at once because every later step reads from data.
                return result;
            }

            // Validate that we have a valid DCL ID to update
            if (data.InitialDclId <= 0)
            {
                // A bad ID is recorded, but validation continues so the other field errors are
                // reported too.
                result.AddError("Valid DCL ID is required for update operations",
                    message2: "Απαιτείται έγκυρο DCL ID για λειτουργίες ενημέρωσης",
                    field: nameof(data.InitialDclId));
            }

            // Validate completion data when provided
            if (data.ProvidedServiceCategory.HasValue)
            {
                // The category and its "Other" text are validated as a pair.
                var categoryResult = ValidateProvidedServiceCategory(
                    data.ProvidedServiceCategory.Value,
                    data.ProvidedServiceCategoryOther);
                // This is the only early exit after the ID check. A category error skips the
                // amount, dates, return location, comments and the ValidateUpdateBusinessLogic
                // rules.
                if (result.Check(categoryResult).HasErrors) return result;
            }

            if (data.Amount.HasValue)
            {
                // Runs only when an amount is given. A missing amount can still be reported later
                // by ValidateUpdateBusinessLogic if a completion date is present.
                result.Merge(ValidateAmount(data.Amount.Value));
            }

            if (data.CompletionDateTime.HasValue)
            {
                result.Merge(ValidateCompletionDateTime(data.CompletionDateTime.Value));
            }

            if (data.ExitDateTime.HasValue)
            {
                // The completion time is passed as a nullable value, so the "exit before
                // completion" check applies only when the update carries both times.
                result.Merge(ValidateExitDateTime(data.ExitDateTime.Value, data.CompletionDateTime));
            }

            // Only an explicit true triggers this block. Null and false both skip it.
            if (data.IsDiffVehReturnLocation.HasValue && data.IsDiffVehReturnLocation.Value)
            {
                // Catches null and "" only. A whitespace value such as "  " passes here and is
                // rejected by ValidateVehicleReturnLocation, which tests IsNullOrWhiteSpace.
                if (string.IsNullOrEmpty(data.VehicleReturnLocation))
                {
                    result.AddError("Vehicle return location is required when different return location is specified",
                        message2: "Ο τόπος επιστροφής οχήματος απαιτείται όταν καθορίζεται διαφορετικός τόπος επιστροφής",
                        field: nameof(data.VehicleReturnLocation));
                }
                else
                {
                    result.Merge(ValidateVehicleReturnLocation(data.VehicleReturnLocation));
                }
            }

            if (!string.IsNullOrEmpty(data.Comments))
            {
                // Applies the same 150-character limit and ban on angle brackets used at creation.
                result.Merge(ValidateComments(data.Comments));
            }

            // Validate that we don't have conflicting data
            result.Merge(ValidateUpdateBusinessLogic(data));

            return result;
        }

        /// <summary>
        /// MARK-521: Validates completion data for a completed DCL
        /// Provides comprehensive validation for completion workflow
        /// </summary>
        public Result ValidateCompletionData(DigitalClientCompletionData data, UserInfo userInfo = null)
        {
            // Unlike ValidateUpdateData, this path has no early exit after the null check, so
            // every missing completion field is reported in one Result.
            var result = new Result();

            if (data == null)
            {
                result.AddError("Completion data cannot be null",
                    message2: "Τα δεδομένα ολοκλήρωσης δεν μπορούν να είναι κενά");
                return result;
            }

            // Validate DCL ID
            if (data.DclId <= 0)
            {
                result.AddError("Valid DCL ID is required for completion",
                    message2: "Απαιτείται έγκυρο DCL ID για ολοκλήρωση",
                    field: nameof(data.DclId));
            }

            // Validate completion date/time (required for completion)
            if (data.CompletionDateTime == default(DateTime))
            {
                // default(DateTime) is the marker for a missing value, because CompletionDateTime
                // is not nullable here.
                result.AddError("Completion date/time is required",
                    message2: "Απαιτείται ημερομηνία/ώρα ολοκλήρωσης",
                    field: nameof(data.CompletionDateTime));
            }
            else
            {
                // Only reached when the date is set, so ValidateCompletionDateTime's own empty
                // check cannot fire. Only its one-hour-ahead and one-year-back limits matter here.
                result.Merge(ValidateCompletionDateTime(data.CompletionDateTime));
            }

            if (!data.ProvidedServiceCategory.HasValue)
            {
                result.AddError("Service category is required for completion",
                    message2: "Η κατηγορία υπηρεσιών απαιτείται για ολοκλήρωση",
                    field: nameof(data.ProvidedServiceCategory));
            }
            else
            {
                result.Merge(ValidateProvidedServiceCategory(data.ProvidedServiceCategory.Value, data.ProvidedServiceCategoryOther));
            }

            // Zero and negative amounts stop here, so ValidateAmount only applies its upper limit
            // on this path. For example, 0 fails here and 1000000 fails in ValidateAmount.
            if (data.Amount <= 0)
            {
                result.AddError("Service amount must be greater than zero",
                    message2: "Το ποσό υπηρεσίας πρέπει να είναι μεγαλύτερο από μηδέν",
                    field: nameof(data.Amount));
            }
            else
            {
                result.Merge(ValidateAmount(data.Amount));
            }

            // Validate optional exit date/time
            if (data.ExitDateTime.HasValue)
            {
                // The completion time is always passed, so an exit earlier than the completion is
                // always rejected.
                result.Merge(ValidateExitDateTime(data.ExitDateTime.Value, data.CompletionDateTime));
            }

            // Validate return location when different return location is specified
            if (data.IsDiffVehReturnLocation && string.IsNullOrEmpty(data.VehicleReturnLocation))
            {
                // Only null or empty fails here. Length and whitespace-only values are not checked
                // on this path, unlike ValidateUpdateData, which calls
                // ValidateVehicleReturnLocation.
                result.AddError("Vehicle return location is required when different return location is specified",
                    message2: "Ο τόπος επιστροφής οχήματος απαιτείται όταν καθορίζεται διαφορετικός τόπος επιστροφής",
                    field: nameof(data.VehicleReturnLocation));
            }

            return result;
        }

    

        /// <summary>
        /// Validates service category and description pairing business rules
        /// </summary>
        private Result ValidateProvidedServiceCategory(ProvidedCategoryServiceType category, string categoryOther)
        {
            // The two conditions below exclude each other, so at most one error comes back.
            // Category Other needs description text, and any other category must have none.
            var result = new Result();

            // When category is "Other", description should be provided
            if (category == ProvidedCategoryServiceType.Other && string.IsNullOrEmpty(categoryOther))
            {
                // The field name is given as text because only the category values, and not the
                // owning object, reach this method.
                result.AddError("Service category description is required when category is 'Other'",
                    message2: "Η περιγραφή κατηγορίας υπηρεσιών απαιτείται όταν η κατηγορία είναι 'Λοιπά'",
                    field: "ProvidedServiceCategoryOther");
            }

            // When category is not "Other", description should be empty
            if (category != ProvidedCategoryServiceType.Other && !string.IsNullOrEmpty(categoryOther))
            {
                result.AddError("Service category description should only be provided when category is 'Other'",
                    message2: "Η περιγραφή κατηγορίας υπηρεσιών πρέπει να παρέχεται μόνο όταν η κατηγορία είναι 'Λοιπά'",
                    field: "ProvidedServiceCategoryOther");
            }

            return result;
        }

        /// <summary>
        /// Validates service amount for business rules
        /// </summary>
        private Result ValidateAmount(decimal amount)
        {
            var result = new Result();

            // Zero passes this method. Paths that need a positive amount check for it themselves.
            if (amount < 0)
            {
                result.AddError("Service amount cannot be negative",
                    message2: "Το ποσό υπηρεσίας δεν μπορεί να είναι αρνητικό",
                    field: "Amount");
            }

            // Business rule: Reasonable maximum amount
            decimal maxAmount = 999999.99m;
            // The limit is inclusive: 999999.99 passes and 1000000.00 fails.
            if (amount > maxAmount)
            {
                result.AddError("Service amount exceeds maximum allowed value",
                    message2: "Το ποσό υπηρεσίας υπερβαίνει τη μέγιστη επιτρεπόμενη αξία",
                    field: "Amount");
            }

            return result;
        }

        /// <summary>
        /// Validates completion date/time for business rules
        /// </summary>
        private Result ValidateCompletionDateTime(DateTime completionDateTime)
        {
            // Allows up to one hour ahead of local now and up to one year back. With now at 10:00,
            // 10:59 passes and 11:01 fails. A default value gets both the "empty" error and the
            // "more than 1 year ago" error, because DateTime.MinValue is also before the lower
            // bound.
            var result = new Result();

            if (completionDateTime == default(DateTime))
            {
                result.AddError("Completion date/time cannot be empty",
                    message2: "Η ημερομηνία/ώρα ολοκλήρωσης δεν μπορεί να είναι κενή",
                    field: "CompletionDateTime");
            }

            // Business rule: Should not be too far in the future
            if (completionDateTime > DateTime.Now.AddHours(1))
            {
                result.AddError("Completion date/time cannot be in the future",
                    message2: "Η ημερομηνία/ώρα ολοκλήρωσης δεν μπορεί να είναι στο μέλλον",
                    field: "CompletionDateTime");
            }

            // Business rule: Should not be too far in the past (reasonable limit)
            if (completionDateTime < DateTime.Now.AddYears(-1))
            {
                result.AddError("Completion date/time cannot be more than 1 year ago",
                    message2: "Η ημερομηνία/ώρα ολοκλήρωσης δεν μπορεί να είναι περισσότερο από 1 έτος πριν",
                    field: "CompletionDateTime");
            }

            return result;
        }

        /// <summary>
        /// Validates exit date/time with completion date/time constraint
        /// </summary>
        private Result ValidateExitDateTime(DateTime exitDateTime, DateTime? completionDateTime)
        {
            // Uses the same one-hour allowance into the future as completion times, but sets no
            // lower bound in the past. An exit equal to the completion time passes, because the
            // comparison is strict.
            var result = new Result();

            if (exitDateTime == default(DateTime))
            {
                // A default exit with a completion time present also triggers the "before
                // completion" error below, since MinValue is earlier than any real date.
                result.AddError("Exit date/time cannot be empty",
                    message2: "Η ημερομηνία/ώρα εξόδου δεν μπορεί να είναι κενή",
                    field: "ExitDateTime");
            }

            // Business rule: Should not be too far in the future
            if (exitDateTime > DateTime.Now.AddHours(1))
            {
                result.AddError("Exit date/time cannot be in the future",
                    message2: "Η ημερομηνία/ώρα εξόδου δεν μπορεί να είναι στο μέλλον",
                    field: "ExitDateTime");
            }

            // Business rule: Exit should be after completion (if completion date is provided)
            if (completionDateTime.HasValue && exitDateTime < completionDateTime.Value)
            {
                result.AddError("Exit date/time cannot be before completion date/time",
                    message2: "Η ημερομηνία/ώρα εξόδου δεν μπορεί να είναι πριν την ημερομηνία/ώρα ολοκλήρωσης",
                    field: "ExitDateTime");
            }

            return result;
        }

        /// <summary>
        /// Validates vehicle return location
        /// </summary>
        private Result ValidateVehicleReturnLocation(string location)
        {
            // Whitespace-only input is reported as empty. The length limit is inclusive, so 200
            // characters pass and 201 fail.
            var result = new Result();

            if (string.IsNullOrWhiteSpace(location))
            {
                result.AddError("Vehicle return location cannot be empty",
                    message2: "Ο τόπος επιστροφής οχήματος δεν μπορεί να είναι κενός",
                    field: "VehicleReturnLocation");
            }
            else if (location.Length > 200)
            {
                result.AddError("Vehicle return location exceeds maximum length of 200 characters",
                    message2: "Ο τόπος επιστροφής οχήματος υπερβαίνει το μέγιστο μήκος των 200 χαρακτήρων",
                    field: "VehicleReturnLocation");
            }

            return result;
        }

        /// <summary>
        /// Validates business logic for completion update
        /// </summary>
        private Result ValidateUpdateBusinessLogic(DigitalClientUpdateData data)
        {
            // Holds cross-field rules for updates that single-field checks cannot see. It runs
            // last in ValidateUpdateData and only when the category check did not exit early.
            var result = new Result();

            // Business rule: If completion date is provided, service category, invoice type and amount should also be provided
            if (data.CompletionDateTime.HasValue)
            {
                // A completion date needs all three of category, invoice kind and amount. Each
                // missing one adds its own error.
                if (!data.ProvidedServiceCategory.HasValue)
                {
                    result.AddError("Service category is required when completion date is provided",
                        message2: "Η κατηγορία υπηρεσιών απαιτείται όταν παρέχεται ημερομηνία ολοκλήρωσης",
                        field: nameof(data.ProvidedServiceCategory));
                }

                if (!data.InvoiceKind.HasValue)
                {
                    result.AddError("Invoice type is required when completion date is provided",
                        message2: "Το είδος παραστατικού απαιτείται όταν παρέχεται ημερομηνία ολοκλήρωσης",
                        field: nameof(data.InvoiceKind));
                }

                if (!data.Amount.HasValue)
                {
                    result.AddError("Service amount is required when completion date is provided",
                        message2: "Το ποσό υπηρεσίας απαιτείται όταν παρέχεται ημερομηνία ολοκλήρωσης",
                        field: nameof(data.Amount));
                }
            }

            // Business rule: Non-issue invoice should have zero amount
            if (data.NonIssueInvoice.HasValue && data.NonIssueInvoice.Value && data.Amount.HasValue && data.Amount.Value > 0)
            {
                // Fires only when NonIssueInvoice is true and the amount is set and above zero. A
                // null or zero amount passes.
                result.AddError("Service amount should be zero when non-issue invoice is specified",
                    message2: "Το ποσό υπηρεσίας πρέπει να είναι μηδέν όταν καθορίζεται μη έκδοση παραστατικού",
                    field: nameof(data.Amount));
            }

            return result;
        }

        /// <summary>
        /// Initializes a new instance of the DigitalClientValidationService
        /// </summary>
        /// <param name="serviceTypeHandlerFactory">Factory for service type handlers (optional, defaults to standard factory)</param>
        public DigitalClientValidationService(IServiceTypeHandlerFactory serviceTypeHandlerFactory = null)
        {
            // Each instance built without a factory gets its own new ServiceTypeHandlerFactory.
            _serviceTypeHandlerFactory = serviceTypeHandlerFactory ?? new ServiceTypeHandlerFactory();
        }

        /// <summary>
        /// Validates create data for initial DCL creation
        /// </summary>

        public Result ValidateCreateData(DigitalClientCreateData data, UserInfo userInfo = null)
        {
            // The steps run in a fixed order with early exits. Basic fields, branch and comments
            // each stop the run on error. The service type, VAT, date and vehicle checks then add
            // to the result without stopping.
            var result = new Result();

            if (data == null)
            {
                result.AddError("Client data cannot be null",
                    message2: "Τα δεδομένα πελάτη δεν μπορούν να είναι κενά");
                return result;
            }

            // Basic field validation (same for all service types)
            if (result.Check(ValidateBasicFields(data)).HasErrors) return result;

            // ValidateBasicFields already rejects a negative branch and returns first, so this
            // step only repeats that test.
            if (result.Check(ValidateBranch(data.Branch, userInfo)).HasErrors) return result;
            // Comment errors stop validation before the service type, VAT, dates and vehicle
            // plates are checked.
            if (result.Check(ValidateComments(data.Comments)).HasErrors) return result;

            // Service type specific validation using factory
            if (!result.HasErrors)
            {
                // ClientServiceType.Value is read inside ValidateServiceType. That is only reached
                // because ValidateBasicFields returns early when the type is missing.
                result.Merge(ValidateServiceType(data));
            }

            // VAT validation (same for all service types)
            if (!string.IsNullOrEmpty(data.CustomerVatNumber))
            {
                // Runs only when a VAT number is given. A null CustomerCountry is treated as
                // Greece by ValidateVatNumber.
                result.Merge(ValidateVatNumber(data.CustomerVatNumber, data.CustomerCountry));
            }

            // Dates validation (same for all service types)
            if (data.FromAgreedPeriodDate.HasValue || data.ToAgreedPeriodDate.HasValue)
            {
                // ValidateDateRange checks nothing unless both dates are set, so supplying only
                // one date passes.
                result.Merge(ValidateDateRange(data.FromAgreedPeriodDate, data.ToAgreedPeriodDate));
            }

            // Vehicle data validation (same for all service types)
            result.Merge(ValidateVehicleData(data));

            // The vehicle check always runs and requires exactly one kind of registration number.
            return result;
        }

        /// <summary>
        /// Validates VAT number with country-aware logic
        /// </summary>
        /// <param name="vatNumber">The VAT number to validate</param>
        /// <param name="country">The country code (defaults to Greece if null)</param>
        /// <returns>Validation result</returns>
        public Result ValidateVatNumber(string vatNumber, CountryType? country = null)
        {
            // Country decides the rule: null or GR gets the Greek checks, and anything else gets a
            // length check only.
            var result = new Result();

            if (string.IsNullOrWhiteSpace(vatNumber))
            {
                result.AddError("VAT number cannot be empty",
                    message2: "Το ΑΦΜ δεν μπορεί να είναι κενό",
                    field: "CustomerVatNumber");
                // Returns at once so the cleaning step below never sees a null value.
                return result;
            }

            // Clean the VAT number
            string cleanVat = vatNumber.Trim().Replace(" ", "").Replace("-", "");

            // Country-aware validation
            if (!country.HasValue || country.Value == CountryType.GR)
            {
                // Greek VAT validation
                if (result.Check(CustomersCore.ValidateGreekAFM(cleanVat, false)))
                    return result;

                // Additional Greek VAT checksum validation
                if (!IsValidGreekVat(cleanVat))
                {
                    // Reached only when the preceding Check call did not return. It applies the
                    // weighted check-digit test in IsValidGreekVat to the cleaned value.
                    result.AddError("Invalid Greek VAT number checksum",
                        message2: "Μη έγκυρο άθροισμα ελέγχου ελληνικού ΑΦΜ",
                        field: "CustomerVatNumber");
                }
            }
            else
            {
                // Foreign VAT validation - basic length check
                if (cleanVat.Length < 8 || cleanVat.Length > 12)
                {
                    // Length is measured after cleaning and both limits are inclusive, so 8 and 12
                    // characters pass. The characters themselves are not checked.
                    result.AddError("VAT number length must be between 8 and 12 characters",
                        message2: "Το μήκος του ΑΦΜ πρέπει να είναι μεταξύ 8 και 12 χαρακτήρων",
                        field: "CustomerVatNumber");
                }
            }

            return result;
        }

        /// <summary>
        /// Validates vehicle registration numbers with format validation
        /// </summary>
        public ResultItem ValidateVehicleRegistration(string registrationNumber, bool isDomestic = true)
        {
            // Check for null or empty
            if (string.IsNullOrWhiteSpace(registrationNumber))
            {
                // Returns a single item rather than a Result, and null means "no problem".
                // ValidateVehicleData relies on that null. The empty check runs even when format
                // checks are switched off.
                return new ResultItem(
                    message: "Vehicle registration number cannot be empty",
                    message2: "Ο Αρ. Κυκλ. Οχήματος δεν μπορεί να είναι κενός");
            }

            if (ApplyValidationForVehiceRegNumber)
            {
                // Trimming and upper-casing let " αβε-1234 " be tested as "ΑΒΕ-1234". The cleaned
                // value is also the one echoed in the error text.
                string cleanReg = registrationNumber.Trim().ToUpper();

                // Format validation based on type
                if (isDomestic)
                {

                    // The plate is rejected only when it matches neither layout. "ΑΒΕ-12345" fails
                    // both because it has three letters and five digits.
                    if (!GreekPlateRegex.IsMatch(cleanReg) && !GreekPlateTwoRegex.IsMatch(cleanReg))
                    {
                        string progReason = $"Invalid domestic vehicle registration format: {cleanReg}. Expected format: ABE-1234 or AB-12345";
                        string greekReason = $"Μη έγκυρη μορφή αριθμού κυκλοφορίας εσωτερικού οχήματος: {cleanReg}. Αναμενόμενη μορφή: ΑΒΕ-1234 ή ΑΒ-12345";
                        return new ResultItem(message: progReason, message2: greekReason);
                    }
                }
                else
                {
                    // Foreign vehicle validation - more flexible
                    if (cleanReg.Length < 3 || cleanReg.Length > 20)
                    {
                        // Foreign plates get an inclusive 3 to 20 character length check on the
                        // trimmed value, with no character rules.
                        return new ResultItem(
                            message: "Foreign vehicle registration number length must be between 3 and 20 characters",
                            message2: "Το μήκος του αριθμού κυκλοφορίας αλλοδαπού οχήματος πρέπει να είναι μεταξύ 3 και 20 χαρακτήρων");
                    }
                }
            }


            // Null tells the caller the registration is acceptable.
            return null;

        }

        /// <summary>
        /// Validates branch number
        /// </summary>
        public Result ValidateBranch(int branch, UserInfo userInfo = null)
        {
            // Zero is a valid branch number, and only negative numbers fail.
            var result = new Result();

            // Validate branch - by default Branch=0 (main establishment)
            if (branch < 0)
            {
                result.AddError("Branch number must be zero or any positive integer",
                    message2: "Ο αριθμός εγκατάστασης πρέπει να είναι μηδέν ή θετικός ακέραιος",
                    field: "Branch");
            }

            return result;
        }

        /// <summary>
        /// Validates service period date ranges
        /// </summary>
        public Result ValidateDateRange(DateTime? fromDate, DateTime? toDate)
        {
            // Nothing is checked unless both dates are present. When they are, all three rules
            // run, so one call can return up to three errors.
            var result = new Result();

            if (fromDate.HasValue && toDate.HasValue)
            {
                // The comparison is strict, so a period that starts and ends at the same moment
                // passes.
                if (fromDate.Value > toDate.Value)
                {
                    result.AddError("Service start date must be before end date",
                        message2: "Η ημερομηνία έναρξης υπηρεσίας δεν πρέπει να είναι μεταγενέστερη της ημερομηνίας λήξης",
                        field: "FromAgreedPeriodDate");
                }

                // Validate reasonable date ranges
                int minimumDaysInPeriods = 30; // Business rule: Services cannot be retroactive more than 30 days
                // The start may be at most 30 days before the current local time, measured to the
                // moment and not by calendar day.
                if (fromDate.Value < DateTime.Now.AddDays(-minimumDaysInPeriods))
                {
                    result.AddError($"Start date cannot be more than {minimumDaysInPeriods} days in the past",
                        message2: $"Η ημερομηνία έναρξης δεν μπορεί να είναι περισσότερο από {minimumDaysInPeriods} ημέρες στο παρελθόν",
                        field: "FromAgreedPeriodDate");
                }

                // Business rule: Services typically shouldn't be more than 2 years in the future
                int maximumYearsAllowedInPeriods = 2;
                // Two years is counted as 2 × 365 = 730 days with no leap day. An end 731 days
                // from now fails, and the message shows 730.
                if (toDate.Value > DateTime.Now.AddDays(maximumYearsAllowedInPeriods * 365))
                {
                    result.AddError($"End date cannot be more than {maximumYearsAllowedInPeriods * 365} days in the future",
                        message2: $"Η ημερομηνία λήξης δεν μπορεί να είναι περισσότερο από {maximumYearsAllowedInPeriods * 365} ημέρες στο μέλλον",
                        field: "ToAgreedPeriodDate");
                }
            }

            return result;
        }

        /// <summary>
        /// Validates comments field
        /// </summary>
        public Result ValidateComments(string comments)
        {
            // Null or empty comments pass. Both rules below can fire on the same text.
            var result = new Result();

            if (!string.IsNullOrEmpty(comments))
            {
                // Business rule: Comments should not exceed 150 characters
                if (comments.Length > 150)
                {
                    // Measured in UTF-16 characters, so 150 passes and 151 fails.
                    result.AddError("Comments cannot exceed 150 characters",
                        message2: "Τα σχόλια δεν μπορούν να υπερβαίνουν τους 150 χαρακτήρες",
                        field: "Comments");
                }

                // Business rule: No HTML tags in comments
                if (comments.Contains("<") || comments.Contains(">"))
                {
                    // Any single '<' or '>' is rejected, even in text such as "a < b" that is not
                    // a tag.
                    result.AddError("Comments cannot contain HTML tags",
                        message2: "Τα σχόλια δεν μπορούν να περιέχουν HTML ετικέτες",
                        field: "Comments");
                }
            }

            return result;
        }

        #region Private Validation Methods

        private Result ValidateBasicFields(DigitalClientCreateData data)
        {
            // Checked first by ValidateCreateData. A missing ClientServiceType must stop creation
            // here, before ValidateServiceType reads its Value.
            var result = new Result();

            // Client service type validation
            if (!data.ClientServiceType.HasValue)
            {
                result.AddError("Client service type is required",
                    message2: "Ο τύπος υπηρεσίας πελάτη απαιτείται",
                    field: nameof(data.ClientServiceType));
            }

            // Branch (Establishment Branch) validation

            if (data.Branch < 0)
            {
                result.AddError("Branch number must be zero or any positive integer",
                    message2: "Ο αριθμός εγκατάστασης πρέπει να είναι μηδέν ή θετικός ακέραιος",
                    field: nameof(data.Branch));
            }

            return result;
        }

        /// <summary>
        /// HasHandler is called before GetHandler so an unsupported type becomes a field error and
        /// not a lookup failure. Create data is validated through the handler's Phase1 rules.
        /// </summary>
        private Result ValidateServiceType(DigitalClientCreateData data)
        {
            var result = new Result();

            try
            {
                // MARK-300: Use service type handler instead of simple validation
                if (_serviceTypeHandlerFactory.HasHandler(data.ClientServiceType.Value))
                {
                    var handler = _serviceTypeHandlerFactory.GetHandler(data.ClientServiceType.Value);
                    result.Merge(handler.ValidatePhase1Data(data));
                }
                else
                {
                    result.AddError($"Service type {data.ClientServiceType} " +
                                  $"is not currently supported",
                                  message2: $"Ο τύπος υπηρεσίας {data.ClientServiceType} " +
                                         $"δεν υποστηρίζεται προς το παρόν",
                                  field: nameof(data.ClientServiceType));
                }
            }
            catch (Exception ex)
            {
                // An exception thrown by the factory or handler becomes an ordinary field error
                // that carries the exception message. This differs from ValidateCorrelationData,
                // which records the exception itself.
                result.AddError("Service type validation failed: " + ex.Message,
                               message2: "Η επικύρωση τύπου υπηρεσίας απέτυχε: " + ex.Message,
                               field: nameof(data.ClientServiceType));
            }

            return result;
        }

        /// <summary>
        /// Exactly one of the domestic and foreign numbers must be present. Presence is tested with
        /// IsNullOrEmpty, so "  " counts as supplied and is then rejected as empty by
        /// ValidateVehicleRegistration.
        /// </summary>
        private Result ValidateVehicleData(DigitalClientCreateData data)
        {
            var result = new Result();

            bool hasDomestic = !string.IsNullOrEmpty(data.VehicleRegistrationNumber);
            bool hasForeign = !string.IsNullOrEmpty(data.ForeignVehicleRegistrationNumber);

            // Must have exactly one type of registration number
            if (!hasDomestic && !hasForeign)
            {
                result.AddError("Either domestic or foreign vehicle registration number is required",
                    message2: "Απαιτείται είτε ελληνικός είτε αλλοδαπός αριθμός κυκλοφορίας οχήματος",
                    field: nameof(data.VehicleRegistrationNumber));
                // Returns early because there is no plate to format-check.
                return result;
            }

            if (hasDomestic && hasForeign)
            {
                result.AddError("Cannot specify both domestic and foreign vehicle registration numbers",
                    message2: "Δεν μπορούν να καθοριστούν και ελληνικός και αλλοδαπός Αρ. Κυκλ. Οχήματος",
                    field: nameof(data.VehicleRegistrationNumber));
                // Returns early so neither number is validated when both are supplied.
                return result;
            }

            // Validate the provided registration number
            if (hasDomestic)
            {
                var domesticResult = ValidateVehicleRegistration(data.VehicleRegistrationNumber, true);
                if (domesticResult != null)
                {
                    // ValidateVehicleRegistration sets no field, so the property name is attached
                    // here for the caller.
                    domesticResult.Field = nameof(data.VehicleRegistrationNumber);
                    result.AddItem(domesticResult);
                    return result;
                }
            }

            if (hasForeign)
            {
                // Validated with isDomestic false, so only the length rule applies when format
                // checks are on.
                var foreignResult = ValidateVehicleRegistration(data.ForeignVehicleRegistrationNumber, false);
                if (foreignResult != null)
                {
                    foreignResult.Field = nameof(data.ForeignVehicleRegistrationNumber);
                    result.AddItem(foreignResult);
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Works on nine-digit numbers. Each of the first eight digits is multiplied by 2^(8−i),
        /// giving weights 256, 128, 64, 32, 16, 8, 4 and 2. The total is taken modulo 11, a
        /// remainder of 10 counts as 0, and the result must equal the ninth digit. For "123456783"
        /// the sum is 1004, 1004 mod 11 is 3, and 3 matches the last digit.
        /// </summary>
        private bool IsValidGreekVat(string vatNumber)
        {
            // Any length other than nine fails before parsing.
            if (vatNumber.Length != 9) return false;

            try
            {
                // Greek VAT checksum algorithm
                int sum = 0;
                for (int i = 0; i < 8; i++)
                {
                    sum += int.Parse(vatNumber[i].ToString()) * (int)Math.Pow(2, 8 - i);
                }

                int remainder = sum % 11;
                int checkDigit = remainder < 10 ? remainder : 0;

                return checkDigit == int.Parse(vatNumber[8].ToString());
            }
            catch
            {
                // A non-digit character makes int.Parse throw, and that case is reported as an
                // invalid number.
                return false;
            }
        }

        #endregion
    }
}

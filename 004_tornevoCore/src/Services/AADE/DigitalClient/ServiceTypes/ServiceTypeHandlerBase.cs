/*
 * Validates the data a digital client record receives at each workflow step, with per-service-type
 * handlers deriving from this base and supplying the abstract Phase 1, business-rule and
 * foreign-vehicle checks. Update validation runs three stages in a fixed order: the shared rule
 * list, the common update rules, then the derived hook. Each stage returns a single ResultItem,
 * and the method returns as soon as one stage fails. Completion validation instead runs its common
 * and service-specific checks unconditionally, and Phase 4 correlation checks the record's state
 * before calling two overridable hooks. Static tables decide when an invoice kind is allowed or
 * mandatory and when an agreed amount is required. The user-facing messages here read
 * ServiceTypeAttr for the service type's wording.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalClient.ServiceTypes
{
    /// <summary>
    /// Base implementation for service type handlers
    /// </summary>
    public abstract class ServiceTypeHandlerBase : IServiceTypeHandler
    {
        /// <summary>
        /// Service type this handler manages
        /// </summary>
        public abstract ClientServiceType ServiceType { get; }

        /// <summary>
        /// Validate Phase 1 data (record creation)
        /// </summary>
        public abstract Result ValidatePhase1Data(DigitalClientCreateData data);

        /// <summary>
        /// Get validation rules for data operations (validate, assign, lookup, etc.)
        /// </summary>
        public abstract string[] GetValidationRules();

        /// <summary>
        /// Validate service-specific business rules
        /// </summary>
        public abstract Result ValidateBusinessRules(DigitalClientCreateData data);

        /// <summary>
        /// Get required fields for this service type
        /// </summary>
        public abstract string[] GetRequiredFields();

        /// <summary>
        /// Validate foreign vehicle data compliance (Art. 40) - implemented by handlers that support foreign vehicles
        /// </summary>
        public abstract Result ValidateForeignVehicleData(DigitalClientCreateData data);
        
        /// <summary>
        /// Validate that VehicleReturnLocation is not applicable for services that don't use vehicles
        /// </summary>
        protected ResultItem ValidateVehicleReturnLocationNotApplicable(DigitalClientUpdateData data)
        {
            // The flag is a nullable bool and only an explicit true fails here. Because the flag
            // is checked first, input with both the flag and a location set reports only the flag
            // error.
            if (data.IsDiffVehReturnLocation == true)
            {
                return new ResultItem(
                    message: $"Different vehicle return location flag is not applicable for {ServiceTypeAttr.Description}",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.IsDiffVehReturnLocation),
                    message2: $"Η ένδειξη διαφορετικού τόπου επιστροφής οχήματος δεν εφαρμόζεται για υπηρεσίες {ServiceTypeAttr.ShortDescription}"
                );
            }

            // Both a null and an empty string count as no location.
            if (!string.IsNullOrEmpty(data.VehicleReturnLocation))
            {
                return new ResultItem(
                    message: $"Vehicle return location is not applicable for {ServiceTypeAttr.Description}",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.VehicleReturnLocation),
                    message2: $"Ο τόπος επιστροφής οχήματος δεν εφαρμόζεται για υπηρεσίες {ServiceTypeAttr.ShortDescription}"
                );
            }

            // Callers treat a null ResultItem as success, so helpers in this class return null
            // rather than an empty item.
            return null; // No validation error
        }
        
        /// <summary>
        /// Validate service category against allowed values for the service type
        /// </summary>
        protected ResultItem ValidateServiceCategory(DigitalClientUpdateData data, HashSet<ProvidedCategoryServiceType> validValues)
        {
            // A missing category is not rejected here, because this helper only checks a category
            // that was actually sent. The allowed set is supplied by the derived handler calling
            // it.
            if (data.ProvidedServiceCategory != null)
            {
                var category = data.ProvidedServiceCategory.Value;
                if (!validValues.Contains(category))
                {
                    return new ResultItem(
                        message: $"Service category {category} is not valid for {ServiceTypeAttr.Description}",
                        visibility: MessageVisibility.User,
                        field: nameof(DigitalClientUpdateData.ProvidedServiceCategory),
                        message2: $"Η κατηγορία υπηρεσίας {category} δεν είναι έγκυρη για υπηρεσίες {ServiceTypeAttr.ShortDescription}"
                    );
                }
            }
            return null; // No validation error
        }
        
        /// <summary>
        /// Get common service type attribute (e.g., RoadsideAssistanceAttr, RoadSideLicensedAttr)
        /// </summary>
        protected virtual ORM.Model.Attributes.CommonAttribute ServiceTypeAttr { get; set; }
        
        /// <summary>
        /// Validate update data with common rules and service-specific rules
        /// </summary>
        public virtual Result ValidateUpdateData(DigitalClientUpdateData data, ORM.Model.External.AADE.DCL.DigitalClientUpdate record)
        {
            // The Result is created before the null check so that the error can be returned in the
            // same shape as the stage failures.
            var result = new Result();
            
            if (data == null)
            {
                // Every stage after this dereferences data, so a null input must stop the method
                // here.
                result.AddError("Update data cannot be null");
                return result;
            }
            
            // Configuration driven validation
            if (!result.Check(ValidateRuleList(data, record))) return result;
            
            // Common validation rules for all service types
            if (!result.Check(ValidateCommonUpdateRules(data, record))) return result;
            
            // Service-specific validation rules
            if (!result.Check(ValidateServiceSpecificUpdateRules(data, record))) return result;
            
            // Reaching this line means all three stages returned no error.
            return result;
        }
        
        /// <summary>
        /// Validate using configuration-driven rules
        /// </summary>
        private ResultItem ValidateRuleList(DigitalClientUpdateData data, ORM.Model.External.AADE.DCL.DigitalClientUpdate record)
        {
            // Get applicable rules for this service type and phase
            var phase = record.ActivePhase;
            // Phase and service type come from the stored record, not from the incoming update, so
            // the rules selected depend on the record's current state.
            var serviceType = record.ClientServiceType;
            
            // A rule whose ClientServiceType or ActivePhase is null acts as a wildcard for that
            // dimension. Only Required and Empty rules are used here; rules with other conditions
            // are ignored. For example, a rule with a null service type and the record's phase
            // applies to every service type in that phase.
            var applicableRules = DigitalClientValidationService.Rules
                .Where(x => 
                    ((x.Data.ClientServiceType == null || x.Data.ClientServiceType == serviceType) &&
                    (x.Data.ActivePhase == null || x.Data.ActivePhase == phase))
                    && (x.Condition == RuleEnum.Required || x.Condition == RuleEnum.Empty))
                    ;
            
            // Rules are evaluated in the order of the Rules sequence, and the first rule that
            // produces an error ends the loop. Later rules are never reported in the same call.
            foreach (var rule in applicableRules)
            {
                var error = rule.Validate(record, data);
                if (error != null)
                    return error;
            }
            
            return null;
        }

        /// <summary>
        /// Check if service amount is required based on service category and invoicing type combinations
        /// This method can be extended to include more combinations as needed
        /// </summary>
        /// <param name="providedCatService"></param>
        /// <param name="serviceInvoicing"></param>
        /// <returns></returns>
        public static bool AmountIsRquired(ProvidedCategoryServiceType? providedCatService, ServiceInvoicingType? serviceInvoicing)
        {
            // Both values must be present. The category must be one of the three Work entries in
            // InvoiceAmount_ProvidedServiceType, and the invoicing type must be a key of
            // InvoiceAmount_ServInvoicingType. For example, WorkWithParts with
            // ContinuousLeaseService gives true. ServiceByAgreement with ContinuousLeaseService
            // gives false, and a null invoicing type also gives false.
            if (providedCatService != null &&
                serviceInvoicing != null &&
                InvoiceAmount_ProvidedServiceType.Contains(providedCatService.Value) &&
                InvoiceAmount_ServInvoicingType.ContainsKey(serviceInvoicing.Value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// These are the categories for which ValidateInvoiceKind allows an invoice kind. It also
        /// makes the invoice kind mandatory for them.
        /// </summary>
        public readonly static ProvidedCategoryServiceType[] InvoiceKind_ProvidedServiceType = 
        [
            ProvidedCategoryServiceType.WorkWithParts, 
            ProvidedCategoryServiceType.WorkWithCustomerParts, 
            ProvidedCategoryServiceType.WorkWithoutParts, 
            ProvidedCategoryServiceType.ServiceBasedOnPriceList, 
            ProvidedCategoryServiceType.ServiceByAgreement
        ];

        /// <summary>
        /// The descriptions are computed once, when the type is initialised. Static initialisers
        /// run in textual order, so the source array above must stay declared before this field.
        /// </summary>
        static string[] invoiceKind_ProvidedServiceType_Descr = [.. InvoiceKind_ProvidedServiceType.SelectToArray(x => x.CommonShortDescr())];
        
        public readonly static VehicleMovementPurposeType[] InvoiceKind_VehMovPurposeType = 
        [
            VehicleMovementPurposeType.Rental
        ];
        /// <summary>
        /// This holds the precomputed descriptions of the movement purposes, with the same ordering
        /// requirement as the category descriptions above.
        /// </summary>
        static string[] invoiceKind_VehMovPurposeType_Descr = [.. InvoiceKind_VehMovPurposeType.SelectToArray(x => x.CommonShortDescr())];

        /// <summary>
        /// This is a stricter subset of the invoice-kind categories, used only to decide whether an
        /// amount is required.
        /// </summary>
        public readonly static ProvidedCategoryServiceType[] InvoiceAmount_ProvidedServiceType = 
        [
            ProvidedCategoryServiceType.WorkWithParts, 
            ProvidedCategoryServiceType.WorkWithCustomerParts, 
            ProvidedCategoryServiceType.WorkWithoutParts
        ];

        /// <summary>
        /// AmountIsRquired consults only the keys of this dictionary; the string arrays are not
        /// read in this class.
        /// </summary>
        public static Dictionary<ServiceInvoicingType, string[]> InvoiceAmount_ServInvoicingType = new Dictionary<ServiceInvoicingType, string[]>
        {
            { ServiceInvoicingType.ContinuousLeaseService, ["Amount"] }
        };

        /// <summary>
        /// Validate invoice kind based on service category and vehicle movement purpose
        /// </summary>
        public ResultItem ValidateInvoiceKind(DigitalClientUpdateData data, VehicleMovementPurposeType? vehicleMovementPurpose = null)
        {
            // The category comes from the incoming data. The movement purpose is passed in by the
            // caller and may be null when the handler has no vehicle movement.
            var invoiceKind = data.InvoiceKind;
            var serviceCategory = data.ProvidedServiceCategory;

            // A supplied invoice kind fails if either value that is present disqualifies it, even
            // when the other one qualifies. For example, a Rental purpose with category Other
            // fails. When both the purpose and the category are null, a supplied kind passes.
            if (invoiceKind != null &&
                ((vehicleMovementPurpose != null && 
                !InvoiceKind_VehMovPurposeType.Contains(vehicleMovementPurpose.Value)) ||
                (serviceCategory != null && 
                !InvoiceKind_ProvidedServiceType.Contains(serviceCategory.Value))))
            {
                string descr = TextUtils.ToText(invoiceKind_ProvidedServiceType_Descr, ", ");
                string descrv = TextUtils.ToText(invoiceKind_VehMovPurposeType_Descr, ", ");

                return new ResultItem(
                    message: $"Invoice type can only be specified for service categories that support invoicing ({descr}) or vehicle movement purpose is {descrv}.",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.InvoiceKind),
                    message2: $"Ο τύπος τιμολογίου μπορεί να καθοριστεί μόνο αν η κατηγορία υπηρεσιών υποστηρίζει τιμολόγηση ({descr}) ή ο σκοπός κίνησης είναι {descrv}."
                );
            }
            else if (vehicleMovementPurpose != null && InvoiceKind_VehMovPurposeType.Contains(vehicleMovementPurpose.Value) && invoiceKind == null)
            {
                // This branch is reached only when the invoice kind is null and the purpose is
                // Rental, which makes the kind mandatory.
                string descrv = TextUtils.ToText(invoiceKind_VehMovPurposeType_Descr, ", ");

                return new ResultItem(
                    message: $"Invoice type is mandatory if vehicle movement purpose is {descrv}.",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.InvoiceKind),
                    message2: $"Ο τύπος τιμολογίου είναι υποχρεωτικός αν ο σκοπός κίνησης είναι {descrv}."
                );
            }
            else if (serviceCategory != null && 
                InvoiceKind_ProvidedServiceType.Contains(serviceCategory.Value) && 
                invoiceKind == null)
            {
                // This branch is reached when the kind is null and the category supports
                // invoicing. Since the purpose branch comes first, input that triggers both
                // reports only the purpose message.
                string descr = TextUtils.ToText(invoiceKind_ProvidedServiceType_Descr, ", ");

                return new ResultItem(
                    message: $"Invoice type is mandatory for service categories that support invoicing ({descr})",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.InvoiceKind),
                    message2: $"Ο τύπος τιμολογίου είναι υποχρεωτικός για τις κατηγορίες υπηρεσιών που υποστηρίζουν τιμολόγηση ({descr})"
                );
            }
            
            // No error is returned when neither the purpose nor the category demands or forbids an
            // invoice kind.
            return null; // No validation error
        }
        
        /// <summary>
        /// Validate completion data
        /// </summary>
        public virtual Result ValidateCompletionData(DigitalClientCompletionData data)
        {
            // Unlike update validation, the completion checks collect their errors and merge them
            // rather than stopping at the first one.
            var result = new Result();
            
            if (data == null)
            {
                result.AddError("Completion data cannot be null");
                return result;
            }
            
            // Common completion validation
            result.Merge(ValidateCommonCompletionRules(data));
            
            // Service-specific completion validation
            result.Merge(ValidateServiceSpecificCompletionRules(data));
            
            // Both the common and the service-specific checks have run by this point, whatever the
            // first one reported.
            return result;
        }
        
        /// <summary>
        /// Service-specific update validation - to be implemented by derived classes
        /// </summary>
        protected virtual ResultItem ValidateServiceSpecificUpdateRules(DigitalClientUpdateData data, ORM.Model.External.AADE.DCL.DigitalClientUpdate record)
        {
            // Returning null lets the update chain in ValidateUpdateData finish without error when
            // a handler adds no rules.
            return null; // Default implementation - no additional rules
        }
        
        /// <summary>
        /// Service-specific completion validation - to be implemented by derived classes
        /// </summary>
        protected virtual Result ValidateServiceSpecificCompletionRules(DigitalClientCompletionData data)
        {
            // An empty Result adds nothing when it is merged into the completion result.
            return new Result(); // Default implementation - no additional rules
        }
        
        /// <summary>
        /// Common validation rules for all service types during update
        /// </summary>
        private ResultItem ValidateCommonUpdateRules(DigitalClientUpdateData data, ORM.Model.External.AADE.DCL.DigitalClientUpdate record)
        {
            // Validate Service Category specific rules
            if (data.ProvidedServiceCategory != null)
            {
                var category = data.ProvidedServiceCategory!.Value;
                // Together with the next check, this makes a description present exactly when the
                // category is Other.
                if (category == ProvidedCategoryServiceType.Other &&
                    string.IsNullOrEmpty(data.ProvidedServiceCategoryOther))
                {
                    return new ResultItem(
                        message: "Service category description is required when category is 'Other'",
                        visibility: MessageVisibility.User,
                        field: nameof(DigitalClientUpdateData.ProvidedServiceCategoryOther),
                        message2: $"Η περιγραφή κατηγορίας υπηρεσίας είναι υποχρεωτική όταν η κατηγορία είναι 'Άλλη'"
                    );
                }
                
                // A description sent with any category other than Other is rejected instead of
                // being silently dropped.
                if (category != ProvidedCategoryServiceType.Other && !string.IsNullOrEmpty(data.ProvidedServiceCategoryOther))
                {
                    return new ResultItem(
                        message: "Service category description should only be provided when category is 'Other'",
                        visibility: MessageVisibility.User,
                        field: nameof(DigitalClientUpdateData.ProvidedServiceCategoryOther),
                        message2: $"Η περιγραφή κατηγορίας υπηρεσίας θα πρέπει να παρέχεται μόνο όταν η κατηγορία είναι 'Άλλη'"
                    );
                }
            }
            
            // Validate Amount and NonIssueInvoice mutual exclusion
            if (data.Amount.HasValue && data.Amount.Value > 0 && data.NonIssueInvoice == true)
            {
                // An amount of zero or null together with NonIssueInvoice set passes; only a
                // positive amount conflicts with the flag.
                return new ResultItem(
                    message: "Cannot have both service amount and non-issue invoice flag set",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.Amount),
                    message2: "Δεν είναι δυνατή η ύπαρξη και των δύο πεδίων ποσού υπηρεσίας και ένδειξης μη έκδοσης τιμολογίου"
                );
            }
            
            // Validate required service amount
            if (AmountIsRquired(data.ProvidedServiceCategory, record.ServicingType) && 
                (!data.Amount.HasValue || data.Amount <= 0))
            {
                // The invoicing type is taken from the stored record while the category comes from
                // the update. For example, WorkWithoutParts with ContinuousLeaseService and an
                // amount of 0 fails here.
                return new ResultItem(
                    message: $"Service agreed amount is required for service category `{data.ProvidedServiceCategory?.CommonShortDescr()}` and service invoicing type `{record.ServicingType.CommonShortDescr()}`",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.Amount),
                    message2: $"Το Συμφωνηθέν Ποσό είναι υποχρεωτικό σε παρεχόμενη υπηρεσία `{data.ProvidedServiceCategory?.CommonShortDescr()}` και τύπο υπηρεσίας `{record.ServicingType.CommonShortDescr()}`"
                );
            }

            // Validate vehicle return location consistency
            if (data.IsDiffVehReturnLocation == true && string.IsNullOrEmpty(data.VehicleReturnLocation))
            {
                // This check and the next one together require the flag to be true exactly when a
                // return location is non-empty.
                return new ResultItem(
                    message: "Vehicle return location is required when different return location flag is set",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.VehicleReturnLocation),
                    message2: "Ο τόπος επιστροφής οχήματος είναι υποχρεωτικός όταν η ένδειξη διαφορετικού τόπου επιστροφής οχήματος είναι ενεργοποιημένη"
                );
            }
            
            // A null flag is treated as false through GetValueOrDefault, so a location sent
            // without the flag is rejected.
            if (!data.IsDiffVehReturnLocation.GetValueOrDefault() && !string.IsNullOrEmpty(data.VehicleReturnLocation))
            {
                return new ResultItem(
                    message: "Different vehicle return location flag should be set when a specific return location is provided",
                    visibility: MessageVisibility.User,
                    field: nameof(DigitalClientUpdateData.IsDiffVehReturnLocation),
                    message2: "Η ένδειξη επιστροφής οχήματος σε διαφορετική Τοποθεσία θα πρέπει να είναι ενεργοποιημένη όταν παρέχεται συγκεκριμένη τοποθεσία επιστροφής"
                );
            }
            
            // Returning null means none of the common update rules failed.
            return null;
        }
        
        /// <summary>
        /// Common validation rules for all service types during completion
        /// </summary>
        private Result ValidateCommonCompletionRules(DigitalClientCompletionData data)
        {
            var result = new Result();
            
            // Validate completion data points
            if (data.CompletionDateTime == DateTime.MinValue)
            {
                // DateTime.MinValue is the default value of DateTime, so an unset completion time
                // is treated as missing.
                result.AddError("Completion date/time is required");
            }
            
            if (data.ProvidedServiceCategory == null)
            {
                result.AddError("Service category is required for completion");
            }
            
            // Validate Service Amount for completion
            if (data.Amount <= 0m)
            {
                // A zero amount is rejected at completion, even though update validation allows it
                // when no amount is required.
                result.AddError("Service amount must be greater than zero for completion");
            }
            
            // Validate exit date if provided
            if (data.ExitDateTime.HasValue && data.ExitDateTime.Value < data.CompletionDateTime)
            {
                // An exit time equal to the completion time is allowed; only an earlier exit time
                // is rejected.
                result.AddError("Exit date/time cannot be before completion date/time");
            }
            
            return result;
        }

        /// <summary>
        /// Validate data for Phase 4 correlation with comprehensive pre-validation checks
        /// </summary>
        public virtual Result ValidatePhase4CorrelationRules(DigitalClientCorrelationData data, DigitalClientCorrelation record)
        {
            var result = new Result();

            // Exceptions thrown by the checks or by the overridable hooks are recorded through
            // AddException and are not rethrown to the caller.
            try
            {
                // Basic validation checks
                if (record == null)
                {
                    // The method returns immediately because every later check dereferences
                    // record.
                    result.AddError("DCL record cannot be null for Phase 4 validation");
                    return result;
                }

                // Validate record is in correct phase for correlation
                if (record.CurrentPhase < WorkflowPhase.Phase3)
                {
                    // This check and the next two add errors without returning, so every state
                    // problem with the record is reported together. Phase3 and any later phase
                    // pass.
                    result.AddError(
                        $"DCL record {record.IdDcl} must be completed (Phase 3) before correlation. Current phase: {record.CurrentPhase}");
                }
                
                // A null ID and a non-positive ID are both treated as lacking an ID from the tax
                // authority's DCL service.
                if (record.IdDcl == null || record.IdDcl <= 0)
                {
                    result.AddError("DCL record must have valid AADE DCL ID for correlation");
                }
                
                // Both null and false fail; only an explicit true passes.
                if (record.EntryCompletion == null || record.EntryCompletion != true)
                {
                    result.AddError("Service must be completed (entryCompletion = true) before correlation");
                }

                // Validate service is properly completed
                var completionValidation = ValidateServiceCompletionForCorrelation(data, record);
                // A failed completion check keeps the service-specific hook from running.
                if (result.Check(completionValidation).HasErrors)
                {
                    return result;
                }

                // Service-specific Phase 4 validations
                var serviceValidation = ValidateServiceSpecificPhase4Rules(data, record);
                if (result.Check(serviceValidation).HasErrors)
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                // An exception becomes part of the returned Result alongside any errors collected
                // before it was thrown.
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Validate service completion status for correlation
        /// </summary>
        protected virtual Result ValidateServiceCompletionForCorrelation(DigitalClientCorrelationData data, DigitalClientCorrelation record)
        {
            // The base version returns an empty Result; derived handlers override it to add their
            // completion checks for correlation.
            var result = new Result();

            try
            {

            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Service-type-specific Phase 4 validation rules
        /// </summary>
        protected virtual Result ValidateServiceSpecificPhase4Rules(DigitalClientCorrelationData data, DigitalClientCorrelation record)
        {
            // Base implementation - override in derived classes for specific validations
            return new Result(); // No additional Phase 4 validation
        }
    }
}

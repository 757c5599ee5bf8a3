/*
 * Manages digital client records for vehicle services (garage, parking/car wash, rental) in a
 * local database and keeps them in step with the AADE service through an injected API. Create,
 * update, cancel and correlate each follow the same path: validate input, load or build the local
 * record through the DigitalClientEdit or DCLCorrelationEdit stores, optionally send a request to
 * AADE, then write the AADE identifiers and workflow phase back to the local record. Records move
 * through the workflow phases Phase1, Phase2, Phase3, Phase4 and Cancelled. Records that failed to
 * sync can be resent later in a batch. Mapping helpers convert between input data, stored records
 * and AADE request shapes.
 */
using tornevo.Core.API;
using tornevo.Core.API.External.AADE.DCL;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Models;
using tornevo.Core.Services.AADE.DigitalClient.ServiceTypes;
using tornevo.Core.Services.AADE.DigitalClient.Validation;
using System;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.Sql;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Services.AADE.DigitalClient
{
    /// <summary>
    /// Most public operations catch exceptions and report them through the returned Result instead
    /// of throwing, so callers should inspect HasErrors rather than rely on try/catch.
    /// </summary>
    public class DigitalClientService : IDigitalClientService
    {
        /// <summary>
        /// These three collaborators are set once in the constructor and shared by every operation:
        /// the AADE API for remote calls, the validation service for input rules, and the factory
        /// that supplies per-service-type rule handlers.
        /// </summary>
        private readonly IAADEDigitalClientAPI _aadeAPI;
        private readonly IDigitalClientValidationService _validationService;
        private readonly IServiceTypeHandlerFactory _serviceTypeHandlerFactory;

        /// <summary>
        /// Each dependency is optional so the service can be built with no arguments. Any argument
        /// left null is replaced by a default instance created here.
        /// </summary>
        public DigitalClientService(
            IAADEDigitalClientAPI aadeAPI = null,
            IDigitalClientValidationService validationService = null,
            IServiceTypeHandlerFactory serviceTypeHandlerFactory = null)
        {
            // With no API injected, AADE calls go to MockAADEDigitalClientAPI, so a service built
            // without arguments does not reach the real endpoint.
            _aadeAPI = aadeAPI ?? new MockAADEDigitalClientAPI();
            _validationService = validationService ?? new DigitalClientValidationService(null);
            _serviceTypeHandlerFactory = serviceTypeHandlerFactory ?? new ServiceTypeHandlerFactory();
        }

        #region Create Operations

        /// <summary>
        /// Creates a new digital client record with business logic validation and AADE synchronization
        /// </summary>
        public async Task<Result<DigitalClientCreateResult>> CreateClient(
            DigitalClientCreateData data,
            UserInfo userInfo, int? invoiceCode = null,
            bool tryToSync = true)
        {
            // Flow: generic validation, then service-type Phase 1 validation, then a local save,
            // then an optional AADE send. Each failing step merges its errors into r and returns
            // early, so r.Object is set only on full success.
            var r = new Result<DigitalClientCreateResult>();
            try
            {
                // Validate the creation data
                var validationResult = _validationService.ValidateCreateData(data, userInfo);
                // Generic validation runs first; the service-type handler below is reached only
                // when this passes.
                if (validationResult.HasErrors)
                {
                    r.Merge(validationResult);
                    return r;
                }

                // Get service type specific handler and validate Phase 1 rules
                var serviceHandler = _serviceTypeHandlerFactory.GetHandler(data.ClientServiceType.Value);
                // data.ClientServiceType.Value assumes a service type is present. A null would
                // throw InvalidOperationException here, which the outer catch turns into an
                // exception entry on r.
                var serviceValidationResult = serviceHandler.ValidatePhase1Data(data);
                if (serviceValidationResult.HasErrors)
                {
                    r.Merge(serviceValidationResult);
                    return r;
                }

                // Create local record
                var localRecord = CreateLocalRecord(data, userInfo);
                // The invoice code is attached before the first save, so it is stored even when
                // AADE sync is skipped or fails.
                localRecord.InvoiceCode = invoiceCode;

                // The record is saved locally before any AADE call. A later AADE failure still
                // leaves a Phase1 record with IsSyncedWithAADE false, which SynchronizeWithAADE
                // can pick up later.
                var saveResult = DigitalClientEdit.Save(localRecord);
                if (saveResult.HasErrors)
                {
                    r.Merge(saveResult);
                    return r;
                }
                // The saved object replaces the in-memory one so later changes work on the
                // instance the store returned, including its assigned Code.
                localRecord = saveResult.Object;

                // When tryToSync is false, the method returns after the local save with no errors
                // and with r.Object left unset.
                if (tryToSync)
                {
                    // Attempt AADE synchronization
                    var aadeRequest = MapToAADESendClientRequest(localRecord, data);
                    // The request is built from both the saved record (for EntityVatNumber and
                    // CreatedAt) and the original input data.
                    var aadeResult = await _aadeAPI.SendClient(aadeRequest);

                    if (aadeResult.HasErrors)
                    {
                        // Store validation errors and return partial success
                        localRecord.ValidationErrors = aadeResult.ErrorsToString.Truncate(150).Trim();
                        // AADE error text is cut to 150 characters and trimmed before being
                        // stored. For example, a 400-character error string keeps only its first
                        // 150 characters. The record stays unsynced, and the AADE errors are
                        // merged into r with no result object.
                        localRecord.SaveChanges(); // Update with validation errors

                        r.Merge(aadeResult);
                        return r;
                    }

                    // Success - update record with AADE response
                    var responseDoc = aadeResult.Object;
                    AADESendClientResponse response = responseDoc.Response;

                    // The identifier returned by AADE becomes the record's IdDcl. Later update,
                    // cancel and correlation calls find the record by this value.
                    localRecord.IdDcl = response.IdDcl;
                    localRecord.IsSyncedWithAADE = true;
                    localRecord.CurrentPhase = WorkflowPhase.Phase1;
                    localRecord.ValidationErrors = null; // Clear any previous errors

                    // A failed second save is reported through r. The AADE side already holds the
                    // record, while the local row lacks IdDcl and the synced flag.
                    if (r.Check(localRecord.SaveChanges()).HasErrors)
                    {
                        r.AddError("Failed to update local record after AADE sync");
                        return r;
                    }
                    // DclId uses IdDcl.Value, which was just set from the AADE response.
                    // CreationDateTime falls back from the record's own value to CreatedAt and
                    // then to the configured current time.
                    r.Object = new DigitalClientCreateResult
                    {
                        DclId = localRecord.IdDcl.Value,
                        LocalRecordId = localRecord.Code,
                        CreationDateTime = localRecord.CreationDateTime ?? localRecord.CreatedAt ?? tornevo.Core.Configuration.Now,
                        CurrentPhase = localRecord.CurrentPhase,
                        Message = "Digital client record created successfully",
                        Record = localRecord
                    };
                }
            }
            catch (Exception ex)
            {
                // Any exception in validation, mapping, saving or the AADE call ends up here, and
                // r is returned without an object.
                r.AddException(ex);
            }
            return r;
        }
        #endregion

        #region Update Operations

        /// <summary>
        /// Cancels an existing digital client record
        /// </summary>
        public async Task<Result<tornevo.Core.Services.AADE.DigitalClient.Integration.AADECancelClientResponse>> CancelClient(
AADECancelClientRequest cancelledRequest, UserInfo userInfo, bool tryToSync = true)
        {
            // The AADE call runs first. The local record is changed only after AADE reports a
            // positive CancellationId.
            var r = new Result<tornevo.Core.Services.AADE.DigitalClient.Integration.AADECancelClientResponse>();
            long cancellationId;

            try
            {
                // A failed AADE call is returned at once, and the local record is left untouched.
                var res_aadeResult = await _aadeAPI.CancelClient(cancelledRequest);
                if (r.Check(res_aadeResult).HasErrors) return r;
                var aadeResponse = res_aadeResult.Object?.Response;
                // If the call succeeded but carried no response body, the method falls through and
                // returns r with neither an object nor an error.
                if (aadeResponse != null)
                {
                    r.Object = aadeResponse;
                    // The pattern accepts only a non-null CancellationId above zero. A response
                    // with CancellationId 0 or null keeps r.Object set but also adds an error.
                    if (aadeResponse.CancellationId is long cid && cid > 0)
                    {
                        cancellationId = cid;
                        // The local record is found by the DCL id from the request. It is then
                        // marked Cancelled, which ValidateUpdateData later uses to reject any
                        // update.
                        var res_record = DigitalClientEdit.GetByDclId<DigitalClientUpdate>(cancelledRequest.DclId);
                        if (r.Check(res_record).HasErrors) return r;
                        var record = res_record.Object;
                        record.CancellationId = cancellationId;
                        record.CurrentPhase = WorkflowPhase.Cancelled;
                        record.SaveChanges();
                    }
                    else
                        r.AddError("AADE response did not contain a valid CancellationId");
                    // r.Object holds the AADE response whether or not the local record was
                    // updated.
                    return r;
                }
            }
            catch (Exception ex)
            {
                r.AddException("Failed to sync cancel with AADE", ex);
            }

            return r;
        }

        /// <summary>
        /// Updates an existing digital client record
        /// Note that the input data contains all properties from the create workflow.
        /// </summary>
        public async Task<Result<DigitalClientUpdateResult>> UpdateClient(
            DigitalClientUpdateData data,
            UserInfo userInfo, int? invoiceCode = null, 
            bool tryToSync = true)
        {
            // Flow: input checks, load by InitialDclId, phase and service-type checks, then a
            // local update inside a ConnContext transaction, then an optional AADE sync that
            // decides whether the transaction is completed or rolled back.
            var r = new Result<DigitalClientUpdateResult>();
            // The start time is taken before validation, so ProcessingDurationMs includes
            // validation and the local save.
            var startTime = DateTime.Now;
            try
            {
                // Validate update data
                var basicValidation = ValidateUpdateInput(data, userInfo);
                if (r.Check(basicValidation).HasErrors)
                {
                    return r;
                }

                // Get existing record from database
                var loadResult = LoadExistingRecord<DigitalClientUpdate>(data.InitialDclId);
                // A missing record or a failed load stops the update before any transaction is
                // opened.
                if (r.Check(loadResult).HasErrors)
                {
                    return r;
                }

                var existingRecord = loadResult.Object;

                // Perform comprehensive data validation using helper service
                var extendedValidation = ValidateUpdateData(data, existingRecord, userInfo);
                // Phase rules are checked against the stored record, not against the incoming
                // data.
                if (r.Check(extendedValidation).HasErrors)
                {
                    return r;
                }

                // Service-type rules run after the phase check, and only when the record's service
                // type has a registered handler.
                var serviceValidation = ValidateServiceTypeUpdate(data, existingRecord);
                if (r.Check(serviceValidation).HasErrors)
                {
                    return r;
                }

                // The transaction is opened only after all validation has passed, so validation
                // failures never touch the connection context.
                var cc = new ConnContext();
                cc.BeginTransaction();

                // Apply updates to the existing record
                var updatedRecord = ApplyUpdatesToRecord(data, existingRecord);
                
                // invoiceCode overwrites the stored value on every update, including with null
                // when the caller passes none.
                updatedRecord.InvoiceCode = invoiceCode;
                // Save updated record to database
                var saveResult = DigitalClientEdit.Update(updatedRecord);
                if (r.Check(saveResult).HasErrors)
                {
                    return r;
                }

                updatedRecord = saveResult.Object;

                // The duration is measured here, before the AADE call, so it does not include
                // remote sync time. UpdatedFields compares the input with the record as it was
                // before this update.
                var result = new DigitalClientUpdateResult
                {
                    DclId = updatedRecord.IdDcl ?? data.InitialDclId,
                    LocalRecordId = updatedRecord.Code,
                    UpdateDateTime = DateTime.Now,
                    CurrentPhase = updatedRecord.CurrentPhase,
                    PreviousPhase = existingRecord.CurrentPhase,
                    IsSyncedWithAADE = false, // Initially unsynced
                    UpdatedFields = GetUpdatedFields(data, existingRecord),
                    ProcessingDurationMs = (long)(DateTime.Now - startTime).TotalMilliseconds
                };

                // When sync is requested, the AADE result decides the fate of the local write. On
                // failure it is rolled back and rewritten with the error text. On success it is
                // completed and then saved again with the AADE identifiers.
                if (tryToSync)
                {

                    // Attempt AADE synchronization
                    var res_aadeResult = await SyncUpdateWithAADE(data, updatedRecord);
                    // SyncUpdateWithAADE also fails when AADE answers without a positive
                    // UpdatedClientDclID.
                    if (r.Check(res_aadeResult).HasErrors)
                    {
                        // AADE sync failed, return partial success
                        cc.Rollback();

                        // After the rollback, the updates are reapplied to a fresh copy of the
                        // original record, so the input data is still stored locally alongside the
                        // AADE error text.
                        updatedRecord = ApplyUpdatesToRecord(data,existingRecord);
                        
                        // Same 150-character cut as in CreateClient. The record is stored
                        // unsynced, so the error stays visible on it.
                        updatedRecord.ValidationErrors = res_aadeResult.ErrorsToString.Truncate(150).Trim();
                        updatedRecord.IsSyncedWithAADE = false;
                        cc.Dispose();
                        cc = new ConnContext();

                        // The save result is not checked here. The method then reports success
                        // with a warning and a message saying the update was not synchronized.
                        var errorSaveResult = DigitalClientEdit.Update(updatedRecord);
                        result.IsSyncedWithAADE = false;
                        result.Warnings = new[] { "Local update succeeded but AADE sync failed" };
                        result.Message = "Update completed locally but not synchronized with AADE";
                    }
                    else
                    {
                        // The transaction holding the first local update is completed before the
                        // AADE identifiers are written in a separate save on a new context.
                        cc.Complete(true);
                        // AADE sync successful
                        var response = res_aadeResult.Object.Response;
                        updatedRecord.IsSyncedWithAADE = true;
                        // UpdatedClientDclID from AADE is kept as UpdateUniqueId. IdDcl keeps the
                        // id given at creation.
                        updatedRecord.UpdateUniqueId = response.UpdatedClientDclID;
                        updatedRecord.ValidationErrors = null; // Clear any validation errors

                        // Update workflow phase if needed
                        updatedRecord.CurrentPhase = DetermineNewWorkflowPhase(updatedRecord, updatedRecord.CurrentPhase);

                        // The phase is recomputed from the record after the updates. For example,
                        // an input with EntryCompletion true moves the record to Phase3.
                        cc.Dispose();
                        cc = new ConnContext();

                        // Save final updates
                        var finalSaveResult = DigitalClientEdit.Update(updatedRecord);
                        if (r.Check(finalSaveResult).HasErrors)
                        {
                            return r;
                        }

                        result.IsSyncedWithAADE = true;
                        result.CurrentPhase = updatedRecord.CurrentPhase;
                        result.StatusCode = response.StatusCode.ToString();
                        result.Message = "Digital client record updated successfully";
                    }
                }
                else
                {
                    result.Message = "Digital client record updated locally (AADE sync skipped)";
                    // With sync skipped, the local update is committed and the result keeps
                    // IsSyncedWithAADE false.
                    cc.Commit();
                    cc.Dispose();
                    cc = null;
                }
                r.Object = result;
            }
            catch (Exception ex)
            {
                r.AddException("Unexpected error during update operation", ex);
            }
            return r;
        }

        /// <summary>
        /// Validates the input parameters for update operations
        /// </summary>
        private Result ValidateUpdateInput(DigitalClientUpdateData data, UserInfo userInfo)
        {
            // Null data returns at once with a single error. A non-positive InitialDclId adds an
            // error but still lets the validation service run, so several errors can be reported
            // together.
            var r = new Result();

            if (data == null)
            {
                r.AddError("Update data cannot be null");
                return r;
            }

            if (data.InitialDclId <= 0)
            {
                r.AddError("Valid DCL ID is required for update operations");
            }

            // Additional validation through the validation service
            var validationResult = _validationService.ValidateUpdateData(data, userInfo);
            // The validation service's errors are merged in next to any local checks, so the
            // caller sees both.
            r.Merge(validationResult);

            return r;
        }

        /// <summary>
        /// Loads the existing record from database
        /// </summary>
        private Result<T> LoadExistingRecord<T>(long initialDclId)
            where T : DigitalClientBase, new()
        {
            // Returns an error when the id is zero or negative, or when no record is found, so
            // callers can use Object without a null check.
            var r = new Result<T>();

            try
            {
                // Attempt to find existing record by DCL ID
                T res_get = null;
                // GetByDclId is not called for a non-positive id. res_get stays null and the
                // not-found error below is reported.
                if (initialDclId > 0)
                {
                    r = DigitalClientEdit.GetByDclId<T>(initialDclId);
                    if (r.HasErrors)
                    {
                        return r;
                    }
                    res_get = r.Object;
                }

                // Covers both a skipped lookup and a lookup that succeeded but found nothing.
                if (res_get == null)
                {
                    r.AddError($"Digital client record not found with DCL ID {initialDclId}");
                    return r;
                }

                r.Object = res_get;
            }
            catch (Exception ex)
            {
                r.AddException("Error loading existing record", ex);
            }

            return r;
        }
        /// <summary>
        /// Performs detailed validation of update data using focused helper services
        /// </summary>
        private Result ValidateUpdateData(
            DigitalClientUpdateData data,
            DigitalClientUpdate existingRecord,
            UserInfo userInfo)
        {
            // The data parameter is not read. Both checks use only the stored record's phase and
            // its fields.
            var r = new Result();

            // ✅ WORKFLOW PHASE: Check if record can be updated
            if (existingRecord.CurrentPhase == WorkflowPhase.Cancelled)
            {
                r.AddError("Cannot update cancelled digital client records");
            }

            // ✅ CHECK: Workflow phase transitions: infers the new phase from the existing record
            var suggestedNewPhase = DetermineNewWorkflowPhase(existingRecord, existingRecord.CurrentPhase);
            // The suggested phase comes from the stored record. Example: a Phase2 record with
            // EntryCompletion true suggests Phase3, which is allowed. A Phase3 record with
            // EntryCompletion false but an Amount suggests Phase2, which is rejected. A Cancelled
            // record gets both the cancelled error and a transition error.
            if (!IsValidPhaseTransition(existingRecord.CurrentPhase, suggestedNewPhase))
            {
                r.AddError($"Invalid workflow transition from {existingRecord.CurrentPhase} to {suggestedNewPhase}");
            }

            return r;
        }

        /// <summary>
        /// Validates service type specific update requirements
        /// </summary>
        private Result ValidateServiceTypeUpdate(
            DigitalClientUpdateData data,
            DigitalClientUpdate existingRecord)
        {
            // The stored record's service type selects the handler, not the type in the update
            // data.
            var r = new Result();

            try
            {
                // Get service type specific validation
                if (_serviceTypeHandlerFactory.HasHandler(existingRecord.ClientServiceType.Value))
                {
                    // This branch is reached only when HasHandler reports a handler for the type.
                    // ClientServiceType.Value throws if the stored record has no type, and the
                    // catch below reports it.
                    var serviceHandler = _serviceTypeHandlerFactory.GetHandler(existingRecord.ClientServiceType.Value);

                    // Validate Phase 2 requirements for this service type
                    var serviceValidation = serviceHandler.ValidateUpdateData(data, existingRecord);
                    r.Merge(serviceValidation);
                }
                else
                {
                    // A service type with no handler cannot be updated at all, so this error
                    // blocks the whole update.
                    r.AddError($"Service type {existingRecord.ClientServiceType} " +
                              $"does not support update operations");
                }
            }
            catch (Exception ex)
            {
                r.AddException("Service type validation failed", ex);
            }

            return r;
        }
        /// <summary>
        /// Applies update data to existing record with proper business logic
        /// </summary>
        private DigitalClientUpdate ApplyUpdatesToRecord(
            DigitalClientUpdateData data,
            DigitalClientUpdate existingRecord)
        {

            // Create a copy to avoid modifying the original
            var updatedRecord = existingRecord.Copy(true);

            // ✅ BUSINESS LOGIC: Apply updates based on service type and business rules
            // Classification Information
            if (data.ProvidedServiceCategory.HasValue)
            {
                // Each field is copied only when the input supplies it: a value for nullable
                // types, or a non-empty string for text. A null or empty input therefore leaves
                // the stored value unchanged and cannot clear it.
                updatedRecord.ProvidedServiceCategory = data.ProvidedServiceCategory.Value;
            }

            if (!string.IsNullOrEmpty(data.ProvidedServiceCategoryOther))
            {
                updatedRecord.ProvidedServiceCategoryOther = data.ProvidedServiceCategoryOther;
            }
            
            if (data.InvoiceKind.HasValue)
            {
                updatedRecord.InvoiceKind = data.InvoiceKind.Value;
            }

            if (data.OffSiteProvidedService.HasValue)
            {
                updatedRecord.OffSiteProvidedService = data.OffSiteProvidedService.Value;
            }

            // CooperatingVatNumber, OtherBranch and EntryCompletion follow the same rule: a
            // missing input keeps the stored value.
            if (!string.IsNullOrEmpty(data.CooperatingVatNumber))
                updatedRecord.CooperatingVatNumber = data.CooperatingVatNumber;

            // Activity Period (Payment only)
            if (data.CompletionDateTime.HasValue)
            {
                updatedRecord.CompletionDateTime = data.CompletionDateTime.Value;
            }

            if (data.OtherBranch.HasValue)
                updatedRecord.OtherBranch = data.OtherBranch.Value;

            if (data.ExitDateTime.HasValue)
            {
                updatedRecord.ExitDateTime = data.ExitDateTime.Value;
            }

            if (data.EntryCompletion.HasValue) updatedRecord.EntryCompletion = data.EntryCompletion.Value;
            
            if (data.Amount.HasValue)
            {
                updatedRecord.Amount = data.Amount.Value;
            }

            // Vehicle Return Location
            if (data.IsDiffVehReturnLocation.HasValue)
            {
                updatedRecord.IsDiffVehReturnLocation = data.IsDiffVehReturnLocation.Value;
            }

            if (!string.IsNullOrEmpty(data.VehicleReturnLocation))
            {
                updatedRecord.VehicleReturnLocation = data.VehicleReturnLocation;
            }

            // Non-Issue Invoice Information
            if (data.NonIssueInvoice.HasValue)
            {
                updatedRecord.NonIssueInvoice = data.NonIssueInvoice.Value;
            }

            if (data.ReasonNonIssueType.HasValue)
            {
                updatedRecord.ReasonNonIssueType = data.ReasonNonIssueType.Value;
            }

            if (!string.IsNullOrEmpty(data.Comments))
            {
                updatedRecord.Comments = data.Comments;
            }

            // The returned record is a copy made by Copy(true), so the existingRecord passed in
            // keeps its old values. UpdateClient relies on this for PreviousPhase, UpdatedFields
            // and the reapply after a rollback.
            return updatedRecord;
        }
        /// <summary>
        /// Synchronizes update with AADE system
        /// </summary>
        private async Task<Result<tornevo.Core.Services.AADE.DigitalClient.Integration.ResponseDoc<tornevo.Core.Services.AADE.DigitalClient.Integration.AADEUpdateClientResponse>>> SyncUpdateWithAADE(
            DigitalClientUpdateData data,
            DigitalClientUpdate updatedRecord)
        {

            // Wraps the AADE UpdateClient call. A successful call with a non-positive
            // UpdatedClientDclID is turned into an error.
            var r = new Result<tornevo.Core.Services.AADE.DigitalClient.Integration.ResponseDoc<tornevo.Core.Services.AADE.DigitalClient.Integration.AADEUpdateClientResponse>>();

            try
            {
                // Map to AADE request format
                var aadeRequest = MapToAADEUpdateClientRequest(data, updatedRecord);

                // Make AADE API call
                var res_aadeResult = await _aadeAPI.UpdateClient(aadeRequest);
                // A failed call returns r without setting Object.
                if (r.Check(res_aadeResult).HasErrors)
                {
                    return r;
                }

                // When the response or its UpdatedClientDclID is null, the lifted comparison null
                // <= 0 is false. In that case no error is added here, and the record's
                // UpdateUniqueId later receives the null value.
                r.Object = res_aadeResult.Object;

                // Verify AADE response contains valid data
                if (r.Finished && r.Object?.Response?.UpdatedClientDclID<= 0)
                    r.AddError("AADE response did not contain a valid UpdatedClientDclId");
                
            }
            catch (Exception ex)
            {
                r.AddException("Failed to sync update with AADE", ex);
            }

            return r;
        }
        /// <summary>
        /// Maps update data to AADE request format
        /// </summary>
        private AADEUpdateClientRequest MapToAADEUpdateClientRequest(
            DigitalClientUpdateData data,
            DigitalClientUpdate record)
        {
            // Only InitialDclId, ClientServiceType, EntityVatNumber and EntryCompletion use the
            // stored record. EntryCompletion falls back to the stored value when the input has
            // none. All other fields come straight from the input, so fields absent from the input
            // are sent as null rather than as stored values.
            var aadeRequest = new AADEUpdateClientRequest
            {
                InitialDclId = data.InitialDclId,
                ClientServiceType = record.ClientServiceType,

                // System control
                EntryCompletion = data.EntryCompletion ?? record.EntryCompletion,

                // Phase indicators
                NonIssueInvoice = data.NonIssueInvoice,

                // Phase 2 data
                Amount = data.Amount,

                // Workflow Phase 3 data
                CompletionDateTime = data.CompletionDateTime,

                // Vehicle Return Location
                IsDiffVehReturnLocation = data.IsDiffVehReturnLocation,

                CooperatingVatNumber = data.CooperatingVatNumber,
                OtherBranch = data.OtherBranch,
                VehicleReturnLocation = data.VehicleReturnLocation,

                // Service classification
                ProvidedServiceCategory = data.ProvidedServiceCategory,
                ProvidedServiceCategoryOther = data.ProvidedServiceCategoryOther,
                InvoiceKind = data.InvoiceKind,
                OffSiteProvidedService = data.OffSiteProvidedService,

                // Exit information
                ExitDateTime = data.ExitDateTime,

                // Service provider info
                EntityVatNumber = record.EntityVatNumber,

                // Non-issue invoice data
                ReasonNonIssueType = data.ReasonNonIssueType,
                Comments = data.Comments
            };

            // The returned request is passed straight to _aadeAPI.UpdateClient by
            // SyncUpdateWithAADE.
            return aadeRequest;
        }

        /// <summary>
        /// Determines new workflow phase based on the record data and business rules
        /// </summary>
        private WorkflowPhase DetermineNewWorkflowPhase(
            DigitalClientUpdate record,
            WorkflowPhase currentPhase)
        {
            // System control indicates completion - go to Phase 3
            if (record.EntryCompletion.GetValueOrDefault())
            {
                // EntryCompletion is checked before the classification fields, so a completed
                // entry always yields Phase3, even when classification data is present.
                return WorkflowPhase.Phase3;
            }

            // Has classification data - go to Phase 2
            if (record.ProvidedServiceCategory.HasValue ||
                record.VehicleMovementPurpose.HasValue ||
                record.InvoiceKind.HasValue ||
                record.Amount.HasValue)
            {
                // Any one of the four classification or payment fields is enough. For example, a
                // Phase1 record with only Amount 25 set yields Phase2. A record with none of them
                // and no completion keeps currentPhase.
                return WorkflowPhase.Phase2;
            }

            // Stay in current phase
            return currentPhase;
        }

        /// <summary>
        /// Validates workflow phase transitions according to business rules
        /// </summary>
        private bool IsValidPhaseTransition(WorkflowPhase from, WorkflowPhase to)
        {
            // Allowed transitions:
            // Phase 1 -> Phase 2
            // Phase 2 -> Phase 3
            // Phase 1 -> Phase 3 (direct completion)
            // Phase 2 -> Phase 2 (still classifying)
            // Phase 3 -> Phase 3 (no change from completed state)

            switch (from)
            {
                // From Phase1, staying in Phase1 is also accepted; the comment list above does not
                // include it. This lets records without classification data be updated.
                case WorkflowPhase.Phase1:
                    return to == WorkflowPhase.Phase2 ||
                           to == WorkflowPhase.Phase3 ||
                           to == WorkflowPhase.Phase1;

                // Phase2 cannot go back to Phase1.
                case WorkflowPhase.Phase2:
                    return to == WorkflowPhase.Phase3 ||
                           to == WorkflowPhase.Phase2;

                // Completed records accept only updates that still resolve to Phase3.
                case WorkflowPhase.Phase3:
                    return to == WorkflowPhase.Phase3; // No further transitions allowed

                // Cancelled and any unlisted phase return false, so ValidateUpdateData always
                // reports a transition error for them.
                case WorkflowPhase.Cancelled:
                    return false; // No transitions allowed from cancelled state

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets list of fields that were updated
        /// </summary>
        private string[] GetUpdatedFields(DigitalClientUpdateData data, DigitalClientUpdate existingRecord)
        {
            // Only five fields are compared: ProvidedServiceCategory,
            // ProvidedServiceCategoryOther, InvoiceKind, CompletionDateTime and Amount. Other
            // fields that ApplyUpdatesToRecord changes are not listed. A field counts only when
            // the input has a value that differs from the stored one.
            var updatedFields = new System.Collections.Generic.List<string>();

            if (data.ProvidedServiceCategory.HasValue &&
                data.ProvidedServiceCategory != existingRecord.ProvidedServiceCategory)
            {
                updatedFields.Add("ProvidedServiceCategory");
            }

            if (!string.IsNullOrEmpty(data.ProvidedServiceCategoryOther) &&
                data.ProvidedServiceCategoryOther != existingRecord.ProvidedServiceCategoryOther)
            {
                updatedFields.Add("ProvidedServiceCategoryOther");
            }

            if (data.InvoiceKind.HasValue &&
                data.InvoiceKind != existingRecord.InvoiceKind)
            {
                updatedFields.Add("InvoiceKind");
            }

            if (data.CompletionDateTime.HasValue &&
                data.CompletionDateTime != existingRecord.CompletionDateTime)
            {
                updatedFields.Add("CompletionDateTime");
            }

            if (data.Amount.HasValue &&
                data.Amount != existingRecord.Amount)
            {
                updatedFields.Add("Amount");
            }

            return updatedFields.ToArray();
        }

        #endregion

        #region Query Operations

        /// <summary>
        /// Searches for digital client records based on criteria with business logic filtering
        /// </summary>
        public Result<T[]> SearchClients<T>(
            DigitalClientSearchCriteria criteria)
            where T : DigitalClientBase, new()
        {

            // A null criteria is replaced with an empty one, and MaxRecords defaults to 100 before
            // the store search runs.
            var r = new Result<T[]>();

            try
            {
                // Apply default search criteria
                if (criteria == null)
                {
                    criteria = new DigitalClientSearchCriteria();
                }

                // Set reasonable default limits
                if (!criteria.MaxRecords.HasValue)
                {
                    // The default is written into the caller's criteria object, so the caller sees
                    // MaxRecords 100 after the call.
                    criteria.MaxRecords = 100; // Default limit
                }

                // Execute search
                var res_records = DigitalClientEdit.Search<T>(criteria);
                // On a failed search, r carries the store's errors and also a "not found" message.
                if (r.Check(res_records).HasErrors)
                {
                    r.AddError("No digital client records found matching the criteria");
                    return r;
                }

                // Return the found records
                r.Object = res_records.Object;
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }
            return r;
        }

        /// <summary>
        /// Gets digital client record by DCL ID with business logic validation
        /// </summary>
        public Result<T> GetClient<T>(
            long dclId,
            UserInfo userInfo)
            where T : DigitalClientBase, new()
        {

            // Loads by DCL id. On failure it adds a not-found message to the store errors.
            // userInfo is not used in the lookup.
            var r = new Result<T>();
            try
            {
                var res_record = DigitalClientEdit.GetByDclId<T>(dclId);
                // ValidateDCLRecordsForCorrelation and ValidateServiceTypesForCorrelation treat
                // any error here as a missing or inaccessible record.
                if (r.Check(res_record).HasErrors)
                {
                    r.AddError($"Digital client record with DCL ID {dclId} " +
                              $"not found");
                    return r;
                }

                var record = res_record.Object;

                r.Object = record;
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }
            return r;
        }

        /// <summary>
        /// Gets all unsynchronized records for AADE synchronization with business priority
        /// </summary>
        public Result<T[]> GetUnsynchronizedRecords<T>(
            UserInfo userInfo)
            where T : DigitalClientBase, new()
        {
            // Returns the store's unsynced records, narrowed to the caller's entity when userInfo
            // carries a VAT number.
            var r = new Result<T[]>();
            try
            {
                // Search for unsynchronized records
                var records = DigitalClientEdit.GetUnsynchronizedRecords<T>();
                if (r.Check(records).HasErrors)
                {
                    r.AddError("No unsynchronized records found");
                    return r;
                }

                // Apply user filtering
                T[] filteredRecords = records.Object;

                // Records with no VAT number are kept for every caller. For example, with user VAT
                // A, records with VAT A or an empty VAT stay, and a record with VAT B is dropped.
                if (userInfo != null && !string.IsNullOrEmpty(userInfo.EntityVatNumber))
                {
                    filteredRecords = filteredRecords
                        .Where(rec => string.IsNullOrEmpty(rec.EntityVatNumber) ||
                                     rec.EntityVatNumber == userInfo.EntityVatNumber)
                        .ToArray();
                }

                r.Object = filteredRecords;

            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }
            return r;
        }
        /// <summary>
        /// Synchronizes all unsynchronized records with AADE with batch processing
        /// </summary>
        public async Task<Result<SyncSummary>> SynchronizeWithAADE(
            UserInfo userInfo)
        {
            // Resends every unsynced record visible to the user. It returns a count summary even
            // when some records fail.
            var r = new Result<SyncSummary>();

            try
            {
                // Get unsynchronized records
                var unsyncedRecords = GetUnsynchronizedRecords<DigitalClientCreate>(userInfo);
                // Only a failure to list the records ends the batch with an error.
                if (unsyncedRecords.HasErrors)
                {
                    r.Merge(unsyncedRecords);
                    return r;
                }

                // Initialize summary
                var summary = new SyncSummary
                {
                    TotalCount = unsyncedRecords.Object.Length,
                    SuccessCount = 0,
                    FailureCount = 0,
                    SyncTimestamp = DateTime.UtcNow,
                    ErrorMessages = new string[0]
                };

                // Process each record
                var errorMessages = new System.Collections.Generic.List<string>();

                // Records are sent one after another with await, and each has its own try/catch,
                // so one failure is counted and the batch goes on to the next record.
                foreach (var record in unsyncedRecords.Object)
                {
                    // The list is already typed as DigitalClientCreate, so this cast gives null
                    // only for a null entry, which the check below counts as a failure.
                    var dclRecord = record as DigitalClientCreate;
                    try
                    {
                        // A null entry reaches the catch below when record.Code is read, and is
                        // counted there as a failure.
                        if (dclRecord == null)
                        {
                            summary.FailureCount++;
                            errorMessages.Add($"Record {record.Code}: " +
                                            $"Invalid record type for synchronization");
                            continue;
                        }

                        // ✅ REBUILD CREATE DATA from local record for AADE request
                        var createData = MapRecordToCreateData(dclRecord);

                        // ✅ CREATE AADE REQUEST
                        var aadeRequest = MapToAADESendClientRequest(dclRecord, createData);

                        // ✅ ATTEMPT AADE SYNC
                        var aadeResult = await _aadeAPI.SendClient(aadeRequest);

                        // A rejected record counts as a failure and its full AADE error text goes
                        // into the summary. The shortened text is set only on the in-memory
                        // record.
                        if (aadeResult.HasErrors)
                        {
                            summary.FailureCount++;
                            errorMessages.Add($"Record {record.Code}: " +
                                            $"{aadeResult.ErrorsToString}");

                            // ✅ UPDATE RECORD with validation errors
                            record.ValidationErrors = aadeResult.ErrorsToString.Truncate(150).Trim();
                        }
                        else
                        {
                            // On success, the store marks the record synced by its local Code
                            // together with the IdDcl returned by AADE.
                            summary.SuccessCount++;

                            // ✅ UPDATE RECORD as synchronized
                            var responseDoc = aadeResult.Object;
                            AADESendClientResponse response = responseDoc.Response;

                            DigitalClientEdit.MarkAsSynchronized(record.Code, response.IdDcl);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from mapping, the API call or MarkAsSynchronized are counted
                        // per record, with the exception message recorded.
                        summary.FailureCount++;
                        errorMessages.Add($"Record {record.Code}: {ex.Message}");
                    }
                }

                // TotalCount equals SuccessCount plus FailureCount, since each record increments
                // exactly one of them.
                summary.ErrorMessages = errorMessages.ToArray();

                r.Object = summary;
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }

            return r;
        }

        #endregion

        #region Additional Methods and Mapping Functions

        /// <summary>
        /// Gets a digital client record by its local record code
        /// </summary>
        public Result<T> GetClientByCode<T>(
            int code,
            UserInfo userInfo)
            where T : DigitalClientBase, new()
        {

            // Same pattern as GetClient, but the lookup uses the local record Code instead of the
            // AADE DCL id.
            var r = new Result<T>();

            try
            {
                // userInfo is not used in this lookup.
                var res_record = DigitalClientEdit.GetByCode<T>(code);
                if (r.Check(res_record).HasErrors)
                {
                    r.AddError($"Digital client record with code {code} " +
                              $"not found");
                    return r;
                }

                var record = res_record.Object;

                r.Object = record;

            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }
            return r;
        }

        /// <summary>
        /// Creates a local record from the creation data (Phase 1)
        /// </summary>
        private DigitalClientCreate CreateLocalRecord(
           DigitalClientCreateData data,
           UserInfo userInfo)
        {
            // Builds an unsaved Phase1 record from the creation data. CreationDateTime defaults to
            // the configured current time when not supplied. The record starts visible and
            // unsynced.
            var pdcc = new DigitalClientCreate
            {
                // Phase 1 mandatory properties
                ClientServiceType = data.ClientServiceType,
                Branch = data.Branch,
                VehicleRegistrationNumber = data.VehicleRegistrationNumber,
                ForeignVehicleRegistrationNumber = data.ForeignVehicleRegistrationNumber,
                VehicleCategory = data.VehicleCategory,
                VehicleFactory = data.VehicleFactory,
                CreationDateTime = data.CreationDateTime ?? tornevo.Core.Configuration.Now,
                IsForeignVehicleRegistrationNumber = data.IsForeignVehicleRegistrationNumber,

                // Mixed service indicators
                RecurringService = data.RecurringService,
                ContinuousService = data.ContinuousService,
                Periodicity = data.Periodicity,
                PeriodicityOther = data.PeriodicityOther,
                ContinuousLeaseService = data.ContinuousLeaseService,
                FromAgreedPeriodDate = data.FromAgreedPeriodDate,
                ToAgreedPeriodDate = data.ToAgreedPeriodDate,
                MixedService = data.MixedService,

                // Customer information
                CustomerVatNumber = data.CustomerVatNumber,
                CustomerCountry = data.CustomerCountry,

                // Correlation
                CorrelatedDclId = data.CorrelatedDclId,

                // Phase 1 mandatory properties
                VehicleMovementPurpose = data.VehicleMovementPurpose,
                IsDiffVehPickupLocation = data.IsDiffVehPickupLocation,
                VehiclePickupLocation = data.VehiclePickupLocation,

                // Workflow control
                CurrentPhase = WorkflowPhase.Phase1,
                IsSyncedWithAADE = false, // Initially false , turns to true after successful AADE sync (due to validation)
                Visible = true,
                Comments = data.Comments,
                TransmissionFailure = data.TransmissionFailure,
                
            };

            // The owning entity's VAT number comes from the user, not from the input. When the
            // user has none, EntityVatNumber stays unset.
            if (userInfo != null && !string.IsNullOrEmpty(userInfo.EntityVatNumber))
            {
                pdcc.EntityVatNumber = userInfo.EntityVatNumber;
            }
                return pdcc;
        }
     
        /// <summary>
        /// Maps local record to AADE request format
        /// </summary>
        private AADESendClientRequest MapToAADESendClientRequest(
            DigitalClientCreate record,
            DigitalClientCreateData data)
        {
            // CreationDateTime is sent only when TransmissionFailure is 1, falling back from the
            // input to the record's CreationDateTime and then CreatedAt. For example,
            // TransmissionFailure 0 sends null even if a date is set. TransmissionFailure is sent
            // as 1 or as null, never as another value.
            var aadeRequest = new AADESendClientRequest
            {
                // Phase 1 mandatory properties
                ClientServiceType = data.ClientServiceType,
                Branch = data.Branch,
                CreationDateTime = (data.TransmissionFailure == 1) ? (data.CreationDateTime ?? record?.CreationDateTime ?? record?.CreatedAt) : null,
                EntityVatNumber = record.EntityVatNumber,  // Current user's registered VAT

                // Mixed service indicators
                RecurringService = data.RecurringService,
                ContinuousService = data.ContinuousService,
                ContinuousLeaseService = data.ContinuousLeaseService,
                FromAgreedPeriodDate = data.FromAgreedPeriodDate,
                ToAgreedPeriodDate = data.ToAgreedPeriodDate,
                Periodicity = data.Periodicity,
                PeriodicityOther = data.PeriodicityOther,
                MixedService = data.MixedService,

                // Customer information
                CustomerVatNumber = data.CustomerVatNumber,
                CustomerCountry = data.CustomerCountry,

                // Correlation
                CorrelatedDclId = data.CorrelatedDclId,
                Comments = data.Comments,
                TransmissionFailure = (data.TransmissionFailure == 1) ? (byte?)1 : null,
                // Vehicle data for appropriate use cases
                UseCase = MapToAADEUseCase(record, null)
            };

            // Vehicle data is not set directly on the request. It travels in UseCase, built from
            // the record alone.
            return aadeRequest;
        }

        /// <summary>
        /// Builds the per-service-type block of an AADE request. Vehicle fields come from the
        /// create record and classification fields from recordUpdate. MapToAADESendClientRequest
        /// passes null for recordUpdate, so create requests carry null ProvidedServiceCategory
        /// values.
        /// </summary>
        public AADEUseCaseData MapToAADEUseCase(DigitalClientCreate? record, DigitalClientUpdate recordUpdate)
        {

            // At most one of Garage, ParkingCarWash or Rental is filled below, chosen by the
            // record's service type. A null record, or a service type not listed, returns this
            // object unchanged.
            var useCase = new AADEUseCaseData(null,null,null);

            if (record != null)
                switch (record.ClientServiceType)
                {
                    case ClientServiceType.Garage:
                        useCase.Garage = new AADEGarageData
                        {
                            VehicleRegistrationNumber = record.VehicleRegistrationNumber,
                            ForeignVehicleRegistrationNumber = record.ForeignVehicleRegistrationNumber,
                            VehicleCategory = record.VehicleCategory,
                            VehicleFactory = record.VehicleFactory,
                            ProvidedServiceCategory = recordUpdate?.ProvidedServiceCategory,
                            ProvidedServiceCategoryOther = recordUpdate?.ProvidedServiceCategoryOther
                        };
                        break;
                    case ClientServiceType.ParkingCarWash:
                        useCase.ParkingCarWash = new AADEParkingCarWashData
                        {
                            VehicleRegistrationNumber = record.VehicleRegistrationNumber,
                            ForeignVehicleRegistrationNumber = record.ForeignVehicleRegistrationNumber,
                            VehicleCategory = record.VehicleCategory,
                            VehicleFactory = record.VehicleFactory,
                            ProvidedServiceCategory = recordUpdate?.ProvidedServiceCategory,
                            ProvidedServiceCategoryOther = recordUpdate?.ProvidedServiceCategoryOther
                        };
                        break;
                    case ClientServiceType.Rental:
                        // Rental carries movement purpose and pickup location instead of service
                        // category fields, and never reads recordUpdate.
                        useCase.Rental = new AADERentalData
                        {
                            VehicleRegistrationNumber = record.VehicleRegistrationNumber,
                            ForeignVehicleRegistrationNumber = record.ForeignVehicleRegistrationNumber,
                            VehicleCategory = record.VehicleCategory,
                            VehicleFactory = record.VehicleFactory,
                            // Movement Information
                            VehicleMovementPurpose = record.VehicleMovementPurpose,
                            IsDiffVehPickupLocation = record.IsDiffVehPickupLocation,
                            VehiclePickupLocation = record.VehiclePickupLocation,
                        };
                        break;
                }
            return useCase;
        }

        /// <summary>
        /// Maps local record to DigitalClientCreateData for AADE synchronization
        /// </summary>
        public DigitalClientCreateData MapRecordToCreateData(DigitalClientCreate record)
        {
            // Rebuilds the creation input from a stored record so unsynced records can be resent.
            // CreationDateTime is not copied, so MapToAADESendClientRequest falls back to the
            // record's own date when TransmissionFailure is 1.
            var createData = new DigitalClientCreateData
            {
                ClientServiceType = record.ClientServiceType,
                Branch = record.Branch,
                VehicleRegistrationNumber = record.VehicleRegistrationNumber,
                ForeignVehicleRegistrationNumber = record.ForeignVehicleRegistrationNumber,
                VehicleCategory = record.VehicleCategory,
                VehicleFactory = record.VehicleFactory,
                IsForeignVehicleRegistrationNumber = record.IsForeignVehicleRegistrationNumber,
                RecurringService = record.RecurringService,
                ContinuousService = record.ContinuousService,
                Periodicity = record.Periodicity,
                PeriodicityOther = record.PeriodicityOther,
                ContinuousLeaseService = record.ContinuousLeaseService,
                FromAgreedPeriodDate = record.FromAgreedPeriodDate,
                ToAgreedPeriodDate = record.ToAgreedPeriodDate,
                MixedService = record.MixedService,
                CustomerVatNumber = record.CustomerVatNumber,
                CustomerCountry = record.CustomerCountry,
                VehicleMovementPurpose = record.VehicleMovementPurpose,
                VehiclePickupLocation = record.VehiclePickupLocation,
                IsDiffVehPickupLocation = record.IsDiffVehPickupLocation,
                Comments = record.Comments,
                TransmissionFailure = record.TransmissionFailure,
                CorrelatedDclId = record.CorrelatedDclId
            };
            // Called after all fields are copied, so it sees the complete data.
            createData.SetServiceInvoicingType();
            return createData;
        }

        /// <summary>
        /// Maps use case data to DigitalClientCreateData (USE CASES)
        /// </summary>
        public void MapFromUseCasePhase1(AADEUseCaseData useCaseData, DigitalClientCreateData createData)
        {
            // Fills only fields of createData that are still null from the use-case block matching
            // its service type. Values already in createData win. When the matching block is
            // missing, nothing changes.
            if (createData.ClientServiceType == ClientServiceType.Rental &&
      useCaseData.Rental != null)
            {
                MapFromUseCaseCommonPhase1(useCaseData.Rental, createData);
                // The Rental pickup and purpose fields follow the same null-only fill as the
                // shared vehicle fields.
                createData.IsDiffVehPickupLocation = createData.IsDiffVehPickupLocation ?? useCaseData.Rental.IsDiffVehPickupLocation;
                createData.VehicleMovementPurpose = createData.VehicleMovementPurpose ?? useCaseData.Rental.VehicleMovementPurpose;
                createData.VehiclePickupLocation = createData.VehiclePickupLocation ?? useCaseData.Rental.VehiclePickupLocation;
            }
            else if (createData.ClientServiceType == ClientServiceType.Garage &&
      useCaseData.Garage != null)
            {
                // Garage and ParkingCarWash copy only the shared vehicle fields.
                MapFromUseCaseCommonPhase1(useCaseData.Garage, createData);}
            else if (createData.ClientServiceType == ClientServiceType.ParkingCarWash &&
      useCaseData.ParkingCarWash != null)
            {
                MapFromUseCaseCommonPhase1(useCaseData.ParkingCarWash, createData);
            }
        }

        private void MapFromUseCaseCommonPhase1(AADEUsecaseCommonData commonData, DigitalClientCreateData createData)
        {
            if (commonData != null)
            {
                // Each field is taken from commonData only when createData has none. A null
                // commonData leaves createData unchanged.
                createData.ForeignVehicleRegistrationNumber = createData.ForeignVehicleRegistrationNumber ?? commonData.ForeignVehicleRegistrationNumber;
                // The trailing default keeps the expression typed as a nullable enum when both
                // sides are null.
                createData.VehicleCategory = createData.VehicleCategory ??
                    commonData.VehicleCategory ?? default(VehicleCategoryEnum?);
                createData.VehicleFactory = createData.VehicleFactory ?? commonData.VehicleFactory;
                createData.VehicleRegistrationNumber = createData.VehicleRegistrationNumber ?? commonData.VehicleRegistrationNumber;
            }
        }

        /// <summary>
        /// Maps use case data to DigitalClientUpdateData (USE CASES)
        /// </summary>
        public void MapFromUseCasePhase2(
            AADEUseCaseData useCaseData,
            DigitalClientUpdateData updateData, ClientServiceType serviceType)
        {
            // Unlike the Phase 1 mapping, the Garage and ParkingCarWash branches overwrite
            // updateData unconditionally, so a null in the use-case block replaces any value
            // already in updateData.
            if (serviceType == ClientServiceType.Rental &&
       useCaseData.Rental != null)
            {
            }
            else if (serviceType == ClientServiceType.Garage &&
       useCaseData.Garage != null)
            {
                // Only the service category fields are taken for Phase 2. Other update fields are
                // left as they are.
                updateData.ProvidedServiceCategory = useCaseData.Garage.ProvidedServiceCategory;
                updateData.ProvidedServiceCategoryOther = useCaseData.Garage.ProvidedServiceCategoryOther;
            }
            else if (serviceType == ClientServiceType.ParkingCarWash &&
       useCaseData.ParkingCarWash != null)
            {
                updateData.ProvidedServiceCategory = useCaseData.ParkingCarWash.ProvidedServiceCategory;
                updateData.ProvidedServiceCategoryOther = useCaseData.ParkingCarWash.ProvidedServiceCategoryOther;
            }
        }

        #endregion

        #region Correlation
        /// <summary>
        /// Flow: load the correlation record, run input, DCL-existence, Phase 3 and service-type
        /// checks, create the local correlation, then optionally send it to AADE and write the
        /// returned CorrelateId back with Phase4.
        /// </summary>
        public async Task<Result<DigitalClientCorrelationResult>> CorrelateWithInvoice(DigitalClientCorrelationData data, Invoice invoice, UserInfo userInfo, bool tryToSync = true)
        {
        // Kept outside the try so the AADE response can be assigned inside the condition below.
        AADEClientCorrelationsResponse response = default;

            var r = new Result<DigitalClientCorrelationResult>();

            try
            {
                // The existing correlation record is found through the DCL lookup, keyed by
                // data.CorrelatedDCLIds. A missing record ends the call before any validation.
                var loadResult = LoadExistingRecord<DigitalClientCorrelation>(data.CorrelatedDCLIds);
                if (r.Check(loadResult).HasErrors)
                    return r;

                var existingRecord = loadResult.Object;

                // Perform comprehensive validation using validation service
                var res_validation = _validationService.ValidateCorrelationData(data);
                // Input rules from the validation service run before the per-record database
                // checks.
                if (r.Check(res_validation).HasErrors)
                {
                    return r;
                }

                // Additional business logic validation: DCL record existence
                var res_dcl_validation = await ValidateDCLRecordsForCorrelation(data._CorrelatedDCLIds, userInfo);
                // Each id in _CorrelatedDCLIds must load and be at least in Phase3.
                if (r.Check(res_dcl_validation).HasErrors)
                {
                    return r;
                }

                // Validate service type specific requirements (Phase 4 rules)
                var res_service_validation = await ValidateServiceTypesForCorrelation(data,userInfo);
                // Runs each record's service-type handler against the correlation data.
                if (r.Check(res_service_validation).HasErrors)
                {
                    return r;
                }

                // The copy carries the invoice code, mark, VAT number, CorrelateId and FIM fields
                // into a new correlation row.
                var updatedRecord = ApplyCorrelationDataToRecord(data, existingRecord!, invoice);
                // The local correlation is created before the AADE call, so it exists even when
                // sync later fails.
                var res_create = DCLCorrelationEdit.Create(updatedRecord);
                if (r.Check(res_create).HasErrors)
                {
                    return r;
                }

                DigitalClientCorrelation localCorrelation = res_create.Object;

                // Submit to AADE if requested
                long? aadeCorrelateId = null;

                if (tryToSync)
                {
                    var res_aade = await _aadeAPI.ClientCorrelations(new AADEClientCorrelationsRequest(data));
                    // The response is assigned inside the condition, so a finished call with a
                    // null body is handled as a failure below.
                    if (res_aade.Finished && (response = res_aade.Object.Response) != null)
                    {
                        aadeCorrelateId = response.CorrelateId;

                        // CorrelateId is written into data before the record is reapplied, so
                        // ApplyCorrelationDataToRecord stores the AADE value instead of the
                        // fallback id.
                        data.CorrelateId = aadeCorrelateId;
                        var correlatedRecord = ApplyCorrelationDataToRecord(data, localCorrelation!, invoice);
                        // Only a correlation confirmed by AADE moves to Phase4. A local-only
                        // correlation keeps the phase set at creation.
                        correlatedRecord.CurrentPhase = WorkflowPhase.Phase4;
                        
                        var res_aadeUpdate = DCLCorrelationEdit.UpdateWithAADEResponse(correlatedRecord);
                        if (r.Check(res_aadeUpdate).HasErrors)
                        {
                            return r;
                        }

                    }
                    else
                    {
                        // On AADE failure the method returns r with the call's outcome and no
                        // result object, although the local correlation was already created.
                        r.Check(res_aade);
                        return r;
                    }
                }

                // aadeCorrelateId is set only after a successful sync, so its presence selects the
                // message. With tryToSync false, the result reports success with the pending
                // message.
                r.Object = new DigitalClientCorrelationResult(localCorrelation)
                {
                    Success = true,
                    CorrelateId = aadeCorrelateId,
                    CorrelatedRecordCount = data._CorrelatedDCLIds.Length,
                    CorrelationDateTime = localCorrelation.CreatedAt,
                    InvoiceReference = localCorrelation.InvoiceReference,
                    Message = aadeCorrelateId.HasValue
                        ? "Successfully correlated with AADE"
                        : "Local correlation created (AADE sync pending)"
                };
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }
            return r;
        }

        /// <summary>
        /// Applies correlation data to the correlation record for AADE submission
        /// </summary>
        private DigitalClientCorrelation ApplyCorrelationDataToRecord(DigitalClientCorrelationData data, DigitalClientCorrelation existingRecord, Invoice invORM)
        {
            // Create a copy to avoid modifying the original
            var updatedRecord = existingRecord.Copy(true);
                        
            // ✅ BUSINESS LOGIC: Apply correlation data to the record

            // FIM data storage
            if (invORM != null && invORM.Code > 0)
                updatedRecord.InvoiceCode = invORM.Code;

            // InvoiceCode is set only for a real invoice with a positive Code. The invoice name is
            // taken only when a Mark is supplied.
            if (data.Mark != null)
            {
                updatedRecord.Mark = data.Mark;
                updatedRecord.InvoiceName = invORM.GetInvoiceShortName(false, true,false,null,false,false);
            }

            if (!string.IsNullOrEmpty(data.EntityVatNumber))
            {
                updatedRecord.EntityVatNumber = data.EntityVatNumber;
            }

            // A positive CorrelateId from AADE wins. Otherwise a positive CorrelatedDCLIds value
            // is stored as the CorrelateId. For example, CorrelateId null and CorrelatedDCLIds 42
            // stores 42. If neither is positive, the copied value stays.
            if (data.CorrelateId is long cid && cid > 0)
                updatedRecord.CorrelateId = data.CorrelateId;
            else if (data.CorrelatedDCLIds > 0)
                updatedRecord.CorrelateId = data.CorrelatedDCLIds;

            // All four FIM fields are copied together, and only when data.FIM is present. Their
            // values come from the separate FIMNumber, FIMAA, FIMIssueDate and FIMIssueTime
            // properties.
            if (data.FIM!=null)
            { 

            updatedRecord.FIMNumber = data.FIMNumber;
            updatedRecord.FIMAA = data.FIMAA;
            updatedRecord.FIMIssueDate = data.FIMIssueDate;
            updatedRecord.FIMIssueTime = data.FIMIssueTime;
            }

            // Returns a copy made by Copy(true), so the record passed in is not changed.
            return updatedRecord;
        }

        public Result<DigitalClientCorrelationResult[]> GetCorrelations(long dclId, UserInfo userInfo)
        {
            var r = new Result<DigitalClientCorrelationResult[]>();
            try
            {
                // Returns every correlation the store holds for the DCL id. userInfo is not used
                // for filtering.
                var res_corrs = DCLCorrelationEdit.GetAllByDCLId(dclId);
                if (r.Check(res_corrs).HasErrors)
                {
                    return r;
                }
                r.Object = res_corrs.Object;
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }

            return r;
        }

        public Result<DigitalClientCorrelationResult[]> GetCorrelationsByInvoice(long? mark, string fimNumber, long? fimAA, UserInfo? userInfo)
        {
            throw new Exception("This method is not implemented yet.");
        }

        /// <summary>
        /// Validates DCL records exist for correlation
        /// </summary>
        private async Task<Result> ValidateDCLRecordsForCorrelation(long[] dclIds, UserInfo userInfo)
        {
            var r = new Result();

            try
            {
                // Every id is checked, and a failure does not stop the loop, so one call can
                // report several missing or incomplete records.
                foreach (var dclId in dclIds)
                {
                    // Check if record exists in local database
                    var res_record = GetClient<DigitalClientCreate>(dclId,userInfo);

                    if (res_record.HasErrors)
                    {
                        r.AddError($"DCL record {dclId} not found or not accessible");
                        continue;
                    }

                    // Check if record is completed (Phase 3)
                    var record = res_record.Object;
                    // The comparison relies on the enum's numeric order, so Phase1 and Phase2
                    // records fail. Phases with higher values pass.
                    if (record.CurrentPhase < WorkflowPhase.Phase3)
                    {
                        r.AddError($"DCL record {dclId} must be completed (Phase 3) before correlation");
                    }
                }
            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }

            await Task.FromResult(0); // Maintain async signature

            return r;
        }

        /// <summary>
        /// Validates service types for correlation with service-specific rules
        /// This validation is performed BEFORE creating another digital client for the invoice
        /// </summary>
        private async Task<Result> ValidateServiceTypesForCorrelation(DigitalClientCorrelationData data,UserInfo userInfo)
        {
            var r = new Result();

            try
            {
                // Validate each DCL record using service-specific handlers
                foreach (var dclId in data._CorrelatedDCLIds)
                {
                    // Load existing record from database
                    var res_record = GetClient<DigitalClientCorrelation>(dclId, userInfo);

                    // Ids that fail to load are skipped, since ValidateDCLRecordsForCorrelation
                    // has already reported them.
                    if (res_record.HasErrors)
                    {
                        continue; // Already handled in previous validation
                    }

                    var record = res_record.Object;

                    // Records without a service type skip the Phase 4 rules.
                    if (record.ClientServiceType.HasValue)
                    {
                        // Get service type specific handler
                        var handler = _serviceTypeHandlerFactory.GetHandler(record.ClientServiceType.Value);

                        // A null handler from the factory also skips the rules for that record.
                        if (handler != null)
                        {
                            // Validate correlation requirements for this service type (Phase 4 rules)
                            var res_phase4_validation = handler.ValidatePhase4CorrelationRules(data,record);

                            // r.Check already brings in the handler's errors. The extra message
                            // adds the DCL id, so the same errors appear once plain and once with
                            // the id.
                            if (r.Check(res_phase4_validation).HasErrors)
                            {
                                r.AddError($"Phase 4 validation failed for DCL {dclId}: {res_phase4_validation.ErrorsToString}");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                r.AddException(ex);
            }

            await Task.FromResult(0); // Maintain async signature

            return r;
        }

        #endregion

    }

   
}

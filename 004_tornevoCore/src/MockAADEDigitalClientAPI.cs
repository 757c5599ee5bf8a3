/*
 * Simulates the digital client registry API in memory, so callers can run send, update, query and
 * correlation flows without any network call. SendClient only checks the request and hands out ids
 * from a per-instance counter, and it stores nothing. UpdateClient creates or fetches a
 * MockClientState keyed by the initial id and mutates it. ClientCorrelations later reads those
 * states, and a record must already have reached Phase3 through an update with EntryCompletion or
 * through SetupMockClientState before it can be correlated. Correlations are kept in a second
 * dictionary that the duplicate check reads. The public Get, Setup and Clear helpers let tests
 * seed and inspect both dictionaries between calls.
 */
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.ORM.Model.External.AADE.DCL;

/// <summary>
/// Mock implementation for IAADEDigitalClientAPI for testing without external dependencies
/// Extends the IAADEDigitalClientAPI interface to provide mock implementations
/// </summary>
public class MockAADEDigitalClientAPI : IAADEDigitalClientAPI
{
    // Mock state management
    private long _nextDclId = 1000;
    /// <summary>
    /// Keyed by the initial DCL id of each update. UpdateClient creates entries lazily,
    /// SetupMockClientState overwrites them, and the correlation checks read them; SendClient never
    /// writes here.
    /// </summary>
    private readonly Dictionary<long, MockClientState> _clientStates = new();
    /// <summary>
    /// Keyed by the generated correlation id. ValidateCorrelationBusinessRules scans its values to
    /// reject repeated MARK or FIM links for the same DCL id.
    /// </summary>
    private readonly Dictionary<long, DigitalClientCorrelation> _correlationStates = new();
    /// <summary>
    /// Static, so the sequence is shared by every instance and survives ClearMockCorrelationStates;
    /// the first correlation created in a process gets 2000000000000001 because of the
    /// pre-increment.
    /// </summary>
    private static long _nextCorrelationId = 2000000000000000;

    /// <summary>
    /// Mock SendClient - Creates sequential success responses for testing
    /// </summary>
    public async Task<Result<ResponseDoc<AADESendClientResponse>>> SendClient(AADESendClientRequest request)
    {
        // Unlike UpdateClient and ClientCorrelations, this method reports failures through the
        // Result errors and leaves Object null rather than building an error response document.
        var result = new Result<ResponseDoc<AADESendClientResponse>>();

        try
        {
            // Basic validation
            if (request == null)
            {
                result.AddError("Request cannot be null");
                return result;
            }

            // Checks run in a fixed order and return on the first failure, so a request with
            // several problems reports only the earliest one.
            if (request.Branch <= 0)
            {
                result.AddError("Branch number is required");
                return result;
            }

            if (request.UseCase == null)
            {
                result.AddError("UseCase data is required");
                return result;
            }

            // Use case validation based on service type
            switch (request.ClientServiceType)
            {
                // A garage request passes if either the domestic or the foreign registration
                // number is non-empty; both empty fails.
                case ClientServiceType.Garage:
                    if (request.UseCase.Garage == null)
                    {
                        result.AddError("Garage data is required for garage service type");
                        return result;
                    }
                    if (string.IsNullOrEmpty(request.UseCase.Garage.VehicleRegistrationNumber) &&
                        string.IsNullOrEmpty(request.UseCase.Garage.ForeignVehicleRegistrationNumber))
                    {
                        result.AddError("Vehicle registration number is required");
                        return result;
                    }
                    break;

                case ClientServiceType.ParkingCarWash:
                    if (request.UseCase.ParkingCarWash == null)
                    {
                        result.AddError("Parking/Car wash data is required");
                        return result;
                    }
                    break;

                case ClientServiceType.Rental:
                    if (request.UseCase.Rental == null)
                    {
                        result.AddError("Rental data is required for rental service type");
                        return result;
                    }
                    break;

                // A null or unrecognised service type lands here, so every accepted request has
                // one of the three known types.
                default:
                    result.AddError("Invalid client service type");
                    return result;
            }

            // Create successful response with unique ID
            result.Object = new ResponseDoc<AADESendClientResponse>
            {
                Response = new AADESendClientResponse
                {
                    IdDcl = ++_nextDclId,
                    CreationDateTime = request.CreationDateTime ?? DateTime.UtcNow,
                    StatusCode = ResponseTypeStatusCodeEnum.Success
                }
            };
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        // The work above is synchronous; awaiting an already completed task only satisfies the
        // async signature. A successful call returns IdDcl values 1001, 1002 and so on per
        // instance, and CreationDateTime falls back to UtcNow when the request omits it.
        return await Task.FromResult(result);
    }

    /// <summary>
    /// Mock UpdateClient - Intelligent validation and updates to mock state
    /// </summary>
    public async Task<Result<ResponseDoc<AADEUpdateClientResponse>>> UpdateClient(AADEUpdateClientRequest request)
    {
        // Every outcome except a null request is reported through result.Object with a status
        // code, so callers must inspect Response.StatusCode rather than only the Result errors.
        var result = new Result<ResponseDoc<AADEUpdateClientResponse>>();
        // Completes immediately, so the rest of the method runs synchronously on the caller's
        // thread.
        await Task.FromResult(0); // Mock async
        try
        {
            if (request == null)
            {
                result.AddError("Update request cannot be null");
                return result;
            }

            // 1. BASIC VALIDATION
            var validationResult = ValidateUpdateRequest(request);
            // Shape errors are checked before any state is created, so an invalid request leaves
            // _clientStates untouched.
            if (validationResult.HasErrors)
            {
                result.Object = CreateValidationErrorResponse(validationResult.Errors);
                return result;
            }

            // 2. GET OR CREATE MOCK STATE
            if (!_clientStates.ContainsKey(request.InitialDclId))
            {
                // Create initial mock state for updates
                _clientStates[request.InitialDclId] = new MockClientState
                {
                    DclId = request.InitialDclId,
                    ServiceType = request.ClientServiceType,
                    CurrentPhase = WorkflowPhase.Phase1,
                    CreatedAt = DateTime.UtcNow.AddHours(-1),
                    UpdateCount = 0
                };
            }

            // An unknown id gets a Phase1 state with CreatedAt set one hour in the past. A
            // completion time up to an hour old therefore passes the creation-time rule for a
            // fresh id, while one two hours old fails it.
            var clientState = _clientStates[request.InitialDclId];

            // 3. BUSINESS RULE VALIDATION
            var businessRulesResult = ValidateUpdateBusinessRules(request, clientState);
            // The rules are checked before ApplyUpdatesToMockState increments UpdateCount, so a
            // rejected request does not use up one of the allowed attempts.
            if (businessRulesResult.HasErrors)
            {
                result.Object = CreateBusinessRuleErrorResponse(businessRulesResult.Errors.ToArray());
                return result;
            }

            // 4. APPLY UPDATES TO MOCK STATE
            var updateResult = ApplyUpdatesToMockState(request, clientState);
            if (updateResult.HasErrors)
            {
                // Only the exception captured while mutating state can make this branch run; the
                // code and message passed here are not reflected in the response built by
                // CreateErrorResponse.
                result.Object = CreateErrorResponse("UPDATE_FAILED", updateResult.ErrorsToString);
                return result;
            }

            // 5. CREATE SUCCESS RESPONSE
            result.Object = CreateSuccessfulUpdateResponse(request, clientState);
        }
        catch (Exception ex)
        {
            // Exceptions are turned into an Unknown status response instead of Result errors, so
            // the Result itself still looks free of errors.
            result.Object = CreateErrorResponse("INTERNAL_ERROR", $"Mock API error: {ex.Message}");
        }

        return result;
    }
    #region API VALIDATION METHODS

    /// <summary>
    /// Validate basic update request
    /// </summary>
    private Result ValidateUpdateRequest(AADEUpdateClientRequest request)
    {
        // Errors accumulate instead of short-circuiting, so a missing id and a missing service
        // type are both reported together.
        var result = new Result();

        if (request.InitialDclId <= 0) result.AddError("Initial DCL ID is required");
        if (!request.ClientServiceType.HasValue) result.AddError("Client service type is required");

        // When ClientServiceType is null, no case matches and the type-specific checks are
        // skipped; the error added above already makes the request fail.
        switch (request.ClientServiceType)
        {
            case ClientServiceType.Garage:
                result.Merge(ValidateGarageUpdateRequest(request));
                break;
            case ClientServiceType.Rental:
                result.Merge(ValidateRentalUpdateRequest(request));
                break;
            case ClientServiceType.ParkingCarWash:
                result.Merge(ValidateParkingCarWashUpdateRequest(request));
                break;
        }

        return result;
    }

    /// <summary>
    /// Validate garage-specific update request
    /// </summary>
    private Result ValidateGarageUpdateRequest(AADEUpdateClientRequest request)
    {
        var result = new Result();

        // Completion data is checked only when EntryCompletion is set; an amount of zero or less
        // counts as missing.
        if (request.EntryCompletion.HasValue)
        {
            if (!request.EntryCompletionData.ProvidedServiceCategory.HasValue)
                result.AddError("Service category is required for garage completion");
            if (!request.Amount.HasValue || request.Amount.Value <= 0)
                result.AddError("Service amount is required for garage completion");
        }

        return result;
    }

    /// <summary>
    /// Validate rental-specific update request
    /// </summary>
    private Result ValidateRentalUpdateRequest(AADEUpdateClientRequest request)
    {
        var result = new Result();

        // The explicit comparison with true treats a null flag the same as false, so the location
        // is demanded only when the flag is set to true.
        if (request.IsDiffVehReturnLocation == true && string.IsNullOrEmpty(request.VehicleReturnLocation))
        {
            result.AddError("Return location required when different from pickup");
        }

        return result;
    }

    /// <summary>
    /// Validate parking/car wash-specific update request
    /// </summary>
    private Result ValidateParkingCarWashUpdateRequest(AADEUpdateClientRequest request)
    {
        // Returns an empty Result, so parking and car wash updates always pass the type-specific
        // stage.
        var result = new Result();

        return result;
    }

    #endregion API VALIDATION METHODS
    #region BUSINESS RULES VALIDATIONS METHODS
    /// <summary>
    /// Validate update business rules against mock state
    /// </summary>
    private Result ValidateUpdateBusinessRules(AADEUpdateClientRequest request, MockClientState clientState)
    {
        // All three rules are evaluated and their errors combined, and then UpdateClient rejects
        // the request if any rule failed.
        var result = new Result();

        // Cannot complete already completed service
        if (clientState.CurrentPhase == WorkflowPhase.Phase3 && request.EntryCompletion.HasValue)
        {
            // Only a request carrying EntryCompletion is refused on a Phase3 record; amount, exit
            // time or location updates still go through.
            result.AddError("Cannot complete an already completed service");
        }

        // Check attempt limits
        if (clientState.UpdateCount >= 10)
        {
            // UpdateCount starts at 0 and each applied update adds one, so ten updates succeed and
            // the eleventh is refused once the count reaches 10.
            result.AddError("Maximum update attempts exceeded for this client");
        }

        // Validate completion time constraints
        if (request.CompletionDateTime.HasValue)
        {
            // Compared against the state's CreatedAt, which is real history only for states that
            // tests seed themselves; lazily created states use the fixed one-hour offset.
            if (request.CompletionDateTime.Value < clientState.CreatedAt)
            {
                result.AddError("Completion time cannot be before service creation");
            }
        }

        return result;
    }
    #endregion

    #region UPDATE APPLICATION METHODS

    /// <summary>
    /// Apply validated updates to mock state
    /// </summary>
    private Result ApplyUpdatesToMockState(AADEUpdateClientRequest request, MockClientState clientState)
    {
        // Only called after both validation stages pass, so any request that reaches it counts
        // toward the attempt limit.
        var result = new Result();

        try
        {
            // Update timestamp tracking
            clientState.LastUpdated = DateTime.UtcNow;
            // Incremented before any field is applied, so an exception later in the block still
            // leaves the attempt counted.
            clientState.UpdateCount++;

            // Apply service completion
            if (request.EntryCompletion.HasValue)
            {
                // Completion moves the record straight to Phase3 whatever its previous phase,
                // which is what makes it eligible for correlation.
                clientState.CurrentPhase = WorkflowPhase.Phase3;
                clientState.CompletionDateTime = request.EntryCompletionData.CompletionDateTime;
                clientState.ServiceCategory = request.EntryCompletionData.ProvidedServiceCategory;
                clientState.InvoiceType = request.EntryCompletionData.InvoiceKind;
            }

            // Apply amount updates
            if (request.Amount.HasValue)
            {
                // Optional fields are copied only when present, so omitted values keep whatever an
                // earlier update stored.
                clientState.ServiceAmount = request.Amount.Value;
            }

            // Apply exit time updates
            if (request.ExitDateTime.HasValue)
            {
                clientState.ExitDateTime = request.ExitDateTime.Value;
            }

            // Apply location update
            if (request.IsDiffVehReturnLocation.HasValue)
            {
                // Whenever the flag has a value, the return location is copied too, including a
                // null location when the flag is false.
                clientState.HasDifferentReturnLocation = request.IsDiffVehReturnLocation.Value;
                clientState.ReturnLocation = request.VehicleReturnLocation;
            }

            // Add small delay to simulate processing
            System.Threading.Thread.Sleep(50);
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        return result;
    }
    #endregion

    #region RESPONSE CREATION METHODS

    /// <summary>
    /// Create successful update response
    /// </summary>
    private ResponseDoc<AADEUpdateClientResponse> CreateSuccessfulUpdateResponse(
        AADEUpdateClientRequest request,
        MockClientState clientState)
    {
        // Index is always 1 and the updated id echoes InitialDclId; nothing from clientState goes
        // into the response.
        var updateResponse = new AADEUpdateClientResponse
        {
            Index = 1,
            UpdatedClientDclID = request.InitialDclId,
            UpdateDateTime = DateTime.UtcNow,
            StatusCode = ResponseTypeStatusCodeEnum.Success
        };

        return new ResponseDoc<AADEUpdateClientResponse>
        {
            Response = updateResponse
        };
    }

    /// <summary>
    /// Create validation error response
    /// </summary>
    private ResponseDoc<AADEUpdateClientResponse> CreateValidationErrorResponse(IEnumerable<ResultItem> errors)
    {
        // Reports UpdatedClientDclID 0 instead of the request's id and carries a single generic
        // error entry with the ValidationError code.
        var updateResponse = new AADEUpdateClientResponse
        {
            Index = 1,
            UpdatedClientDclID = 0,
            UpdateDateTime = DateTime.UtcNow,
            StatusCode = ResponseTypeStatusCodeEnum.ValidationError
        };

        updateResponse.Errors = new[] { new AADEClientResponseError($"Generic Validation Error", (int)ResponseTypeStatusCodeEnum.ValidationError) };

        return new ResponseDoc<AADEUpdateClientResponse>
        {
            Response = updateResponse
        };
    }

    /// <summary>
    /// Create business rule error response
    /// </summary>
    private ResponseDoc<AADEUpdateClientResponse> CreateBusinessRuleErrorResponse(ResultItem[] errors)
    {
        // Same shape as the validation error response, but with the BadRequest status and code, so
        // callers can tell business rule rejections apart from shape errors.
        var updateResponse = new AADEUpdateClientResponse
        {
            Index = 1,
            UpdatedClientDclID = 0,
            UpdateDateTime = DateTime.UtcNow,
            StatusCode = ResponseTypeStatusCodeEnum.BadRequest
        };

        updateResponse.Errors = new[] { new AADEClientResponseError($"Generic Business Validation Error", (int)ResponseTypeStatusCodeEnum.BadRequest) };

        return new ResponseDoc<AADEUpdateClientResponse>
        {
            Response = updateResponse
        };
    }

    /// <summary>
    /// Create error response
    /// </summary>
    private ResponseDoc<AADEUpdateClientResponse> CreateErrorResponse(string errorCode, string errorMessage)
    {
        // Used for both apply failures and caught exceptions, and in both cases it returns the
        // Unknown status with one generic error entry.
        var updateResponse = new AADEUpdateClientResponse
        {
            Index = 1,
            UpdatedClientDclID = 0,
            UpdateDateTime = DateTime.UtcNow,
            StatusCode = ResponseTypeStatusCodeEnum.Unknown
        };
        var clientResponseErrors = new List<AADEClientResponseError>();
        clientResponseErrors.Add(new AADEClientResponseError($"Generic Error", (int)ResponseTypeStatusCodeEnum.Unknown));
        updateResponse.Errors = clientResponseErrors.ToArray();

        return new ResponseDoc<AADEUpdateClientResponse>
        {
            Response = updateResponse
        };
    }
    #endregion
    #region MOCK STATE MANAGEMENT METHODS

    /// <summary>
    /// Get mock state for a specific DCL ID (for testing verification)
    /// </summary>
    public MockClientState? GetMockClientState(long dclId)
    {
        // Returns the stored instance itself, or null when the id has never been updated or
        // seeded.
        return _clientStates.ContainsKey(dclId) ? _clientStates[dclId] : null;
    }

    /// <summary>
    /// Clear all mock states (for testing cleanup)
    /// </summary>
    public void ClearMockStates()
    {
        // Clears only client states; correlations and both id counters are kept, so call
        // ClearMockCorrelationStates as well for a full reset.
        _clientStates.Clear();
    }

    /// <summary>
    /// Setup specific mock state for testing
    /// </summary>
    public void SetupMockClientState(long dclId, MockClientState state)
    {
        // Overwrites any existing entry, and the key need not match state.DclId. Seeding a Phase3
        // state this way is the direct route to a record that ClientCorrelations will accept.
        _clientStates[dclId] = state;
    }

    #endregion

    /// <summary>
    /// Mock RequestClients - IAADEDigitalClientAPI compliant method
    /// Simulates the myDATA API response for client retrieval
    /// </summary>
    public Result<AADERequestClientsResponse> RequestClients(AADERequestClientsRequest request)
    {
        // Synchronous, unlike the other operations, and it never reads _clientStates, so the
        // returned record does not reflect earlier updates.
        var result = new Result<AADERequestClientsResponse>();
        try
        {
            if (request == null)
            {
                result.AddError("Request cannot be null");
                return result;
            }

            // Create mock response that complies with IAADEDigitalClientAPI specification
            result.Object = new AADERequestClientsResponse
            {
                EntityVatNumber = request.EntityVatNumber ?? "123456789",
                ClientsDoc = new[]
                {
                    new AADEClientRecord
                    {
                        // The requested DclId is echoed into a single fixed garage record, and the
                        // VAT number falls back to a fixed value when the request has none; a null
                        // token marks the list as complete.
                        IdDcl = request.DclId,
                        ClientServiceType = ClientServiceType.Garage,
                        CreationDateTime = DateTime.UtcNow.AddHours(-2),
                        EntityVatNumber = request.EntityVatNumber ?? "123456789",
                        Comments = "Mock client record",
                        UseCase = new AADEUseCaseData(null, null, null)
                        {
                            Garage = new AADEGarageData
                            {
                                VehicleRegistrationNumber = "ABC-1234",
                                VehicleCategory = VehicleCategoryEnum.Car,
                                VehicleFactory = "BMW"
                            }
                        }
                    }
                },
                ContinuationToken = null
            };
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        return result;
    }

    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IAADEDigitalClientAPI
    /// reference, and every call throws.
    /// </summary>
    Task<Result<ResponseDoc<AADECancelClientResponse>>> IAADEDigitalClientAPI.CancelClient(AADECancelClientRequest request)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Mock ClientCorrelations (IAADEDigitalClientAPI specification)
    /// Mocks the process of correlating DCL records with FIM Invoice or MyDATA Invoice
    /// Includes comprehensive validation against real AADE business rules
    /// </summary>
    public async Task<Result<ResponseDoc<AADEClientCorrelationsResponse>>> ClientCorrelations(AADEClientCorrelationsRequest request)
    {
        // Follows the same staged pattern as UpdateClient: each failed stage writes an error
        // response into result.Object and returns before any correlation is stored.
        var result = new Result<ResponseDoc<AADEClientCorrelationsResponse>>();
        await Task.FromResult(0); // Mock async
        try
        {
            if (request == null)
            {
                result.AddError("Correlation request cannot be null");
                return result;
            }

            // 1. BASIC VALIDATION
            var validationResult = ValidateCorrelationRequest(request);
            // This stage runs first because the later stages iterate _CorrelatedDCLIds without a
            // null check and rely on it being present.
            if (validationResult.HasErrors)
            {
                result.Object = CreateCorrelationValidationErrorResponse(validationResult.Errors);
                return result;
            }

            // 2. DCL RECORDS VALIDATION
            var dclValidationResult = ValidateCorrelationDCLRecords(request);
            // Existence and phase are checked before the duplicate check, so an id that is unknown
            // or incomplete is never reported as a duplicate.
            if (dclValidationResult.HasErrors)
            {
                result.Object = CreateCorrelationBusinessRuleErrorResponse(dclValidationResult.Errors.ToArray());
                return result;
            }

            // 3. BUSINESS RULE VALIDATION
            var businessRulesResult = ValidateCorrelationBusinessRules(request);
            if (businessRulesResult.HasErrors)
            {
                result.Object = CreateCorrelationBusinessRuleErrorResponse(businessRulesResult.Errors.ToArray());
                return result;
            }

            // 4. APPLY CORRELATIONS TO MOCK STATE
            var correlationResult = ApplyCorrelationToMockState(request);
            if (correlationResult.HasErrors)
            {
                result.Object = CreateCorrelationErrorResponse("CORRELATION_FAILED", correlationResult.ErrorsToString);
                return result;
            }

            // 5. CREATE SUCCESS RESPONSE
            result.Object = CreateSuccessfulCorrelationResponse(request, correlationResult.Object!);
        }
        catch (Exception ex)
        {
            result.Object = CreateCorrelationErrorResponse("INTERNAL_ERROR", $"Mock API error: {ex.Message}");
        }

        return result;
    }

    #region CORRELATION VALIDATION METHODS

    /// <summary>
    /// Validate basic correlation request structure
    /// </summary>
    private Result ValidateCorrelationRequest(AADEClientCorrelationsRequest request)
    {
        // Errors accumulate across all checks, and CreateCorrelationValidationErrorResponse joins
        // their messages into one entry.
        var result = new Result();

        // Must have either MARK or FIM details
        if ((request.Mark == null || request.Mark <= 0) &&
            (string.IsNullOrEmpty(request.FIMNumber) || request.FIMAA == null))
        {
            // A MARK counts only when it is greater than zero, and FIM details need both a number
            // and a FIMAA. For example Mark 0 with FIMNumber and FIMAA 5 passes, while Mark 0 with
            // a FIMNumber but no FIMAA fails.
            result.AddError("Either MARK or complete FIM details must be provided", "Το επιλεγμένο παραστατικό δεν έχει διαβιβαστεί στην ΑΑΔΕ (απουσία ΜΑΡΚ).", "Mark");
        }

        // Must have DCL IDs to correlate
        if (request._CorrelatedDCLIds == null || request._CorrelatedDCLIds.Length == 0)
        {
            result.AddError("At least one DCL ID must be provided for correlation", "Σφάλμα ενημέρωσης εγγραφής (απουσία dclId)");
        }
        else
        {
            // Validate DCL IDs are positive
            foreach (var dclId in request._CorrelatedDCLIds)
            {
                // Each id of zero or less adds its own error, so two bad ids give two messages.
                if (dclId <= 0)
                {
                    result.AddError($"Invalid DCL ID: {dclId}", "Σφάλμα ενημέρωσης εγγραφής (απουσία dclId)");
                }
            }
        }

        // FIM-specific validation
        if (!string.IsNullOrEmpty(request.FIMNumber))
        {
            // When a FIM number is given these checks run even if a valid MARK is present, so
            // partial FIM data rejects the whole request.
            if (request.FIMAA == null || request.FIMAA <= 0)
            {
                result.AddError("FIM sequential number (FIMAA) is required when FIM Number is provided", "Δεν έχει συμπληρωθεί ο σειριακός αριθμός ΦΗΜ");
            }

            if (request.FIMIssueDate == null)
            {
                result.AddError("FIM issue date is required when FIM Number is provided", "Δεν έχει συμπληρωθεί η ημερομηνία έκδοσης απόδειξης ΦΗΜ");
            }
            else if (request.FIMIssueDate.Value > DateTime.Now)
            {
                // The issue date is compared with local time (DateTime.Now), whereas timestamps
                // elsewhere in this class use UtcNow.
                result.AddError("FIM issue date cannot be in the future", "Λάθος ημερομηνία έκδοσης απόδειξης ΦΗΜ (μελλοντική)");
            }
        }

        return result;
    }

    /// <summary>
    /// Validate that referenced DCL records exist and are valid
    /// </summary>
    private Result ValidateCorrelationDCLRecords(AADEClientCorrelationsRequest request)
    {
        var result = new Result();

        // Only records created by UpdateClient or SetupMockClientState exist here; ids returned by
        // SendClient alone are reported as not found.
        foreach (var dclId in request._CorrelatedDCLIds)
        {
            // Check if DCL record exists in mock state
            if (!_clientStates.ContainsKey(dclId))
            {
                result.AddError($"DCL ID {dclId} not found in system");
                continue;
            }

            var clientState = _clientStates[dclId];

            // Check if DCL record is in valid state for correlation
            if (clientState.CurrentPhase < WorkflowPhase.Phase3) // Must be completed (Phase3)
            {
                // The comparison uses the enum's underlying order, so any phase below Phase3 is
                // refused and every id that fails adds its own message.
                result.AddError($"DCL ID {dclId} is not completed (current phase: {clientState.CurrentPhase})");
            }
        }

        return result;
    }

    /// <summary>
    /// Validate correlation business rules
    /// </summary>
    private Result ValidateCorrelationBusinessRules(AADEClientCorrelationsRequest request)
    {
        var result = new Result();

        // Check if DCL records are already correlated
        foreach (var dclId in request._CorrelatedDCLIds)
        {
            // Ids with no state were already rejected by the previous stage, so this guard only
            // protects the lookup.
            if (_clientStates.ContainsKey(dclId))
            {
                var clientState = _clientStates[dclId];

                // For MARK correlation
                if (request.Mark != null)
                {
                    // A non-null Mark selects this branch even when FIM data is also present, so
                    // the FIM duplicate check is skipped for such requests.
                    var existingCorrelation = _correlationStates.Values
                        .FirstOrDefault(c => c.Mark == request.Mark && c.CorrelatedDCLIds.Contains(dclId));

                    if (existingCorrelation != null)
                    {
                        result.AddError($"DCL ID {dclId} is already correlated with MARK {request.Mark}");
                    }
                }
                // For FIM correlation
                else if (!string.IsNullOrEmpty(request.FIMNumber))
                {
                    // A FIM duplicate needs the same number, the same FIMAA and the same DCL id; a
                    // different FIMAA counts as a new correlation.
                    var existingCorrelation = _correlationStates.Values
                        .FirstOrDefault(c => c.FIMNumber == request.FIMNumber &&
                                           c.FIMAA == request.FIMAA &&
                                           c.CorrelatedDCLIds.Contains(dclId));

                    if (existingCorrelation != null)
                    {
                        result.AddError($"DCL ID {dclId} is already correlated with FIM {request.FIMNumber}-{request.FIMAA}");
                    }
                }
            }
        }

        return result;
    }

    #endregion

    #region CORRELATION MOCK METHODS

    /// <summary>
    /// Apply correlation to mock state
    /// </summary>
    private Result<DigitalClientCorrelation> ApplyCorrelationToMockState(AADEClientCorrelationsRequest request)
    {
        // The state keeps every correlated id in one record; the duplicate checks then look inside
        // that array with Contains.
        var result = new Result<DigitalClientCorrelation>();

        try
        {
            // Generate unique correlation ID
            var correlationId = ++_nextCorrelationId;

            // Create correlation state
            var correlation = new DigitalClientCorrelation
            {
                CorrelateId = correlationId,
                Mark = request.Mark,
                FIMNumber = request.FIMNumber,
                FIMAA = request.FIMAA,
                FIMIssueDate = request.FIMIssueDate,
                FIMIssueTime = request.FIMIssueTime,
                CorrelatedDCLIds = request._CorrelatedDCLIds,
                EntityVatNumber = request.EntityVatNumber,
                CreatedAt = DateTime.UtcNow
            };

            // Each successful request adds a new entry, so the same DCL id may appear in several
            // correlations as long as the MARK or FIM key differs.
            _correlationStates[correlationId] = correlation;

            // Update mock client states to reflect correlation
            foreach (var dclId in request._CorrelatedDCLIds)
            {
                // Only LastUpdated changes; the phase stays Phase3, so a correlated record stays
                // eligible for further correlations with other keys.
                if (_clientStates.ContainsKey(dclId))
                {
                    var clientState = _clientStates[dclId];
                    clientState.LastUpdated = DateTime.UtcNow;
                }
            }

            // Object is set before the delay, and ClientCorrelations reads it with a
            // null-forgiving operator on the success path.
            result.Object = correlation;

            // Add small delay to simulate processing
            System.Threading.Thread.Sleep(100);
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        return result;
    }

    /// <summary>
    /// Create successful correlation response
    /// </summary>
    private ResponseDoc<AADEClientCorrelationsResponse> CreateSuccessfulCorrelationResponse(
        AADEClientCorrelationsRequest request,
        DigitalClientCorrelation correlationState)
    {
        // Only the generated correlation id, a fixed Index of 1 and the Success status are
        // returned; the correlated DCL ids are not echoed back.
        var correlationResponse = new AADEClientCorrelationsResponse
        {
            Index = 1,
            StatusCode = ResponseTypeStatusCodeEnum.Success,
            CorrelateId = correlationState.CorrelateId,

        };

        return new ResponseDoc<AADEClientCorrelationsResponse>
        {
            Response = correlationResponse
        };
    }

    /// <summary>
    /// Create validation error response for correlations
    /// </summary>
    private ResponseDoc<AADEClientCorrelationsResponse> CreateCorrelationValidationErrorResponse(IEnumerable<ResultItem> errors)
    {
        // All validation messages are joined with "; " into a single entry with code 123; for
        // example, two bad ids give "Invalid DCL ID: 0; Invalid DCL ID: -5".
        var correlationResponse = new AADEClientCorrelationsResponse
        {
            Index = 1,
            StatusCode = ResponseTypeStatusCodeEnum.ValidationError,
            Errors = new[] { new AADEClientResponseError { Code = 123, Message = string.Join("; ", errors.Select(e => e.Message)) } },
        };

        return new ResponseDoc<AADEClientCorrelationsResponse>
        {
            Response = correlationResponse
        };
    }

    /// <summary>
    /// Create business rule error response for correlations
    /// </summary>
    private ResponseDoc<AADEClientCorrelationsResponse> CreateCorrelationBusinessRuleErrorResponse(ResultItem[] errors)
    {
        // Used for both the record check and the duplicate check; messages are joined the same way
        // with code 100 and the ValidationError status.
        var correlationResponse = new AADEClientCorrelationsResponse
        {
            Index = 1,
            StatusCode = ResponseTypeStatusCodeEnum.ValidationError,
            Errors = new[] { new AADEClientResponseError { Code = 100, Message = string.Join("; ", errors.Select(e => e.Message)) } },
        };

        return new ResponseDoc<AADEClientCorrelationsResponse>
        {
            Response = correlationResponse
        };
    }

    /// <summary>
    /// Create error response for correlations
    /// </summary>
    private ResponseDoc<AADEClientCorrelationsResponse> CreateCorrelationErrorResponse(string errorCode, string errorMessage)
    {
        // Codes that are not numeric fall back to the TechnicalError value. For example
        // "CORRELATION_FAILED" and "INTERNAL_ERROR" both fail int.TryParse, so each gets the
        // TechnicalError code, while "42" would give code 42.
        var code = int.TryParse(errorCode, out var parsedCode) ? parsedCode : (int)ResponseTypeStatusCodeEnum.TechnicalError;
        var correlationResponse = new AADEClientCorrelationsResponse
        {
            Index = 1,
            StatusCode = ResponseTypeStatusCodeEnum.TechnicalError,
            Errors = new[] { new AADEClientResponseError { Code = code, Message = errorMessage } },
        };

        return new ResponseDoc<AADEClientCorrelationsResponse>
        {
            Response = correlationResponse
        };
    }
    #endregion
    #region CORRELATION MOCK STATE MANAGEMENT

    /// <summary>
    /// Get mock correlation state for testing verification
    /// </summary>
    public DigitalClientCorrelation? GetMockCorrelationState(long correlationId)
    {
        // Returns the stored correlation for a correlation id, or null when the id was never
        // issued or the store was cleared.
        return _correlationStates.ContainsKey(correlationId) ? _correlationStates[correlationId] : null;
    }

    /// <summary>
    /// Get all correlations for a specific DCL ID
    /// </summary>
    public DigitalClientCorrelation[] GetCorrelationsForDCL(long dclId)
    {
        // Does a linear scan over all correlations, and the result is in dictionary enumeration
        // order, which is not guaranteed to be creation order.
        return _correlationStates.Values
            .Where(c => c.CorrelatedDCLIds.Contains(dclId))
            .ToArray();
    }

    /// <summary>
    /// Clear all mock correlation states (for testing cleanup)
    /// </summary>
    public void ClearMockCorrelationStates()
    {
        // Leaves the static id counter running, so ids issued after a clear keep increasing
        // instead of restarting at 2000000000000001.
        _correlationStates.Clear();
    }

    #endregion
}

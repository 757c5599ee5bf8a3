/*
 * Demonstrates cancelling digital client records through digitalClientService, writing progress to
 * _out and collecting failures in Result objects. RunAllExamples falls back to the shared service,
 * refuses to run without one, then runs the two examples in order and merges only the failing
 * results, so a failure in one does not stop the other. Example1 looks for a synced, uncancelled
 * Phase2 record and cancels the first one found. If none exists, it creates and completes a sample
 * through CreateAndCompleteClient and stops, so the cancel happens on a later run. Example2 sends
 * requests that are expected to be rejected and reports those rejections as information, not as
 * failures.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples
{
    /// <summary>
    /// Examples for CancelClient functionality
    /// </summary>
    public class CancelClientExamples : CommonExamples
    {
        #region CancelClient Examples

        /// <summary>
        /// Example 1: Cancel a completed digital client
        /// </summary>
        public static async Task<Result> Example1_CancelCompletedClient()
        {
            Result r = new Result();
            _out.ShowWarning("=== Example 1: Cancel Completed Client ===");
            
            try
            {
                // Setup user context
                var userInfo = new UserInfo
                {
                    EntityVatNumber = null,
                    UserId = "user001",
                    Role = "ServiceManager"
                };
                
                // First, find a completed client
                var searchCriteria = new DigitalClientSearchCriteria
                {
                    CurrentPhase = WorkflowPhase.Phase2,
                    IsSyncedWithAADE = true,
                    IsCancelled = false,
                    MaxRecords = 5
                };
                
                // SearchClients is called synchronously, unlike CancelClient. MaxRecords = 5 caps
                // how many candidates come back, but only the first one is used.
                var searchResult = digitalClientService.SearchClients<DigitalClientCreate>(searchCriteria);
                
                // A failed search is both printed and copied into r, so RunAllExamples sees the
                // failure and merges it.
                if (searchResult.HasErrors)
                {
                    _out.ShowError("Failed to find completed clients:");
                    LogErrors(searchResult.Errors);
                    r.Check(searchResult);
                    return r;
                }
                
                var completedClients = searchResult.Object;
                
                // An empty result is not an error. It switches the example to seeding a record
                // instead of cancelling one.
                if (completedClients.Length == 0)
                {
                    _out.ShowWarning("No completed clients found. Creating one for the example...");
                    
                    // Create and complete a sample client
                    var res_sample = await CreateAndCompleteClient(userInfo);
                    // The helper's errors end the example, and its exceptions arrive already
                    // folded into its Result rather than thrown.
                    if (r.Check(res_sample).HasErrors) return r;
                    
                    var sampleDclId = res_sample.Object;
                    _out.ShowInfo($"Created sample client with DCL ID: {sampleDclId}");
                    
                    return r; // Can't cancel in same run, would need another execution
                }
                
                var clientToCancel = completedClients.First();
                // IdDcl is nullable. Value throws when it is empty, and the catch below then
                // records that exception in r.
                var dclIdToCancel = clientToCancel.IdDcl.Value;
                
                _out.ShowInfo($"Found client to cancel: DCL ID {dclIdToCancel}");
                _out.ShowInfo($"  Vehicle: {clientToCancel.GetVehicleRegistrationInfo()}");
                _out.ShowInfo($"  Service Type: {clientToCancel.ClientServiceType}");
                _out.ShowInfo($"  Current Phase: {clientToCancel.CurrentPhase}");
                
                // Create cancellation request
                var cancelRequest = new AADECancelClientRequest(dclIdToCancel);
                
                // Execute cancellation
                var result = await digitalClientService.CancelClient(cancelRequest, userInfo, tryToSync: true);
                
                // Any error from the cancel call, whether from validation or from syncing with
                // tryToSync, is logged and carried into r.
                if (result.HasErrors)
                {
                    _out.ShowError("Error cancelling client:");
                    LogErrors(result.Errors);
                    r.Check(result);
                    return r;
                }
                
                var cancelResult = result.Object;
                
                _out.ShowInfo("Client cancelled successfully:");
                _out.ShowInfo($"  DCL ID: {cancelRequest.DclId}");
                // CancellationId comes from the service's result object. The DCL ID printed above
                // it is the one that was sent in the request.
                _out.ShowInfo($"  Cancellation ID: {cancelResult.CancellationId}");
            }
            catch (Exception ex)
            {
                _out.ShowError($"Exception in Example 1: {ex.Message}");
                // Exceptions are turned into Result errors, so callers always get a Result back
                // and never a thrown exception.
                r.AddException(ex);
            }
            
            return r;
        }
        
        /// <summary>
        /// Example 2: Handle cancellation validation errors
        /// </summary>
        public static async Task<Result> Example2_HandleCancellationValidationErrors()
        {
            Result r = new Result();
            _out.ShowWarning("=== Example 2: Handle Cancellation Validation Errors ===");
            
            try
            {
                // No Role is set here, unlike the user in Example1. The scenarios rely only on the
                // request contents being rejected.
                var userInfo = new UserInfo
                {
                    EntityVatNumber = null,
                    UserId = "user002"
                };
                
                _out.ShowInfo("Testing various cancellation validation scenarios...");
                
                // Scenario 1: Invalid DCL ID
                _out.ShowInfo("\nScenario 1: Invalid DCL ID");
                // A negative ID should fail before any lookup happens.
                var invalidRequest1 = new AADECancelClientRequest(-1);
                var result1 = await digitalClientService.CancelClient(invalidRequest1, userInfo);
                
                // Rejections are only printed as info and never added to r. A scenario that is
                // correctly rejected, or silently accepted, leaves the example successful, so r
                // only gains errors from exceptions.
                if (result1.HasErrors)
                {
                    _out.ShowInfo("✓ Validation correctly caught invalid DCL ID:");
                    LogInfo(result1.Errors);
                }
                
                // Scenario 2: Non-existent DCL ID
                _out.ShowInfo("\nScenario 2: Non-existent DCL ID");
                // The ID is chosen large enough that no stored record is expected to match it.
                var nonExistentRequest = new AADECancelClientRequest(999999999999L);
                var result2 = await digitalClientService.CancelClient(nonExistentRequest, userInfo);
                
                if (result2.HasErrors)
                {
                    _out.ShowInfo("✓ Validation correctly caught non-existent DCL ID:");
                    LogInfo(result2.Errors);
                }
                
                // Scenario 3: Try to find and cancel already cancelled record
                _out.ShowInfo("\nScenario 3: Already cancelled record");
                var cancelledCriteria = new DigitalClientSearchCriteria
                {
                    CurrentPhase = WorkflowPhase.Cancelled,
                    MaxRecords = 1
                };
                
                var cancelledSearch = digitalClientService.SearchClients<DigitalClientCreate>(cancelledCriteria);
                // The record is only used when the search finished and returned at least one row.
                // Otherwise the scenario is skipped with a message, not treated as a failure.
                if (cancelledSearch.Finished && cancelledSearch.Object.Length > 0)
                {
                    var alreadyCancelledClient = cancelledSearch.Object.First();
                    var alreadyCancelledRequest = new AADECancelClientRequest(alreadyCancelledClient.IdDcl.Value);
                    var result3 = await digitalClientService.CancelClient(alreadyCancelledRequest, userInfo);
                    
                    if (result3.HasErrors)
                    {
                        _out.ShowInfo("✓ Validation correctly caught already cancelled record:");
                        LogInfo(result3.Errors);
                    }
                }
                else
                {
                    _out.ShowInfo("No already cancelled records found for testing");
                }
                
                // Scenario 4: Attempt to cancel non-Phase3 record
                _out.ShowInfo("\nScenario 4: Record not in cancellable phase");
                var phase1Criteria = new DigitalClientSearchCriteria
                {
                    CurrentPhase = WorkflowPhase.Phase1,
                    IsSyncedWithAADE = false,
                    MaxRecords = 1
                };
                
                var phase1Search = digitalClientService.SearchClients<DigitalClientCreate>(phase1Criteria);
                if (phase1Search.Finished && phase1Search.Object.Length > 0)
                {
                    var phase1Client = phase1Search.Object.First();
                    // GetValueOrDefault sends 0 when the record has no DCL ID, instead of throwing
                    // as Value does in Scenario 3.
                    var phase1Request = new AADECancelClientRequest(phase1Client.IdDcl.GetValueOrDefault());
                    var result4 = await digitalClientService.CancelClient(phase1Request, userInfo);
                    
                    if (result4.HasErrors)
                    {
                        _out.ShowInfo("✓ Validation correctly caught non-cancellable phase:");
                        LogInfo(result4.Errors);
                    }
                }
                else
                {
                    _out.ShowInfo("No Phase 1 records found for testing");
                }
                
                // This line is printed whatever the four scenarios returned.
                _out.ShowInfo("\n✓ All cancellation validation scenarios completed!");
            }
            catch (Exception ex)
            {
                _out.ShowError($"Exception in Example 2: {ex.Message}");
                r.AddException(ex);
            }
            
            return r;
        }
        
        /// <summary>
        /// Run all CancelClient examples
        /// </summary>
        public static async Task<Result> RunAllExamples()
        {
            Result r = new Result();
            _out.ShowWarning("=== Digital Client CancelClient Examples ===\n");

            try
            {
                // Initialize service
                if (digitalClientService == null) digitalClientService = CommonExamples.digitalClientService;
                
                // Without a service, every example would fail, so this returns a single error
                // immediately.
                if (digitalClientService == null)
                {
                    _out.ShowError("digitalClientService is not initialized. Please set it before running examples.");
                    r.AddError("Service not initialized");
                    return r;
                }

                // Example 1: Cancel completed client
                var example1Result = await Example1_CancelCompletedClient();
                // Only failing results are merged. A successful example adds nothing to r, so
                // r.HasErrors below reflects failures alone.
                if (example1Result.HasErrors) 
                {
                    r.Merge(example1Result);
                    _out.ShowError("Example 1 failed, but continuing...");
                }

                // Example 2: Handle validation errors
                var example2Result = await Example2_HandleCancellationValidationErrors();
                if (example2Result.HasErrors) 
                {
                    r.Merge(example2Result);
                    _out.ShowError("Example 2 failed, but continuing...");
                }

                _out.ShowInfo("\n=== All CancelClient examples completed! ===");
                
                // The summary depends only on the merged errors. Rejections that Example2 expects
                // were never merged, so they do not count here.
                if (r.HasErrors)
                {
                    _out.ShowInfo("Some examples encountered errors - check the output above for details.");
                }
                else
                {
                    _out.ShowInfo("All cancellation examples executed successfully!");
                }
            }
            catch (Exception ex)
            {
                _out.ShowError($"CancelClient examples execution failed: {ex.Message}");
                // Only this top-level handler prints the stack trace. The per-example handlers
                // print just the message.
                _out.ShowError($"Stack trace: {ex.StackTrace}");
                r.AddException(ex);
            }

            return r;
        }

        /// <summary>
        /// Helper method to create and complete a sample client
        /// </summary>
        private static async Task<Result<long>> CreateAndCompleteClient(UserInfo userInfo)
        {
            // On success, Object holds the new client's DCL ID. Any failure leaves it unset and
            // records errors instead.
            var result = new Result<long>();
            
            try
            {
                // Create client
                var clientData = new DigitalClientCreateData
                {
                    ClientServiceType = ClientServiceType.Garage,
                    Branch = userInfo.AccessibleBranches?.FirstOrDefault() ?? 1,
                    VehicleRegistrationNumber = GenerateRandomPlateNumber(domestic: true),
                    VehicleFactory = GetRandomVehicleBrand(),
                    Comments = $"Sample client for cancellation - {DateTime.Now:yyyy-MM-dd HH:mm}"
                };
                
                // CreateClient registers the record. UpdateClient below then completes it, so both
                // calls must happen in this order, using the DclId returned here.
                var createResult = await digitalClientService.CreateClient(clientData, userInfo);
                if (result.Check(createResult).HasErrors) return result;
                
                var createdClient = createResult.Object;
                // A create call can report no errors and still hand back an unusable ID. A DclId
                // of zero or less is therefore rejected here before the update is attempted.
                if (createdClient?.DclId <= 0)
                {
                    result.AddError("Failed to create client with valid DCL ID");
                    return result;
                }
                
                _out.ShowInfo($"Created client with DCL ID: {createdClient.DclId}");
                
                // Complete to Phase 3
                var updateData = new DigitalClientUpdateData
                {
                    InitialDclId = createdClient.DclId,
                    EntryCompletion = true,
                    ProvidedServiceCategory = ProvidedCategoryServiceType.FreeService,
                    NonIssueInvoice = true,
                    ReasonNonIssueType = ReasonNonIssueType.FreeService
                };
                
                // EntryCompletion with a free service and no invoice marks the entry as completed.
                // This is the step the log line below calls Phase 3.
                var updateResult = await digitalClientService.UpdateClient(updateData, userInfo);
                if (result.Check(updateResult).HasErrors) return result;
                
                _out.ShowInfo($"Completed client to Phase 3: DCL ID {createdClient.DclId}");
                // The ID is stored only after both calls have succeeded.
                result.Object = createdClient.DclId;
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }
            
            return result;
        }

        #endregion
    }
}

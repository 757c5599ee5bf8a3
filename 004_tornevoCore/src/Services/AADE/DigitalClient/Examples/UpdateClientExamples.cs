/*
 * Drives the digital client service's UpdateClient through a series of console demonstrations.
 * Each example builds a UserInfo, creates fresh sample clients through CreateSampleClient, sends
 * DigitalClientUpdateData updates and prints the outcome through _out. All examples share the
 * static digitalClientService and _out, and they report back through Result objects that hold
 * service errors and caught exceptions. RunAllExamples calls the eight examples in a fixed order
 * and hands the DCL id made by Example 1 on to Example 3. It stops at the first failing example,
 * except Example 4. In Examples 5 to 8, a negative test passes when UpdateClient returns errors
 * and becomes an error in r when it succeeds.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples;

using API;
using ORM.Model.External.AADE.DCL;
using Validation;

/// <summary>
/// Comprehensive examples demonstrating how to use UpdateClient method
/// </summary>
public class UpdateClientExamples : CommonExamples
{
    /// <summary>
    /// Example 1: Complete business service lifecycle - create, update to WorkInProgress, then complete
    /// </summary>
    public static async Task<Result<long>> Example1_CompleteGarageService()
    {
        // Result<long> carries the DCL id of the client this example creates. RunAllExamples reads
        // it from Object and reuses that id as the target of every validation probe in Example 3,
        // so this example must run first.
        Result<long> r = new();
        _out.ShowWarning("=== await Example 1: Complete Garage Service ===");

        try
        {
            // The same UserInfo is passed both to CreateSampleClient and to UpdateClient, so the
            // sample is created and updated under one user identity and role.
            var userInfo = new UserInfo
            {
                EntityVatNumber = null, // Will use system default
                UserId = "user001",
                Role = "ServiceManager"
            };
            
            //1. Create initial client
            var res_sample = await CreateSampleClient(userInfo);
            // When r.Check on the creation result reports errors, r is returned at once and
            // UpdateClient is never called for this example.
            if(r.Check(res_sample).HasErrors)
                return r;
            long existingDclId = res_sample.Object;
            
            // A creation that reports no errors can still yield a non-positive id. An Object of 0
            // or -1 takes this branch, which adds an explicit error instead of calling
            // UpdateClient with that id.
            if (existingDclId <= 0)
            {
                r.AddError("Failed to create sample client for update example");
                return r;
            }
            
            _out.ShowInfo($"Updating existing client with DCL ID: {existingDclId}");
            // The id is stored before the update runs, so r.Object is already set even when the
            // update below fails and r comes back with errors.
            r.Object = existingDclId;
            
            // Update with completion details
            var updateData = new DigitalClientUpdateData
            {
                InitialDclId = existingDclId,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                InvoiceKind = DCLInvoiceType.Invoice,
                Amount = 150.75m
            };

            // This call passes no tryToSync argument, so the service's default applies. The update
            // fills category, invoice kind and amount on the Garage sample created above.
            var result = await digitalClientService.UpdateClient(updateData, userInfo);
            
            // On failure, the service errors are logged for the console and also passed to r.Check
            // so that they reach the caller, which then stops the whole run after Example 1.
            if (result.HasErrors)
            {
                _out.ShowError("Error updating client:");
                LogErrors(result.Errors);
                r.Check(result);
                return r;
            }

            var updatedClient = result.Object;
            _out.ShowInfo("Client updated successfully:");
            _out.ShowInfo($"  DCL ID: {updatedClient.DclId}");
            _out.ShowInfo($"  Local ID: {updatedClient.LocalRecordId}");
            _out.ShowInfo($"  Previous Phase: {updatedClient.PreviousPhase}");
            _out.ShowInfo($"  Current Phase: {updatedClient.CurrentPhase}");
            _out.ShowInfo($"  AADE Synced: {updatedClient.IsSyncedWithAADE}");
            // UpdatedFields is joined into one comma-separated line. For example, two fields named
            // A and B print as "A, B".
            _out.ShowInfo($"  Updated Fields: {string.Join(", ", updatedClient.UpdatedFields)}");
            _out.ShowInfo($"  Processing Time: {updatedClient.ProcessingDurationMs}ms");
            _out.ShowInfo($"  Message: {updatedClient.Message}");
            
            // The null-conditional makes the comparison false when Warnings is null, so a missing
            // array and an empty one both skip the warnings block.
            if (updatedClient.Warnings?.Length > 0)
            {
                _out.ShowInfo("  Warnings:");
                foreach (var warning in updatedClient.Warnings)
                    _out.ShowInfo($"    - {warning}");
            }
        }
        catch (Exception ex)
        {
            // Exceptions are recorded on r rather than rethrown, so a throw anywhere in the
            // example still comes back to RunAllExamples through the returned Result.
            _out.ShowError($"Exception in Example 1: {ex.Message}");
            r.AddException(ex);
        }

        return r;
    }

    /// <summary>
    /// Example 2: Update client with vehicle return location for rental
    /// </summary>
    public static async Task<Result> Example2_UpdateWithVehicleReturn()
    {
        // Example 2 returns a plain Result. The rental client it creates is used only inside this
        // method and is not handed on to any later example.
        Result r = new();
        _out.ShowWarning("=== await Example 2: Update with Vehicle Return Location ===");

        try
        {
            var userInfo = new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user002",
                Role = "ServiceManager"
            };

            //1. First create a rental client
            var res_sample = await CreateSampleClient(userInfo, serviceType:ClientServiceType.Rental );
            // As in Example 1, a failed Rental sample creation ends the example before any update
            // is attempted.
            if(r.Check(res_sample).HasErrors) return r;
            long existingDclId = res_sample.Object;
            
            if (existingDclId <= 0)
            {
                r.AddError("Failed to create sample client for update example");
                return r;
            }

            // 2. Update with different return location
            var updateData = new DigitalClientUpdateData
            {
                InitialDclId = existingDclId,

                // Only rental service can have return location settings
                InvoiceKind = DCLInvoiceType.RetailReceipt,
                Amount = 85.50m,
                IsDiffVehReturnLocation = true,
                VehicleReturnLocation = "Customer's workplace - 123 Business Park, Athens"
            };

            // The update targets a Rental client and carries no ProvidedServiceCategory. It pairs
            // IsDiffVehReturnLocation set to true with a non-empty VehicleReturnLocation, the same
            // combination Example 7 expects the service to accept.
            var result = await digitalClientService.UpdateClient(updateData, userInfo);
            
            if (result.HasErrors)
            {
                LogErrors(result.Errors);
                _out.ShowError("Error updating client with vehicle return:");
                r.Check(result);
                return r;
            }

            var updatedClient = result.Object;
            _out.ShowInfo("Client updated with vehicle return details:");
            _out.ShowInfo($"  DCL ID: {updatedClient.DclId}");
            _out.ShowInfo($"  Phase Transition: {updatedClient.PreviousPhase} → {updatedClient.CurrentPhase}");
            // The sync flag prints as a tick or a cross. A false value stands for both a failed
            // and a skipped sync, so this line alone cannot tell them apart.
            _out.ShowInfo($"  AADE Sync Status: {(updatedClient.IsSyncedWithAADE ? "✓ Success" : "✗ Failed/Skipped")}");
            // TransactionId falls back to N/A, and a null UpdatedFields counts as zero on the next
            // line, so the summary prints even when the service leaves these unset.
            _out.ShowInfo($"  Transaction ID: {updatedClient.TransactionId ?? "N/A"}");
            _out.ShowInfo($"  Fields Updated: {updatedClient.UpdatedFields?.Length ?? 0}");
        }
        catch (Exception ex)
        {
            _out.ShowError($"Exception in Example 2: {ex.Message}");
            r.AddException(ex);
        }

        return r;
    }

    /// <summary>
    /// Example 3: Handle various validation scenarios
    /// </summary>
    public static async Task<Result> Example3_HandleValidationErrors(long initialId, bool tryToSync = false)
    {
        // In this example r collects only caught exceptions. Each scenario's validation errors are
        // printed but never added to r, so the example returns without errors whether or not the
        // service rejects the data.
        Result r= new();
        _out.ShowWarning("=== await Example 3: Handle Validation Errors ===");

        try
        {
            var userInfo = new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user003"
            };

            _out.ShowInfo("Testing various validation scenarios...");

            // Scenario 1: Invalid DCL ID
            _out.ShowInfo("\nScenario 1: Invalid DCL ID");
            // An id of -1 serves as a known-bad DCL id. The remaining scenarios all use initialId,
            // so they repeatedly target the same record created in Example 1.
            var invalidDclUpdate = new DigitalClientUpdateData
            {
                InitialDclId = -1, // Invalid ID
                Amount = 100.00m
            };

            // tryToSync is passed through to every scenario; RunAllExamples supplies true for it.
            var result1 = await digitalClientService.UpdateClient(invalidDclUpdate, userInfo,tryToSync:tryToSync);
            if (result1.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly caught invalid DCL ID:");
                LogInfo(result1.Errors);
            }

            // Scenario 2: UpdateClient with incomplete data for physical store
            _out.ShowInfo("\nScenario 2: Incomplete completion data");
            // Only InitialDclId is set, so category, invoice kind and amount all reach
            // UpdateClient in their default state.
            var incompleteUpdate = new DigitalClientUpdateData
            {
                InitialDclId = initialId,
                //missing: ProvidedServiceCategory, InvoiceKind, Amount for PhysicalStore
            };

            var result2 = await digitalClientService.UpdateClient(incompleteUpdate, userInfo,tryToSync:tryToSync);
            if (result2.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly caught incomplete completion data:");
                LogErrors(result2.Errors);
            }

            // Scenario 3: Business logic violations
            _out.ShowInfo("\nScenario 3: Business logic validation");
            var logicViolationUpdate = new DigitalClientUpdateData
            {
                InitialDclId = initialId,
                // Both amount and NonIssueInvoice (mutually exclusive)
                Amount = 200.00m,
                NonIssueInvoice = true,           // ❌ Can't have both amount and invoice issue flag
                
                ProvidedServiceCategory = ProvidedCategoryServiceType.Other // ❌ Wrong category for completion
            };

            var result3 = await digitalClientService.UpdateClient(logicViolationUpdate, userInfo,tryToSync:tryToSync);
            if (result3.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly caught business logic violations:");
                LogInfo(result3.Errors);
            }

            // Scenario 4: Invalid date logic (testing internal date validation)
            _out.ShowInfo("\nScenario 4: Date validation");
            // Like Scenario 2, this request sends only InitialDclId. Any errors the service
            // returns for it are printed under the date heading.
            var dateViolationUpdate = new DigitalClientUpdateData
            {
                InitialDclId = initialId
            };

            var result4 = await digitalClientService.UpdateClient(dateViolationUpdate, userInfo,tryToSync:tryToSync);
            if (result4.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly caught date violations:");
                LogInfo(result4.Errors);
            }

            // This line prints whenever no exception occurred, regardless of which scenarios
            // produced errors.
            _out.ShowInfo("\n✓ All validation scenarios completed successfully!");
        }
        catch (Exception ex)
        {
            _out.ShowError($"Exception in Example 3: {ex.Message}");
            r.AddException(ex);
        }

        await Task.FromResult(0);
        return r;
    }

    /// <summary>
    /// Example 4: Batch update operations with different scenarios
    /// </summary>
    public static async Task<Result> Example4_BatchUpdateOperations()
    {
        // Example 4 tolerates individual update failures: they are counted and logged. r carries
        // only sample-creation errors and exceptions, and RunAllExamples continues past this
        // example even when r has errors.
        Result r= new();
        _out.ShowWarning("=== await Example 4: Batch Update Operations ===");

        try
        {
            var userInfo = new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user004",
                Role = "ServiceManager"
            };

            // First, create multiple clients
            var clientDclIds = new List<long>();
            // Three sample clients are created in turn. A creation result with errors aborts the
            // whole example, while a non-positive id is left out without any message, so the list
            // can hold fewer than three ids.
            for (int i = 0; i < 3; i++)
            {
                var res_sample = await CreateSampleClient(userInfo);
                if(r.Check(res_sample).HasErrors)
                    return r;
                long dclId = res_sample.Object;
                
                if (dclId > 0)
                {
                    clientDclIds.Add(dclId);
                }
            }

            _out.ShowInfo($"Created {clientDclIds.Count} sample clients for batch update");
            
            // Now update them with different scenarios
            var successCount = 0;
            var failureCount = 0;
            long totalProcessingTime = 0;
            
            foreach (var dclId in clientDclIds)
            {
                _out.ShowInfo($"\nProcessing DCL ID: {dclId}");
                
                // Each update gets a category from GetRandomServiceCategory and a random amount
                // but no invoice kind. NextDouble returns a value in [0, 1), so the amount lies in
                // [50, 250): a draw of 0.3 gives 0.3 * 200 + 50 = 110.
                var updateData = new DigitalClientUpdateData
                {
                    InitialDclId = dclId,
                    ProvidedServiceCategory = GetRandomServiceCategory(),
                    Amount = (decimal)(Random.Shared.NextDouble() * 200 + 50) // Random amount 50-250
                };

                // Mix of sync and async updates
                var shouldSync = clientDclIds.IndexOf(dclId) % 2 == 0;
                
                // shouldSync alternates by position. For three distinct ids, IndexOf gives 0, 1
                // and 2, so the first and third updates request AADE sync and the second does not.
                // IndexOf returns the first match, so this pattern holds only while the ids
                // differ.
                _out.ShowInfo($"  Update with AADE sync: {shouldSync}");
                var result = await digitalClientService.UpdateClient(updateData, userInfo, tryToSync: shouldSync);
                
                if (result.HasErrors)
                {
                    // Failures are only counted and logged here, never added to r.
                    failureCount++;
                    _out.ShowError($"  ✗ Update failed:");
                    LogErrors(result.Errors);
                }
                else
                {
                    successCount++;
                    var updateResult = result.Object;
                    // Only successful updates add their duration, which keeps the total consistent
                    // with the average below, since it divides by successCount.
                    totalProcessingTime += updateResult.ProcessingDurationMs;
                    
                    _out.ShowInfo($"  ✓ Update successful:");
                    _out.ShowInfo($"    Phase: {updateResult.PreviousPhase} → {updateResult.CurrentPhase}");
                    _out.ShowInfo($"    AADE Sync: {updateResult.IsSyncedWithAADE}");
                    _out.ShowInfo($"    Processing: {updateResult.ProcessingDurationMs}ms");
                    _out.ShowInfo($"    Updated Fields: {updateResult.UpdatedFields?.Length ?? 0}");
                }
            }
            
            // Summary
            _out.ShowInfo($"\n=== Batch Update Summary ===");
            _out.ShowInfo($"Total Clients: {clientDclIds.Count}");
            _out.ShowInfo($"Successful Updates: {successCount}");
            _out.ShowInfo($"Failed Updates: {failureCount}");
            // The average uses long integer division and prints 0 when nothing succeeded. For
            // example, 3 successes totalling 100 ms print 33ms.
            _out.ShowInfo($"Average Processing Time: {(successCount > 0 ? totalProcessingTime / successCount : 0)}ms");
            // The rate is computed in double and formatted to one decimal, and an empty id list
            // gives 0. For example, 2 successes out of 3 ids give 66.666… and print 66.7%.
            _out.ShowInfo($"Success Rate: {(clientDclIds.Count > 0 ? (successCount * 100.0 / clientDclIds.Count):0):F1}%");
            
            if (failureCount > 0)
            {
                _out.ShowInfo("Note: Some updates failed - check validation rules and data integrity");
            }
        }
        catch (Exception ex)
        {
            _out.ShowError($"Exception in Example 4: {ex.Message}");
            r.AddException(ex);
        }

        return r;
    }

    /// <summary>
    /// Example 5: Service type specific validation scenarios
    /// </summary>
    public static async Task<Result> Example5_ServiceTypeSpecificValidation(bool tryToSync)
    {
        // Example 5 checks rules tied to the sample's ClientServiceType. Each negative case must
        // come back with errors; if one succeeds, an error is added to r and the example ends.
        Result r= new();
        _out.ShowWarning("=== await Example 5: Service Type Specific Validation ===");

        try
        {
            var userInfo = new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user005",
                Role = "ServiceManager"
            };

            //Test Rental service type validation
            _out.ShowInfo("\n--- Test 1: Rental Service Type Validation ---");
            var rentalSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Rental);
            if (r.Check(rentalSample).HasErrors)
                return r;
            
            var rentalUpdateWithCategory = new DigitalClientUpdateData
            {
                InitialDclId = rentalSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts, // ❌ Should fail for rental
                Amount = 100.00m,
                InvoiceKind = DCLInvoiceType.Invoice
            };

            // If UpdateClient accepts the rental update, r gets an explicit error and is returned,
            // and RunAllExamples treats that as a reason to stop the run.
            var rentalResult = await digitalClientService.UpdateClient(rentalUpdateWithCategory, userInfo, tryToSync:tryToSync);
            if (rentalResult.HasErrors)
            {
                _out.ShowInfo("✓ Rental validation correctly rejected providedServiceCategory:");
                LogInfo(rentalResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Rental validation should have failed when providedServiceCategory is provided");
                r.AddError("Rental validation failed to catch invalid providedServiceCategory");
                return r;
            }

            // Test ParkingCarWash service type validation (providedServiceCategory required)
            _out.ShowInfo("\n--- Test 2: Parking/CarWash Service Type Validation ---");
            // CreateSampleClient adds no service-specific fields for ParkingCarWash, so this
            // sample carries only the plate, branch and comment.
            var parkingSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.ParkingCarWash);
            if (r.Check(parkingSample).HasErrors)
                return r;
            
            var parkingUpdateWithoutCategory = new DigitalClientUpdateData
            {
                InitialDclId = parkingSample.Object,
                Amount = 50.00m,
                InvoiceKind = DCLInvoiceType.RetailReceipt // ❌ Should fail - providedServiceCategory required
            };

            var parkingResult = await digitalClientService.UpdateClient(parkingUpdateWithoutCategory, userInfo, tryToSync: tryToSync);
            if (parkingResult.HasErrors)
            {
                _out.ShowInfo("✓ Parking/CarWash validation correctly required providedServiceCategory:");
                LogInfo(parkingResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Parking/CarWash validation should have failed without providedServiceCategory");
                r.AddError("Parking/CarWash validation failed to catch missing providedServiceCategory");
                return r;
            }

            // Test Garage service type validation (providedServiceCategory required)
            _out.ShowInfo("\n--- Test 3: Garage Service Type Validation ---");

            // The Garage sample created here is reused by Test 4. The same record first receives
            // an update without a category, which must fail, and then a valid update with
            // WorkWithParts.
            var garageSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Garage);
            if (r.Check(garageSample).HasErrors)
                return r;
            
            var garageUpdateWithoutCategory = new DigitalClientUpdateData
            {
                InitialDclId = garageSample.Object,
                Amount = 150.00m,
                InvoiceKind = DCLInvoiceType.Invoice
            };

            var garageResult = await digitalClientService.UpdateClient(garageUpdateWithoutCategory, userInfo, tryToSync: tryToSync);
            if (garageResult.HasErrors)
            {
                _out.ShowInfo("✓ Garage validation correctly required providedServiceCategory:");
                LogErrors(garageResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Garage validation should have failed without providedServiceCategory");
                r.AddError("Garage validation failed to catch missing providedServiceCategory");
                return r;
            }

            // Test valid service type with Garage providedServiceCategory
            _out.ShowInfo("\n--- Test 4: Valid Garage Service Category ---");
            var validGarageUpdate = new DigitalClientUpdateData
            {
                InitialDclId = garageSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts, // ✅ Valid for ServiceManager+Garage
                Amount = 150.00m,
                InvoiceKind = DCLInvoiceType.Invoice
            };

            // This positive case must succeed. Its errors are folded into r and end the example,
            // the reverse of the three negative cases above.
            var validGarageResult = await digitalClientService.UpdateClient(validGarageUpdate, userInfo, tryToSync: tryToSync);
            if (validGarageResult.HasErrors)
            {
                _out.ShowError("✗ Valid garage update failed:");
                LogErrors(validGarageResult.Errors);
                r.Check(validGarageResult)    ;
                return r;
            }
            else
            {
                _out.ShowInfo("✓ Valid garage update with providedServiceCategory succeeded");
            }
            
            _out.ShowInfo("\n✓ Service type validation tests completed!");
        }
        catch (Exception ex)
        {
            _out.ShowError($"Exception in Example 5: {ex.Message}");
            r.AddException(ex);
        }

        return r;
    }
    
    /// <summary>
    /// Example 6: Comprehensive invoice and amount validation scenarios
    /// </summary>
    public static async Task<Result> Example6_InvoiceValidationScenarios(bool tryToSync)
    {
        // Example 6 exercises invoice and amount rules. It creates a new sample of
        // CreateSampleClient's default Garage type for every case except Test 4, which updates one
        // record repeatedly.
        Result r = new();
        _out.ShowWarning("=== await Example 6: Invoice Logic Validation ===");

        try
        {
            var userInfo = new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user006",
                Role = "ServiceManager"
            };

            // Test 1: Amount + NonIssueInvoice mutual exclusion
            _out.ShowInfo("\n--- Test 1: Amount + NonIssueInvoice Mutual Exclusion ---");
            var mutualExclusionSample = await CreateSampleClient(userInfo);
            if (r.Check(mutualExclusionSample).HasErrors)
                return r;
        
            var mutualExclusionUpdate = new DigitalClientUpdateData
            {
                InitialDclId = mutualExclusionSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                Amount = 100.00m ,
                InvoiceKind = DCLInvoiceType.Invoice,
                NonIssueInvoice = true, // ❌ Conflict with amount
                ReasonNonIssueType = ReasonNonIssueType.FreeService

            };

            // This test passes only when the service returns errors. The request also carries a
            // reason and an invoice kind, so the combination under test is Amount together with
            // NonIssueInvoice.
            var mutualResult = await digitalClientService.UpdateClient(mutualExclusionUpdate, userInfo, tryToSync: tryToSync);
            if (mutualResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly caught amount + nonIssueInvoice conflict:");
                LogInfo(mutualResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed with amount + nonIssueInvoice conflict");
                r.AddError("Failed to catch mutually exclusive amount and nonIssueInvoice");
                return r;
            }

            // Test 2: NonIssueInvoice requires reasonNonIssueType
            _out.ShowInfo("\n--- Test 2: NonIssueInvoice Without Reason ---");
            var noReasonSample = await CreateSampleClient(userInfo);
            if (r.Check(noReasonSample).HasErrors)
                return r;
            
            // No Amount or InvoiceKind is set, which leaves NonIssueInvoice as the only invoice
            // field and without a ReasonNonIssueType.
            var noReasonUpdate = new DigitalClientUpdateData
            {
                InitialDclId = noReasonSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                NonIssueInvoice = true, // ❌ Missing required reasonNonIssueType
            };

            var noReasonResult = await digitalClientService.UpdateClient(noReasonUpdate, userInfo, tryToSync: tryToSync);
            if (noReasonResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly required reasonNonIssueType:");
                LogInfo(noReasonResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed without reasonNonIssueType");
                r.AddError("Failed to require reasonNonIssueType with nonIssueInvoice");
                return r;
            }

            // Test 3: Valid reasonNonIssueType scenarios
            _out.ShowInfo("\n--- Test 3: Valid ReasonNonIssueType Values ---");
            // Each of these three reasons is tried against its own newly created record inside the
            // loop below.
            var reasonValues = new[]
            {
                ReasonNonIssueType.FreeService,
                ReasonNonIssueType.OwnUse,
                ReasonNonIssueType.WarrantyCompensation
            };

            foreach (var reasonType in reasonValues)
            {
                var reasonSample = await CreateSampleClient(userInfo);
                // A failed sample creation skips that reason with continue instead of returning,
                // unlike every other sample check in this method.
                if (r.Check(reasonSample).HasErrors)
                {
                    continue;
                }

                // These positive cases pair NonIssueInvoice with the FreeService category and no
                // amount. Any rejection ends the example with the service errors passed to r.
                var reasonUpdate = new DigitalClientUpdateData
                {
                    InitialDclId = reasonSample.Object,
                    ProvidedServiceCategory = ProvidedCategoryServiceType.FreeService,
                    NonIssueInvoice = true,
                    ReasonNonIssueType = reasonType
                };
                
                var reasonResult =
                    await digitalClientService.UpdateClient(reasonUpdate, userInfo, tryToSync: tryToSync);
                if (reasonResult.HasErrors)
                {
                    _out.ShowError($"✗ Valid reasonNonIssueType {reasonType} failed:");
                    LogErrors(reasonResult.Errors);
                    r.Check(reasonResult);
                    return r;
                }
                else
                {
                    _out.ShowInfo($"✓ ReasonNonIssueType {reasonType} accepted");
                }
            }

            // Test 4: Valid invoiceKind scenarios
            _out.ShowInfo("\n--- Test 4: Invoice Kind Validation ---");
            // One sample is shared by all three invoice kinds, so the record receives three
            // consecutive updates, and each one must be accepted.
            var invoiceKindSample = await CreateSampleClient(userInfo);
            if (r.Check(invoiceKindSample).HasErrors)
                return r;

            var validInvoiceKinds = new[]
            {
                DCLInvoiceType.RetailReceipt,
                DCLInvoiceType.Invoice,
                DCLInvoiceType.ReceiptFromFiscalDevice
            };

            foreach (var invoiceKind in validInvoiceKinds)
            {
                var invoiceUpdate = new DigitalClientUpdateData
                {
                    InitialDclId = invoiceKindSample.Object,
                    ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                    Amount = 100.00m,
                    InvoiceKind = invoiceKind
                };

                var invoiceResult = await digitalClientService.UpdateClient(invoiceUpdate, userInfo, tryToSync: tryToSync);
                if (invoiceResult.HasErrors)
                {
                    _out.ShowError($"✗ Valid invoiceKind {invoiceKind} failed:");
                    LogErrors(invoiceResult.Errors);
                    r.Check(invoiceResult);
                    return r;
                }
                else
                {
                    _out.ShowInfo($"✓ InvoiceKind {invoiceKind} accepted");
                }
            }

            _out.ShowInfo("\n✓ Invoice validation tests completed!");
        }
        catch (Exception ex)
        {
            _out.ShowError($"Exception in Example 6: {ex.Message}");
            r.AddException(ex);
        }

        return r;
    }
    
    /// <summary>
    /// Example 7: Vehicle return location validation for rental services
    /// </summary>
    public static async Task<Result> Example7_VehicleReturnLocationValidation(bool tryToSync = false)
    {
        // Example 7 tests how IsDiffVehReturnLocation pairs with VehicleReturnLocation and that
        // these fields are limited to Rental clients. RunAllExamples calls it without arguments,
        // so tryToSync stays false.
        Result r = new();
        _out.ShowWarning("=== await Example 7: Vehicle Return Location Validation ===");

        try
        {
            var userInfo = new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user007",
                Role = "ServiceManager"
            };
            
            // Test 1: isDiffVehReturnLocation=true without vehicleReturnLocation
            _out.ShowInfo("\n--- Test 1: Missing Vehicle Return Location ---");
            var rentalSample1 = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Rental);
            if (r.Check(rentalSample1).HasErrors)
                return r;
            
            var missingLocationUpdate = new DigitalClientUpdateData
            {
                InitialDclId = rentalSample1.Object,
                Amount = 200.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                IsDiffVehReturnLocation = true, // ❌ Missing required vehicleReturnLocation
            };

            var missingLocationResult = await digitalClientService.UpdateClient(missingLocationUpdate, userInfo, tryToSync: tryToSync);
            if (missingLocationResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly required vehicleReturnLocation:");
                LogInfo(missingLocationResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed without vehicleReturnLocation");
                r.AddError("Failed to require vehicleReturnLocation when isDiffVehReturnLocation=true");
                return r;
            }

            // Test 2: vehicleReturnLocation provided but isDiffVehReturnLocation=false
            _out.ShowInfo("\n--- Test 2: Vehicle Return Location Without Flag ---");
            // A second Rental sample is created so that this case runs against its own record
            // rather than the one from Test 1.
            var rentalSample2 = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Rental);
            if (r.Check(rentalSample2).HasErrors)
                return r;

            var locationWithoutFlagUpdate = new DigitalClientUpdateData
            {
                InitialDclId = rentalSample2.Object,
                Amount = 200.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                IsDiffVehReturnLocation = false, // ❌ Should be true when providing location
                VehicleReturnLocation = "Some location" // ❌ Location provided but flag is false
            };

            var locationWithoutFlagResult = await digitalClientService.UpdateClient(locationWithoutFlagUpdate, userInfo, tryToSync: tryToSync);
            if (locationWithoutFlagResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly rejected vehicleReturnLocation without flag:");
                LogInfo(locationWithoutFlagResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed with vehicleReturnLocation but isDiffVehReturnLocation=false");
                r.AddError("Failed to reject vehicleReturnLocation without isDiffVehReturnLocation=true");
                return r;
            }

            //Test 3: Vehicle return fields on non-rental service
            _out.ShowInfo("\n--- Test 3: Vehicle Return Fields on Non-Rental Service ---");
            // This non-rental case uses a ParkingCarWash sample held in garageSample. It sets a
            // category, which Example 5 expects that type to require, alongside the
            // return-location fields.
            var garageSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.ParkingCarWash);
            if (r.Check(garageSample).HasErrors)
                return r;

            var nonRentalReturnUpdate = new DigitalClientUpdateData
            {
                InitialDclId = garageSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                Amount = 150.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                IsDiffVehReturnLocation = true, // ❌ Not allowed for non-rental services
                VehicleReturnLocation = "Garage location"
            };

            var nonRentalResult = await digitalClientService.UpdateClient(nonRentalReturnUpdate, userInfo, tryToSync: tryToSync);
            if (nonRentalResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly rejected vehicle return fields on Garage service:");
                LogInfo(nonRentalResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed with vehicle return fields on non-Rental service");
                r.AddError("Failed to reject vehicle return fields on non-Rental service type");
                return r;
            }

            // Test 4: Valid rental with proper vehicle return location
            _out.ShowInfo("\n--- Test 4: Valid Vehicle Return for Rental ---");

            var validRentalSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Rental);
            if (r.Check(validRentalSample).HasErrors)
                return r;

            var validReturnUpdate = new DigitalClientUpdateData
            {
                InitialDclId = validRentalSample.Object,
                Amount = 250.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                IsDiffVehReturnLocation = true, // ✅ Correct flag
                VehicleReturnLocation = "Customer's office - 456 Business District, Athens" // ✅ Location provided
            };

            // Unlike the other positive cases in this file, a failure here is passed to r.Check
            // but does not return early. The completion line still prints, and r is returned
            // afterwards.
            var validReturnResult = await digitalClientService.UpdateClient(validReturnUpdate, userInfo, tryToSync: tryToSync);
            if (validReturnResult.HasErrors)
            {
                _out.ShowError("✗ Valid vehicle return scenario failed:");
                LogErrors(validReturnResult.Errors);
                r.Check(validReturnResult);
            }
            else
            {
                _out.ShowInfo("✓ Valid vehicle return location scenario succeeded");
                var updateResult = validReturnResult.Object;
                // The printed location and flag are read back from the request object, not from
                // the update result.
                _out.ShowInfo($"  Location: {validReturnUpdate.VehicleReturnLocation}");
                _out.ShowInfo($"  Different location flag: {validReturnUpdate.IsDiffVehReturnLocation}");
            }
            
            _out.ShowInfo("\n✓ Vehicle return location validation tests completed!");
        }
        catch (Exception ex)
        {
            _out.ShowError($"Exception in Example 7: {ex.Message}");
            r.AddException(ex);
        }

        return r;
    }


   
    /// <summary>
    /// Example 8: Off-site service validation (cooperating entities and same entity different facilities)
    /// </summary>
    public static async Task<Result> Example8_OffSiteServiceValidation(bool tryToSync = false)
    {
        // Example 8 covers off-site service fields, each case on a new Garage sample. The tests
        // expect MovementToCooperatingEntityFacility to need CooperatingVatNumber and
        // MovementToSameEntityFacility to need OtherBranch. Called from RunAllExamples, it runs
        // with tryToSync false.
        Result r = new();
        _out.ShowWarning("=== await Example 8: Off-site Service Validation ===");

        try
        {
            var userInfo = new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user008",
                Role = "ServiceManager"
            };

            //Test 1: Cooperating entity without VAT number
            _out.ShowInfo("\n--- Test 1: Cooperating Entity Without VAT Number ---");
            var cooperatingSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Garage);
            if (r.Check(cooperatingSample).HasErrors)
                return r;

            var missingCooperatingVatUpdate = new DigitalClientUpdateData
            {
                InitialDclId = cooperatingSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                Amount = 180.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                OffSiteProvidedService = OffSiteProvidedServiceType.MovementToCooperatingEntityFacility, // ✅ Service type = 1
            };

            var missingCooperatingResult = await digitalClientService.UpdateClient(missingCooperatingVatUpdate, userInfo, tryToSync: tryToSync);
            if (missingCooperatingResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly required cooperatingVatNumber:");
                LogInfo(missingCooperatingResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed without cooperatingVatNumber");
                r.AddError("Failed to require cooperatingVatNumber for offSiteProvidedService=1");
                return r;
            }

            // Test 2: Same entity different facility without otherBranch
            _out.ShowInfo("\n--- Test 2: Same Entity Movement Without Branch Number ---");
            var sameFacilitySample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Garage);
            if (r.Check(sameFacilitySample).HasErrors)
                return r;
            
            var missingBranchUpdate = new DigitalClientUpdateData
            {
                InitialDclId = sameFacilitySample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                Amount = 160.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                OffSiteProvidedService = OffSiteProvidedServiceType.MovementToSameEntityFacility, // ✅ Service type = 2
            };

            var missingBranchResult = await digitalClientService.UpdateClient(missingBranchUpdate, userInfo, tryToSync: tryToSync);
            if (missingBranchResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly required otherBranch:");
                LogInfo(missingBranchResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed without otherBranch");
                r.AddError("Failed to require otherBranch for offSiteProvidedService=2");
                return r;
            }

            // Test 3: Invalid combination - cooperating entity with branch number
            _out.ShowInfo("\n--- Test 3: Invalid Field Combination ---");
            var invalidCombinationSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Garage);
            if (r.Check(invalidCombinationSample).HasErrors)
                return r;

            // This case supplies the branch that its movement type takes, plus a VAT number, so
            // the extra CooperatingVatNumber is the field the test expects to be rejected.
            var invalidCombinationUpdate = new DigitalClientUpdateData
            {
                InitialDclId = invalidCombinationSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                Amount = 140.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                OffSiteProvidedService = OffSiteProvidedServiceType.MovementToSameEntityFacility, // Service type = 2
                CooperatingVatNumber = "123456789", // ❌ Not allowed for same entity
                OtherBranch = 3 // ✅ This one is correct for type 2
            };

            var invalidCombinationResult = await digitalClientService.UpdateClient(invalidCombinationUpdate, userInfo, tryToSync: tryToSync);
            if (invalidCombinationResult.HasErrors)
            {
                _out.ShowInfo("✓ Validation correctly rejected invalid field combination:");
                LogInfo(invalidCombinationResult.Errors);
            }
            else
            {
                _out.ShowError("✗ Should have failed with invalid field combination");
                r.AddError("Failed to reject cooperatingVatNumber with same entity movement");
                return r;
            }

            // Test 4: Valid cooperating entity scenario
            _out.ShowInfo("\n--- Test 4: Valid Cooperating Entity Scenario ---");
            var validCooperatingSample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Garage);
            if (r.Check(validCooperatingSample).HasErrors)
                return r;
            var validCooperatingUpdate = new DigitalClientUpdateData
            {
                InitialDclId = validCooperatingSample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                Amount = 200.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                OffSiteProvidedService = OffSiteProvidedServiceType.MovementToCooperatingEntityFacility, // ✅ Service type = 1
                CooperatingVatNumber = "987654321", // ✅ Required and provided
                
            };

            // Positive cases return as soon as the service rejects them, with the errors passed to
            // r through Check.
            var validCooperatingResult = await digitalClientService.UpdateClient(validCooperatingUpdate, userInfo, tryToSync: tryToSync);
            if (validCooperatingResult.HasErrors)
            {
                _out.ShowError("✗ Valid cooperating entity scenario failed:");
                LogErrors(validCooperatingResult.Errors);
                r.Check(validCooperatingResult);
                return r;
            }
            else
            {
                _out.ShowInfo("✓ Valid cooperating entity scenario succeeded");
                _out.ShowInfo($"  Cooperating VAT: {validCooperatingUpdate.CooperatingVatNumber}");
            }
            
            // Test 5: Valid same entity different facility scenario
            _out.ShowInfo("\n--- Test 5: Valid Same Entity Facility Scenario ---");
            var validSameFacilitySample = await CreateSampleClient(userInfo, serviceType: ClientServiceType.Garage);
            if (r.Check(validSameFacilitySample).HasErrors)
                return r;

            var validSameFacilityUpdate = new DigitalClientUpdateData
            {
                InitialDclId = validSameFacilitySample.Object,
                ProvidedServiceCategory = ProvidedCategoryServiceType.WorkWithParts,
                Amount = 175.00m,
                InvoiceKind = DCLInvoiceType.Invoice,
                OffSiteProvidedService = OffSiteProvidedServiceType.MovementToSameEntityFacility, // ✅ Service type = 2
                OtherBranch = 5 // ✅ Required for this service type
            };

            var validSameFacilityResult = await digitalClientService.UpdateClient(validSameFacilityUpdate, userInfo, tryToSync: tryToSync);
            if (validSameFacilityResult.HasErrors)
            {
                _out.ShowError("✗ Valid same entity facility scenario failed:");
                LogErrors(validSameFacilityResult.Errors);
                r.Check(validSameFacilityResult);
                return r;
            }
            else
            {
                _out.ShowInfo("✓ Valid same entity facility scenario succeeded");
                _out.ShowInfo($"  Other branch: {validSameFacilityUpdate.OtherBranch}");
            }

            _out.ShowInfo("\n✓ Off-site service validation tests completed!");
        }
        catch (Exception ex)
        {
            _out.ShowError($"Exception in Example 8: {ex.Message}");
           r.AddException(ex);
        }

        return r;
    }

     /// <summary>
    /// Run all UpdateClient examples
    /// </summary>
    public static async Task<Result> RunAllExamples()
    {
        // The same flag is passed to Examples 3, 5 and 6 only. Examples 1 and 2 use the service
        // default, Example 4 alternates per client, and Examples 7 and 8 take their default of
        // false.
        bool tryToSyncValidate = true; // keep it true
        
        Result r = new();
        _out.ShowWarning("=== Digital Client UpdateClient Examples ===\n");

        try
        {
            if (digitalClientService == null)
                digitalClientService = digitalClientService;
            // Every example calls through digitalClientService, so a null service ends the run
            // here, before any example or sample creation starts.
            if(digitalClientService == null)
            {
                _out.ShowError("digitalClientService is not initialized. Please set it before running examples.");
                r.AddError("Service not initialized");
                return r;

            }

            // Run examples
            var example1Result = await Example1_CompleteGarageService();
            // Example 1 is a hard prerequisite because its id feeds Example 3. Any failure stops
            // the run, with its result merged into r.
            if (example1Result.HasErrors)
            {
                r.Merge(example1Result);
                _out.ShowError("Example 1 failed, stopping execution");
                return r;
            }

            // The id created and updated in Example 1 becomes the target of Example 3's validation
            // probes.
            long existingId = example1Result.Object;

            var example2Result = await Example2_UpdateWithVehicleReturn();
            // A failed Example 2 also ends the run; its errors are logged and merged into r.
            if (example2Result.HasErrors)
            {
                LogErrors(example2Result.Errors);
                r.Merge(example2Result);
                return r;
            }
            
            // Continue with other examples based on current state
            var example3Result = await Example3_HandleValidationErrors(existingId, tryToSyncValidate);
            if (example3Result.HasErrors)
            {
                r.Merge(example3Result);
                LogErrors(example3Result.Errors);
                return r;
            }

            // Example 4 is the only example whose failure does not stop the run. Its errors are
            // merged into r, and execution moves on to Example 5.
            var example4Result = await Example4_BatchUpdateOperations();
            if (example4Result.HasErrors)
            {
                r.Merge(example4Result);
                LogErrors(example4Result.Errors);
                _out.ShowError("Example 4 failed, but continuing...");
            }

            // From here on, each result goes through r.Check, and the first one that reports
            // errors ends the run.
            var example5Result = await Example5_ServiceTypeSpecificValidation(tryToSyncValidate);
            if (r.Check(example5Result).HasErrors)
            {
                LogErrors(example5Result.Errors);
                _out.ShowError("Example 5 failed, stopping execution");
                return r;
            }

            var example6Result = await Example6_InvoiceValidationScenarios(tryToSyncValidate);
            if (r.Check(example6Result).HasErrors)
            {
                LogErrors(example6Result.Errors);
                _out.ShowError("example6Result  failed, stopping execution");
                return r;
            }

            // Examples 7 and 8 are called without arguments, so they run with tryToSync false,
            // unlike Examples 5 and 6.
            var example7Result = await Example7_VehicleReturnLocationValidation();
            if(r.Check(example7Result).HasErrors)
            {
                LogErrors(example7Result.Errors);
                _out.ShowError("example7Result failed, stopping execution");
                return r;
            }

            var example8Result = await Example8_OffSiteServiceValidation();
            if(r.Check(example8Result).HasErrors)
            {
                LogErrors(example8Result.Errors);
                _out.ShowError("example8Result failed, stopping execution");
                return r;
            }
            

            _out.ShowInfo("\n=== All UpdateClient examples completed! ===");
            
            // The closing message depends on whether r holds errors that did not stop the run.
            if (r.HasErrors)
            {
                _out.ShowInfo("Some examples encountered errors - check the output above for details.");
            }
            else
            {
                _out.ShowInfo("All examples executed successfully!");
            }
        }
        catch (Exception ex)
        {
            // Only exceptions thrown outside the examples land here, because each example catches
            // and records its own.
            _out.ShowError($"Example execution failed: {ex.Message}");
            _out.ShowError($"Stack trace: {ex.StackTrace}");
            r.AddException(ex);
        }
        
        return r;
    }

    // Helper methods

    private static async Task<Result<long>> CreateSampleClient(UserInfo userInfo,
        int? invoiceCode = null, bool domestic = true, ClientServiceType serviceType = ClientServiceType.Garage)
    {
        // CreateSampleClient builds the minimal create request for a service type, calls
        // CreateClient and returns only the new record's DclId. Every example obtains the records
        // it updates through this method.
        Result<long> result = new();
        try
        {
            // The branch is the user's first accessible branch, or 1 when AccessibleBranches is
            // null. The comment embeds the service type and the local time to the minute.
            var clientData = new DigitalClientCreateData
            {
                ClientServiceType = serviceType,
                Branch = userInfo.AccessibleBranches?.FirstOrDefault() ?? 1,
                Comments = $"Sample {serviceType} client for validation tests - {DateTime.Now:yyyy-MM-dd HH:mm}"
            };

            // Add vehicle information based on country
            if (domestic)
            {
                // Domestic samples get only a domestic plate. Foreign samples instead get a
                // foreign plate plus the Car category.
                clientData.VehicleRegistrationNumber = GenerateRandomPlateNumber(true);
            }
            else
            {
                clientData.ForeignVehicleRegistrationNumber = GenerateRandomPlateNumber(false);
                clientData.VehicleCategory = VehicleCategoryEnum.Car;
            }

            // Add service-specific data
            switch (serviceType)
            {
                // Only Rental and Garage add fields here. Rental always sets the Rental movement
                // purpose, and both types add a brand only for foreign vehicles. ParkingCarWash
                // and any other type leave the switch with nothing added.
                case ClientServiceType.Rental:
                    clientData.VehicleMovementPurpose = VehicleMovementPurposeType.Rental;
                    if (!domestic)
                    {
                        clientData.VehicleFactory = GetRandomVehicleBrand();
                    }

                    break;

                case ClientServiceType.Garage:
                    if (!domestic)
                    {
                        clientData.VehicleFactory = GetRandomVehicleBrand();
                    }

                    break;
            }
            
            // The create call uses the same UserInfo as the later update. A create result with
            // errors is returned before Object is read, so DclId is taken only from a response
            // without errors.
            var res_create = await digitalClientService.CreateClient(clientData, userInfo);
            if(result.Check(res_create).HasErrors)
                return result;
            // Only the DclId of the create response is kept. Examples 1, 2 and 4 then check that
            // it is positive before updating, while Examples 5 to 8 use it directly.
            result.Object = res_create.Object.DclId;

        }
        catch (Exception ex)
        {
            // An exception from building the request or from CreateClient is recorded on the
            // result, which callers receive through their Check on it.
            result.AddException(ex);
        }

        return result;
    }
}

/*
 * Runs a scripted tour that links completed digital client records to invoices or receipts,
 * queries those links and sends deliberately incomplete data, printing progress through _out.
 * RunAllExamples searches synced records and sorts them by Code. Before each example it calls
 * GetCompletedRecord, which sends a completion update to the next record above the last code used,
 * so each example receives a different code. Examples 9 to 11 look a record up by code, require it
 * to have reached Phase3 and to hold an IdDcl, then call CorrelateWithInvoice. Example 12 only
 * queries. Every example returns a Result and stores any exception on it instead of rethrowing.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Models;
using tornevo.Core.Services.AADE.DigitalClient.Validation;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples
{
    /// <summary>
    /// Examples demonstrating Phase 4 ClientCorrelations operations
    /// </summary>
    public class ClientCorrelationExamples : CommonExamples
    {
        /// <summary>
        /// Example 9: Correlate with MARK Invoice
        /// </summary>
        public static async Task<Result> Example9_CorrelateWithMARKInvoice(int localCode, Invoice invoice)
        {
            // Collects the outcome of this example; every early exit returns it, and
            // RunAllExamples stops the whole sequence when r.Check on it shows errors.
            Result r = new Result();

            try
            {
                _out.ShowInfo("=== Example 9: Correlate with MARK Invoice ===");

                // Find local record
                var res_record = digitalClientService.GetClientByCode<DigitalClientUpdate>(localCode, userInfo);
                // This method declares no userInfo of its own, so the lookup runs as the
                // class-level one, and the record is requested as a DigitalClientUpdate.
                if (res_record.HasErrors)
                {
                    _out.ShowError($"Failed to find local record {localCode}:");
                    LogErrors(res_record.Errors);
                    r.Check(res_record);
                    return r;
                }

                var record = res_record.Object;

                // Enum values are compared by their order, so Phase3 and any phase declared after
                // it pass; a record in an earlier phase ends the example with an error before
                // anything is sent.
                if (record.CurrentPhase < WorkflowPhase.Phase3)
                {
                    string errorMsg = $"Record {localCode} is not completed (Phase: {record.CurrentPhase}). " +
                                    "Only Phase 3 completed records can be correlated.";
                    _out.ShowError(errorMsg);
                    r.AddError(errorMsg);
                    return r;
                }

                // IdDcl is nullable; without a value there is no ID to put in the correlation, so
                // the example stops here instead of reading .Value and throwing.
                if (!record.IdDcl.HasValue)
                {
                    string errorMsg = $"Record {localCode} has no AADE DCL ID. Cannot correlate.";
                    _out.ShowError(errorMsg);
                    r.AddError(errorMsg);
                    return r;
                }

                _out.ShowInfo($"Found completed record: DCL ID {record.IdDcl}, " +
                             $"Vehicle: {record.VehicleRegistrationNumber}, " +
                             $"Service: {record.ClientServiceType}");

                // Create correlation data for MARK invoice
                var correlationData = new DigitalClientCorrelationData
                {
                    Mark = 1234567890123, // Example MARK number
                    CorrelatedDCLIds = record.IdDcl.Value
                };

                _out.ShowInfo($"Correlating DCL {record.IdDcl} with MARK {correlationData.Mark}...");

                // Perform correlation
                var result = await digitalClientService.CorrelateWithInvoice(
                    correlationData, invoice, userInfo, tryToSync: true);

                // A failed correlation is logged in full and ends the example; on success
                // result.Object carries the details printed below.
                if (result.HasErrors)
                {
                    _out.ShowError("Correlation failed:");
                    LogErrors(result.Errors);
                    r.Check(result);
                    return r;
                }

                var correlation = result.Object;

                _out.ShowInfo("Correlation successful:");
                _out.ShowInfo($"  AADE Correlation ID: {correlation.CorrelateId}");
                _out.ShowInfo($"  Invoice Reference: {correlation.InvoiceReference}");
                _out.ShowInfo($"  Correlated Records: {correlation.CorrelatedRecordCount}");
                // The custom format prints the date and a 24-hour time to the second, so a
                // correlation at 2:30:15 PM shows 14:30:15.
                _out.ShowInfo($"  Correlation Time: {correlation.CorrelationDateTime:yyyy-MM-dd HH:mm:ss}");
                _out.ShowInfo($"  Message: {correlation.Message}");
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the awaited correlation is stored on r and
                // printed, and the method still returns normally.
                r.AddException(ex);
                _out.ShowError($"Example 9 failed: {ex.Message}");
            }

            return r;
        }

        /// <summary>
        /// Example 10: Correlate with FIM Receipt
        /// </summary>
        public static async Task<Result> Example10_CorrelateWithFIMReceipt(int code, Invoice invoice)
        {
            Result r = new Result();

            try
            {
                _out.ShowInfo("=== Example 10: Correlate with FIM Receipt ===");

                // This local userInfo hides the class-level one inside this method, so the lookup
                // and the correlation both run as this user, with no entity VAT number.
                var userInfo = new UserInfo
                {
                    EntityVatNumber = null,
                    UserId = "user005"
                };

                // Search for completed records ready for correlation
                // Find multiple records for consolidated correlation
                var localCodes = new[] { code }; // Example local codes

                // Gathers the DCL ID of every record that passes all three checks; a record that
                // fails a check is skipped with a warning instead of ending the example.
                var dclIds = new List<long>();

                // With one code in localCodes the loop runs once, but the same checks filter a
                // longer list: codes whose records are missing, in an earlier phase or without an
                // IdDcl are dropped, and the rest are correlated together in one call.
                foreach (var localCode in localCodes)
                {
                    var res_record = digitalClientService.GetClientByCode<DigitalClientCreate>(localCode, userInfo);
                    if (res_record.HasErrors)
                    {
                        _out.ShowWarning($"Local record {localCode} not found, skipping...");
                        continue;
                    }

                    var record = res_record.Object;

                    if (record.CurrentPhase < WorkflowPhase.Phase3)
                    {
                        _out.ShowWarning($"Record {localCode} not completed (Phase: {record.CurrentPhase}), skipping...");
                        continue;
                    }

                    if (!record.IdDcl.HasValue)
                    {
                        _out.ShowWarning($"Record {localCode} has no AADE DCL ID, skipping...");
                        continue;
                    }

                    dclIds.Add(record.IdDcl.Value);
                    _out.ShowInfo($"  Found record: DCL ID {record.IdDcl}, Vehicle: {record.VehicleRegistrationNumber}");
                }

                // The example fails only when every code was skipped; one usable record is enough
                // to continue.
                if (dclIds.Count == 0)
                {
                    string errorMsg = "No valid Phase 3 records found for correlation";
                    _out.ShowError(errorMsg);
                    r.AddError(errorMsg);
                    return r;
                }

                // Create correlation data for FIM receipt
                var correlationData = new DigitalClientCorrelationData
                {
                    FIM = new FIMDetailType
                    {
                        FIMNumber = "123456789",
                        FIMAA = 1001,
                        FIMIssueDate = DateTime.Today,
                        FIMIssueTime = new TimeSpan(14, 30, 15)
                    },
                    _CorrelatedDCLIds = dclIds.ToArray()
                };

                // FIMNumber and FIMAA are read from the correlation data object itself, not from
                // its FIM member.
                _out.ShowInfo($"Correlating {dclIds.Count} DCL records with FIM receipt {correlationData.FIMNumber}-{correlationData.FIMAA}...");

                // Perform consolidated correlation
                var result = await digitalClientService.CorrelateWithInvoice(
                    correlationData, invoice, userInfo, tryToSync: true);

                if (result.HasErrors)
                {
                    _out.ShowError("Correlation failed:");
                    LogErrors(result.Errors);
                    r.Check(result);
                    return r;
                }

                var correlation = result.Object;

                _out.ShowInfo("Multi-record correlation successful:");
                _out.ShowInfo($"  AADE Correlation ID: {correlation.CorrelateId}");
                _out.ShowInfo($"  Invoice Reference: {correlation.InvoiceReference}");
                _out.ShowInfo($"  Correlated Records: {correlation.CorrelatedRecordCount}");
                // Lists the IDs gathered locally, so one ID 42 prints as [42] and two IDs print as
                // [42, 57].
                _out.ShowInfo($"  DCL IDs: [{string.Join(", ", dclIds)}]");
                _out.ShowInfo($"  Correlation Time: {correlation.CorrelationDateTime:yyyy-MM-dd HH:mm:ss}");
            }
            catch (Exception ex)
            {
                r.AddException(ex);
                _out.ShowError($"Example 10 failed: {ex.Message}");
            }

            return r;
        }

        /// <summary>
        /// Example 11: Third-Party Correlation
        /// </summary>
        public static async Task<Result> Example11_ThirdPartyCorrelation(int code, Invoice invoice)
        {
            Result r = new Result();

            try
            {
                _out.ShowInfo("=== Example 11: Third-Party Correlation ===");

                // Simulate authorized representative acting on behalf of vehicle owner
                var userInfo = new UserInfo
                {
                    EntityVatNumber = "123456789", // Representative's VAT
                    UserId = "accountant001"
                };

                var localCode = 1004; // Example local code

                // The record is looked up by the local constant, not by the code argument, and is
                // requested as DigitalClientCreate, as in Example 10.
                var res_record = digitalClientService.GetClientByCode<DigitalClientCreate>(localCode, userInfo);
                if (res_record.HasErrors)
                {
                    _out.ShowError($"Failed to find local record {localCode}:");
                    LogErrors(res_record.Errors);
                    r.Check(res_record);
                    return r;
                }

                var record = res_record.Object;

                // Both readiness checks share one message here; because || stops at the first true
                // test, the later reads of IdDcl.Value happen only when it has a value.
                if (record.CurrentPhase < WorkflowPhase.Phase3 || !record.IdDcl.HasValue)
                {
                    string errorMsg = $"Record {localCode} is not ready for correlation";
                    _out.ShowError(errorMsg);
                    r.AddError(errorMsg);
                    return r;
                }

                _out.ShowInfo($"Performing third-party correlation for DCL ID {record.IdDcl}");

                // Create correlation data with third-party entity information
                var correlationData = new DigitalClientCorrelationData
                {
                    EntityVatNumber = "987654321", // Vehicle owner's VAT
                    Mark = 9876543210987,
                    _CorrelatedDCLIds = new[] { record.IdDcl.Value }
                };

                // Perform third-party correlation
                var result = await digitalClientService.CorrelateWithInvoice(
                    correlationData, invoice, userInfo, tryToSync: true);

                // A failure is logged and ends the example; on success only a subset of the
                // returned fields is printed.
                if (result.HasErrors)
                {
                    _out.ShowError("Third-party correlation failed:");
                    LogErrors(result.Errors);
                    r.Check(result);
                    return r;
                }

                var correlation = result.Object;

                _out.ShowInfo("Third-party correlation successful:");
                // This VAT number comes from the data that was sent, not from the returned
                // correlation.
                _out.ShowInfo($"  Entity VAT: {correlationData.EntityVatNumber}");
                _out.ShowInfo($"  Correlation ID: {correlation.CorrelateId}");
                _out.ShowInfo($"  Invoice Reference: {correlation.InvoiceReference}");
            }
            catch (Exception ex)
            {
                r.AddException(ex);
                _out.ShowError($"Example 11 failed: {ex.Message}");
            }

            return r;
        }

        /// <summary>
        /// Example 12: Query Existing Correlations
        /// </summary>
        public static Result Example12_QueryExistingCorrelations(int code, Invoice invoice)
        {
            // This example is synchronous: both service queries are called without await, and
            // RunAllExamples calls it the same way.
            Result r = new Result();

            try
            {
                _out.ShowInfo("=== Example 12: Query Existing Correlations ===");

                var userInfo = new UserInfo
                {
                    EntityVatNumber = null,
                    UserId = "user006"
                };

                // Query correlations by DCL ID
                var dclId = 100000000152366L; // Example DCL ID

                _out.ShowInfo($"Searching correlations for DCL ID {dclId}...");

                // Looks up correlations for a fixed DCL ID; result.Object is read as an array, and
                // an empty one is reported as finding nothing, not as an error.
                var result = digitalClientService.GetCorrelations(dclId, userInfo);

                if (result.HasErrors)
                {
                    _out.ShowError("Failed to query correlations:");
                    LogErrors(result.Errors);
                    r.Check(result);
                    return r;
                }

                var correlations = result.Object;

                if (correlations.Length == 0)
                {
                    _out.ShowInfo($"No correlations found for DCL ID {dclId}");
                }
                else
                {
                    _out.ShowInfo($"Found {correlations.Length} correlation(s) for DCL ID {dclId}:");
                    foreach (var correlation in correlations)
                    {
                        _out.ShowInfo($"  - Correlation ID: {correlation.CorrelateId}");
                        _out.ShowInfo($"    Invoice Reference: {correlation.InvoiceReference}");
                        _out.ShowInfo($"    Records Count: {correlation.CorrelatedRecordCount}");
                        _out.ShowInfo($"    Created: {correlation.CorrelationDateTime:yyyy-MM-dd HH:mm}");
                        _out.ShowInfo("");
                    }
                }

                // Query by MARK invoice
                _out.ShowInfo("Searching correlations by MARK invoice...");

                var markNumber = 1234567890123L;
                // The MARK number is passed with null for the next two arguments, and this outcome
                // is judged by Finished rather than by HasErrors.
                var invoiceResult = digitalClientService.GetCorrelationsByInvoice(markNumber, null, null, userInfo);

                // The && keeps Object.Length from being read unless the query finished; a query
                // that did not finish prints the same message as one that found nothing, and
                // neither adds anything to r.
                if (invoiceResult.Finished && invoiceResult.Object.Length != 0)
                {
                    _out.ShowInfo($"Found {invoiceResult.Object.Length} correlation(s) for MARK {markNumber}:");
                    foreach (var correlation in invoiceResult.Object)
                    {
                        _out.ShowInfo($"  - Correlation ID: {correlation.CorrelateId}, " +
                                     $"Records: {correlation.CorrelatedRecordCount}");
                    }
                }
                else
                {
                    _out.ShowInfo($"No correlations found for MARK {markNumber}");
                }
            }
            catch (Exception ex)
            {
                r.AddException(ex);
                _out.ShowError($"Example 12 failed: {ex.Message}");
            }

            return r;
        }

        /// <summary>
        /// Example 13: Phase 4 Validation Errors
        /// </summary>
        public static async Task<Result> Example13_Phase4ValidationErrors(int code, Invoice invoice)
        {
            // Only exceptions reach r here; the four test results are printed but never checked
            // into r, so this example fails only when a call throws.
            Result r = new Result();

            try
            {
                _out.ShowInfo("=== Example 13: Phase 4 Validation Errors ===");

                // Test 1: Missing invoice reference
                var userInfo = new UserInfo { EntityVatNumber = null, UserId = "user007" };
                _out.ShowInfo("Testing validation: Missing invoice reference...");
                // Test 1 sets neither Mark nor FIM, so the data names an ID to correlate but
                // nothing to correlate it with.
                var invalidData1 = new DigitalClientCorrelationData
                {
                    _CorrelatedDCLIds = new[] { 100000000152366L }
                };

                // No tryToSync argument is passed in these tests. Each test only reports
                // when errors come back, and a call that succeeds is passed over without a
                // message.
                var result1 = await digitalClientService.CorrelateWithInvoice(invalidData1, invoice, userInfo);
                if (result1.HasErrors)
                {
                    _out.ShowInfo("✓ Validation correctly caught missing invoice reference:");
                    // LogInfo is used instead of LogErrors because errors are the expected outcome
                    // of these tests.
                    LogInfo(result1.Errors);
                }

                // Test 2: Empty correlated DCL IDs
                _out.ShowInfo("Testing validation: Empty DCL IDs...");
                // Mark is set, so the empty ID array is the only thing wrong with this data.
                var invalidData2 = new DigitalClientCorrelationData
                {
                    Mark = 1234567890123,
                    _CorrelatedDCLIds = new long[0]
                };

                var result2 = await digitalClientService.CorrelateWithInvoice(invalidData2, invoice, userInfo);
                if (result2.HasErrors)
                {
                    _out.ShowInfo("✓ Validation correctly caught empty DCL IDs:");
                    LogInfo(result2.Errors);
                }

                // Test 3: Invalid DCL ID
                _out.ShowInfo("Testing validation: Non-existent DCL ID...");
                // This data is well formed, so any error has to come from checking whether the ID
                // exists.
                var invalidData3 = new DigitalClientCorrelationData
                {
                    Mark = 1234567890123,
                    _CorrelatedDCLIds = new[] { 999999999999L } // Non-existent ID
                };

                var result3 = await digitalClientService.CorrelateWithInvoice(invalidData3, invoice, userInfo);
                if (result3.HasErrors)
                {
                    _out.ShowInfo("✓ Validation correctly caught non-existent DCL ID:");
                    LogInfo(result3.Errors);
                }

                // Test 4: Incomplete FIM details
                _out.ShowInfo("Testing validation: Incomplete FIM details...");
                // Only the FIM number is set and no Mark is given, so the FIM, with its other
                // fields left at their defaults, is the only invoice reference.
                var invalidData4 = new DigitalClientCorrelationData
                {
                    FIM = new FIMDetailType
                    {
                        FIMNumber = "123456789"
                        // Missing FIMAA, FIMIssueDate, FIMIssueTime
                    },
                    _CorrelatedDCLIds = new[] { 100000000152366L }
                };

                var result4 = await digitalClientService.CorrelateWithInvoice(invalidData4, invoice, userInfo);
                if (result4.HasErrors)
                {
                    _out.ShowInfo("✓ Validation correctly caught incomplete FIM details:");
                    LogInfo(result4.Errors);
                }

                // This line prints whether or not each test produced errors.
                _out.ShowInfo("Phase 4 validation testing completed.");
            }
            catch (Exception ex)
            {
                r.AddException(ex);
                _out.ShowError($"Example 13 failed: {ex.Message}");
            }

            return r;
        }

        /// <summary>
        /// Run all Phase 4 examples in sequence
        /// </summary>
        public static async Task<Result> RunAllExamples()
        {
            // The run stops at the first example whose result shows errors after r.Check; later
            // examples do not run.
            Result r = new Result();

            try
            {
                _out.ShowWarning("=== Phase 4 ClientCorrelations Examples ===\n");

                _out.ShowInfo("Example 9: Correlate with MARK Invoice.");
                // invOrm stays null and is passed to every example; those that correlate hand it
                // to CorrelateWithInvoice unchanged.
                Invoice invOrm = null;

                var userInfo = new UserInfo
                {
                    EntityVatNumber = null,
                    UserId = "user004"
                };

                // The search keeps records in Phase2 that are synced; GetCompletedRecord then
                // sends each record it picks an EntryCompletion update before that record's code
                // is used.
                var phase3Criteria = new DigitalClientSearchCriteria
                {
                    CurrentPhase = WorkflowPhase.Phase2,
                    IsSyncedWithAADE = true
                };

                var res_records = digitalClientService.SearchClients<DigitalClientUpdate>(phase3Criteria);
                // A failed search ends the run before any example starts.
                if (r.Check(res_records).HasErrors)
                    return r;

                // GetCompletedRecord depends on this ascending sort, because SkipWhile only skips
                // a leading run: with codes [3, 5, 8] and minCode 3 it skips 3 and tries 5, but an
                // unsorted [5, 3, 8] would try 5 and then 3 again.
                var records = res_records.Object.OrderBy(x => x.Code).ToList();

                // A minCode of 0 lets the first record with a positive code be tried. If no record
                // completes, null comes back, reading record.Code throws, and the catch below
                // stores the exception on r.
                var record = await GetCompletedRecord(records, 0);

                _out.ShowInfo($"Record code:{record.Code} Current phase:{EnumUtils.CommonShortDescr(record.CurrentPhase)}");
                var res9 = await Example9_CorrelateWithMARKInvoice(record.Code, invOrm);
                if (r.Check(res9).HasErrors)
                    return r;

                // Passing the code just used makes the next pick come strictly after it, so after
                // code 5 the candidates start at the next code above 5.
                record = await GetCompletedRecord(records, record.Code);

                _out.ShowInfo("Example 10: Correlate with FIM Receipt");
                var res10 = await Example10_CorrelateWithFIMReceipt(record.Code, invOrm);
                if (r.Check(res10).HasErrors)
                    return r;

                record = await GetCompletedRecord(records, record.Code);

                _out.ShowInfo("Example 11: Third-Party Correlation");
                var res11 = await Example11_ThirdPartyCorrelation(record.Code, invOrm);
                if (r.Check(res11).HasErrors)
                    return r;

                record = await GetCompletedRecord(records, record.Code);

                _out.ShowInfo("Example 12: Query Existing Correlations");
                // Example 12 returns a Result directly, so it is called without await.
                var res12 = Example12_QueryExistingCorrelations(record.Code, invOrm);
                if (r.Check(res12).HasErrors)
                    return r;

                record = await GetCompletedRecord(records, record.Code);

                _out.ShowInfo("Example 13: Phase 4 Validation Errors");
                var res13 = await Example13_Phase4ValidationErrors(record.Code, invOrm);
                if (r.Check(res13).HasErrors)
                    return r;

                _out.ShowInfo("All Phase 4 examples completed successfully!");
            }
            catch (Exception ex)
            {
                // This also catches exceptions from the search, from GetCompletedRecord and from a
                // null record.
                r.AddException(ex);
                _out.ShowError($"Phase 4 examples failed: {ex.Message}");
            }

            return r;
        }

        async static Task<DigitalClientUpdate> GetCompletedRecord(List<DigitalClientUpdate> records, int minCode)
        {
            // Tries candidates in list order after minCode and returns the first one whose
            // completion update finishes; records whose update does not finish are passed over,
            // though the update has already been sent for them.
            foreach (var _record in records.SkipWhile(x => x.Code <= minCode))
            {
                // Reading IdDcl.Value throws for a record without a DCL ID; this method has no
                // catch, so that exception ends the loop and reaches the caller's catch.
                var updateData = new DigitalClientUpdateData
                {
                    InitialDclId = _record.IdDcl.Value,
                    EntryCompletion = true, // Complete the entry
                    ProvidedServiceCategory = ProvidedCategoryServiceType.FreeService
                };

                // The update runs as the class-level userInfo, since this method declares none of
                // its own.
                var res_updateComplete = await digitalClientService.UpdateClient(updateData, userInfo, null, true);
                if (res_updateComplete.Finished)
                {
                    return _record;
                }
            }
            // Null means that no record after minCode completed, which also covers an empty list
            // and a minCode at or above the highest code.
            return null;
        }
    }
}

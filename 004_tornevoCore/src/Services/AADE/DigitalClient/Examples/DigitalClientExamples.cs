/*
 * Console walkthroughs of the Digital Client service. Each example builds a create request, search
 * criteria or a lookup id, calls the inherited static digitalClientService, and prints either the
 * returned errors or the result fields through the inherited console writer. RunAllExamples runs
 * them in order, awaiting only the first create and stopping if it fails. The other create and
 * sync examples are async void, so RunAllExamples starts each one and moves on once it reaches its
 * first incomplete await. Their remaining output can interleave with later examples, and
 * exceptions they raise after that point don't reach its catch block.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples;

/// <summary>
/// Example code demonstrating Digital Client Service usage
/// </summary>
public class DigitalClientExamples : CommonExamples
{
    /// <summary>
    /// Example 1: Create a Phase 1 client with official vehicle registration
    /// </summary>
    public static async Task<API.Result> Example1_CreateGarageClient()
    {
        // Returned to the caller, which checks HasErrors to decide whether to continue. Errors
        // from the service are merged in through Check, and local failures are added through
        // AddError.
        API.Result r = new();
        var clientData = new DigitalClientCreateData
        {
            ClientServiceType = ClientServiceType.Garage,
            Branch = 1,
            VehicleRegistrationNumber = "YZM-1234",
            VehicleFactory = "BMW",
            Comments = "Regular maintenance service"
        };

        // Uses the shared static userInfo, and tryToSync is left at the service method's default.
        var result = await digitalClientService.CreateClient(clientData, userInfo);

        // Always check for errors first
        if (result.HasErrors)
        {
            _out.ShowInfo($"Error creating client:");
            foreach (var error in result.Errors)
                _out.ShowError($"  - {error.ToString()}");
            // Copies the service's errors into r, so RunAllExamples sees HasErrors and stops the
            // whole run.
            r.Check(result);
            return r;
        }

        var createdClient = result.Object;
        // A non-positive DclId is treated as "not created" even when the service reported no
        // errors, and it is returned as an error.
        if (createdClient != null && createdClient.DclId <= 0)
        {
            string m = $"Client hasnt been created: DCL ID:{createdClient.DclId}";
            _out.ShowError(m);
            r.AddError(m);
            return r;
        }

        _out.ShowInfo($"Client created successfully:");
        _out.ShowInfo($"  DCL ID: {createdClient.DclId}");
        _out.ShowInfo($"  Local ID: {createdClient.LocalRecordId}");
        _out.ShowInfo($"  Creation Time: {createdClient.CreationDateTime}");
        _out.ShowInfo($"  Phase: {createdClient.CurrentPhase}");
        _out.ShowInfo($"  Message: {createdClient.Message}");

        return r;
    }

    /// <summary>
    /// Example 2: Create a Phase 1 client with foreign vehicle registration
    /// </summary>
    public static async void Example2_CreateForeignVehicleClient()
    {
        var clientData = new DigitalClientCreateData
        {
            ClientServiceType = ClientServiceType.Garage,
            Branch = 1,
            ForeignVehicleRegistrationNumber = GenerateRandomPlateNumber(false),
            VehicleCategory = VehicleCategoryEnum.Car,
            VehicleFactory = "Mercedes-Benz",
            Comments = "Foreign vehicle repair"
        };

        // Because the method is async void, the caller regains control here, and any exception
        // after this await isn't observed by it.
        var result = await digitalClientService.CreateClient(clientData, userInfo);

        if (result.HasErrors)
        {
            _out.ShowInfo($"Validation errors:");
            foreach (var error in result.Errors)
                _out.ShowError($"  - {error.ToString()}");
        }
        else
        {
            _out.ShowInfo($"Foreign vehicle client created: " +
                $"DCL ID {result.Object.DclId}");
        }
    }

    /// <summary>
    /// Example 3: Create a Phase 2 recurring service client
    /// </summary>
    public static async void Example3_CreateRecurringServiceClient(bool tryToSync)
    {
        var clientData = new DigitalClientCreateData
        {
            ClientServiceType = ClientServiceType.Garage,
            Branch = 2,
            VehicleRegistrationNumber = "YZM-5678",
            RecurringService = true,
            CustomerVatNumber = "103610695", // Greek VAT format (9 digits)
            CustomerCountry = CountryType.GR,
            Comments = "Monthly fleet maintenance"
        };

        // tryToSync is forwarded as a named argument; RunAllExamples passes false.
        var result = await digitalClientService.CreateClient(
            clientData,
            userInfo,
            tryToSync: tryToSync);

        // There are three outcomes. Errors are listed. No errors with tryToSync false and a null
        // Object is read as created locally but not sent to AADE. Otherwise the returned DclId is
        // printed.
        if (result.HasErrors)
        {
            _out.ShowInfo($"Failed to create recurring service client:");
            foreach (var error in result.Errors)
                _out.ShowError($"  - {error.ToString()}");
        }
        else if (!tryToSync && result.Object == null)
        {
            _out.ShowInfo("Recurring service client created, but synchronization " +
                "with AADE didnt happen as `tryToSync` was false.");
        }
        else
        {
            _out.ShowInfo($"Recurring service client created: " +
                $"DCL ID {result.Object.DclId}");
        }
    }

    /// <summary>
    /// Example 4: Search for clients
    /// </summary>
    public static void Example4_SearchClients()
    {
        // Limits the search to garage clients of branch 1, returning at most 10 records.
        var searchCriteria = new DigitalClientSearchCriteria
        {
            ClientServiceType = ClientServiceType.Garage,
            Branch = 1,
            MaxRecords = 10
        };

        // Synchronous generic call; the type argument sets the element type of the returned array.
        var result = digitalClientService.SearchClients<DigitalClientCreate>(searchCriteria);

        if (result.HasErrors)
        {
            _out.ShowInfo($"Search failed:");
            foreach (var error in result.Errors)
                _out.ShowError($"  - {error.ToString()}");
            return;
        }

        var clients = result.Object;
        // An empty array prints "Found 0 client(s):", and the loop below then prints nothing.
        _out.ShowInfo($"Found {clients.Length} client(s):");
        
        foreach (var client in clients)
            _out.ShowInfo($"  - DCL ID: {client.IdDcl}, " +
                $"Vehicle: {client.GetVehicleRegistrationInfo()}, " +
                $"Phase: {client.CurrentPhase}, " +
                $"Synced: {client.IsSyncedWithAADE}");
    }

    /// <summary>
    /// Example 5: Get a specific client by DCL ID
    /// </summary>
    public static void Example5_GetSpecificClient()
    {
        // A fixed id; the example prints whatever the service returns for it.
        long dclId = 100000000152366;

        var result = digitalClientService.GetClient<DigitalClientCreate>(dclId, userInfo);

        if (result.HasErrors)
        {
            _out.ShowInfo($"Failed to get client {dclId}:");
            foreach (var error in result.Errors)
                _out.ShowError($"  - {error.ToString()}");
            return;
        }

        var client = result.Object;
        // The lines are passed as one array converted by ToTextLines, so all the details go out in
        // a single ShowInfo call.
        _out.ShowInfo(new string[] {
            $"Client details:",
            $"  DCL ID: {client.IdDcl}",
            $"  Local Code: {client.Code}",
            $"  Service Type: {client.ClientServiceType}",
            $"  Vehicle: {client.GetVehicleDetails()}",
            $"  Branch: {client.Branch}",
            $"  Created: {client.CreatedAt}",
            $"  Phase: {client.CurrentPhase}",
            $"  Synced: {client.IsSyncedWithAADE}"
        }.ToTextLines());

        // Comments are printed only when non-empty, after the detail block above.
        if (!string.IsNullOrEmpty(client.Comments))
            _out.ShowInfo($"  Comments: {client.Comments}");
    }

    /// <summary>
    /// Example 6: Create client with validation error handling
    /// </summary>
    public static async void Example6_ValidationErrorHandling()
    {
        // A caller identity with no Role, used only for this deliberately invalid request.
        var invalidUserInfo = new Validation.UserInfo
        {
            EntityVatNumber = null, // This will cause validation error
            UserId = "user001"
        };

        // Branch 0 and a 200-character comment are both meant to fail validation, so the request
        // should come back with errors.
        var invalidClientData = new DigitalClientCreateData
        {
            ClientServiceType = ClientServiceType.Garage,
            Branch = 0, // Invalid branch
            Comments = new string('A', 200) // Exceeds 150 char limit
        };

        var result = await digitalClientService.CreateClient(
            invalidClientData,
            invalidUserInfo);

        // Outcomes are inverted here: errors are the expected path and are printed as info, while
        // a success is reported as an error.
        if (result.HasErrors)
        {
            _out.ShowInfo("Validation failed as expected:");
            foreach (var error in result.Errors)
                _out.ShowInfo($"  - {error.ToString()}");
        }
        else
        {
            _out.ShowError("ERROR: Validation should have failed!");
        }
    }

    /// <summary>
    /// Example 7: Manual synchronization batch processing
    /// </summary>
    public static async void Example7_SynchronizeWithAADE()
    {
        // This local hides the inherited static userInfo inside the method, so both calls below
        // use an identity with no Role.
        var userInfo = new Validation.UserInfo
        {
            EntityVatNumber = null,
            UserId = "user001"
        };

        // First, check how many unsynced records exist
        var unsyncedResult = digitalClientService
            .GetUnsynchronizedRecords<DigitalClientCreate>(userInfo);

        if (unsyncedResult.HasErrors)
        {
            _out.ShowInfo("Failed to get unsynchronized records:");
            foreach (var error in unsyncedResult.Errors)
                _out.ShowError($"  - {error.ToString()}");
            return;
        }

        var unsyncedRecords = unsyncedResult.Object;
        _out.ShowInfo($"Found {unsyncedRecords.Length} " +
            $"unsynchronized record(s)");

        // SynchronizeWithAADE is called only when the unsynced query returned at least one record;
        // with zero, nothing more is printed.
        if (unsyncedRecords.Length > 0)
        {
            // Perform synchronization
            var syncResult = await digitalClientService
                .SynchronizeWithAADE(userInfo);

            if (syncResult.HasErrors)
            {
                _out.ShowInfo("Synchronization failed:");
                foreach (var error in syncResult.Errors)
                    _out.ShowError($"  - {error.ToString()}");
            }
            else
            {
                var summary = syncResult.Object;
                _out.ShowInfo($"Synchronization completed:");
                _out.ShowInfo($"  Total processed: {summary.TotalCount}");
                _out.ShowInfo($"  Successful: {summary.SuccessCount}");
                _out.ShowInfo($"  Failed: {summary.FailureCount}");
                _out.ShowInfo($"  Sync time: {summary.SyncTimestamp}");

                // Per-record failure messages are listed only when the summary carries at least
                // one.
                if (summary.ErrorMessages.Length > 0)
                {
                    _out.ShowInfo($"  Errors:");
                    foreach (var errorMsg in summary.ErrorMessages)
                        _out.ShowInfo($"    - {errorMsg}");
                }
            }
        }
    }

    /// <summary>
    /// Example 8: Comprehensive search with multiple criteria
    /// </summary>
    public static void Example8_ComprehensiveSearch()
    {
        var userInfo = new Validation.UserInfo
        {
            EntityVatNumber = null,
            UserId = "user001"
        };

        // DateTime.Now is read twice, so CreatedFrom and CreatedTo are each taken at their own
        // moment, giving a window of roughly the last seven days.
        var searchCriteria = new DigitalClientSearchCriteria
        {
            ClientServiceType = ClientServiceType.Garage,
            VehicleRegistrationNumber = "YZM", // Partial plate match
            CreatedFrom = DateTime.Now.AddDays(-7), // Last 7 days
            CreatedTo = DateTime.Now,
            CurrentPhase = WorkflowPhase.Phase1,
            IsSyncedWithAADE = true,
            MaxRecords = 50
        };

        var result = digitalClientService.SearchClients<DigitalClientCreate>(searchCriteria);

        if (result.HasErrors)
        {
            _out.ShowInfo("Search failed:");
            foreach (var error in result.Errors)
                _out.ShowError($"  - {error.ToString()}");
            return;
        }

        var clients = result.Object;
        _out.ShowInfo($"Comprehensive search found {clients.Length} " +
            $"client(s):");

        // CreatedAt is printed to the minute on a 24-hour clock.
        foreach (var client in clients)
            _out.ShowInfo($"  - {client.GetVehicleRegistrationInfo()} | " +
                $"Created: {client.CreatedAt:yyyy-MM-dd HH:mm} | " +
                $"Branch: {client.Branch} | " +
                $"Phase: {client.CurrentPhase}");
    }

    /// <summary>
    /// Run all examples
    /// </summary>
    public static async void RunAllExamples()
    {
        _out.ShowWarning("=== Digital Client Service Examples ===\n");

        try
        {
            _out.ShowInfo("Example 1: Create Garage Client");
            // Only this example is awaited. A client that failed or wasn't created ends the run
            // before any other example starts.
            if ((await Example1_CreateGarageClient()).HasErrors)
                return;

            _out.ShowInfo("Example 2: Create Foreign Vehicle Client");
            // Not awaited, so control returns at its first incomplete await and the run continues
            // with the next example.
            Example2_CreateForeignVehicleClient();

            _out.ShowInfo("Example 3: Create Recurring Service Client", default, "Title");
            // Passing false means the record created here is not sent to AADE during this run.
            Example3_CreateRecurringServiceClient(false);

            _out.ShowInfo("Example 4: Search Clients");
            Example4_SearchClients();

            _out.ShowInfo("Example 5: Get Specific Client");
            Example5_GetSpecificClient();

            _out.ShowInfo("Example 6: Validation Error Handling");
            Example6_ValidationErrorHandling();

            _out.ShowInfo("Example 7: Synchronize with AADE");
            Example7_SynchronizeWithAADE();

            _out.ShowInfo("Example 8: Comprehensive Search");
            Example8_ComprehensiveSearch();

            // Printed once the calls above return, which for the async void examples can be before
            // they have finished.
            _out.ShowInfo("All examples completed successfully!");
        }
        catch (Exception ex)
        {
            // Reached for exceptions from the synchronous examples and from the awaited first
            // example. Exceptions thrown by async void examples after their first await don't
            // arrive here.
            _out.ShowInfo($"Example execution failed: {ex.Message}");
            _out.ShowInfo($"Stack trace: {ex.StackTrace}");
        }
    }
}

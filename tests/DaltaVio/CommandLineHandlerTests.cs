using System;
using System.IO;
using System.Linq;
using Core.Tests;
using DevExpress.Spreadsheet;
using Spectre.Console;
using Spectre.Console.Testing;
using tornevo.Core;
using tornevo.Core.API.Admin;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Program;
using Xunit;

namespace DaltaVio.Tests;

/// <summary>
/// A4-A10: the command-line jobs, through CommandLineHandler.HandleArguments as _Program.Main calls it (after the
/// licence library is started, on the program's database): a value ends the program with that exit code, null lets the
/// start go on. The licence stand-in refuses, so the jobs that need a product key stop at the licence check.
/// </summary>
[Collection("AnsiConsole")]
public class CommandLineHandlerTests
{
    static (int? exit, string login, ScriptedOut io, string console) Run(bool loggedIn, OutResult[] answers, params string[] args)
    {
        TestDb.Start();
        Configuration.startup_filename ??= typeof(_Program).Assembly.Location;
        tornevo.Core.Program.InitApi();
        var io = new ScriptedOut(answers);
        var (previousOut, previousConsoleOut, previousConsole) = (Configuration.Out, Configuration.ConsoleOut, AnsiConsole.Console);
        // The switches set process-wide state (query log, safe mode, sign box): put back for the other tests.
        var state = (Configuration.DebugLevel, Configuration.LogQueriesForScript, Configuration.InSafeMode, Configuration.SIGNBOX);
        var console = new TestConsole();
        AnsiConsole.Console = console;
        Configuration.Out = io;
        try
        {
            var exit = CommandLineHandler.HandleArguments(loggedIn, args, out var login);
            Probe?.Invoke();
            return (exit, login, io, console.Output);
        }
        finally
        {
            Probe = null;
            (Configuration.Out, Configuration.ConsoleOut, AnsiConsole.Console) = (previousOut, previousConsoleOut, previousConsole);
            (Configuration.DebugLevel, Configuration.LogQueriesForScript, Configuration.InSafeMode, Configuration.SIGNBOX) = state;
        }
    }

    /// <summary>Reads the process-wide state a switch set, before Run puts it back.</summary>
    static Action Probe;

    static int Customers() => Configuration.conn.QueryScriptList("SELECT * FROM [Customers]").Count();

    [Theory]
    [InlineData("import_customers")] // A4
    [InlineData("import_items")]     // A5
    public void AnImportAsksFirstThenStopsAtTheLicenceCheck(string job)
    {
        var before = Customers();

        var error = Record.Exception(() => Run(false, new[] { OutResult.Yes }, job, "/tmp/none.xlsx"));

        Assert.IsAssignableFrom<wyDay.TurboActivate.TurboActivateException>(error?.GetBaseException());
        Assert.Equal(before, Customers());
    }

    [Theory] // A4, A5 behind the licence line: the import the console job runs after the product key, on the command line's start
    [InlineData("import_items")]
    [InlineData("import_customers")]
    public void AnImportOnTheCommandLinesStart_LandsTheGoodRowsAndRefusesTheBadOne(string job)
    {
        TestDb.Start();
        Core.Tests.Import.ItemsImportTests.NoCopyOfTheDatabase();
        var items = job == "import_items";
        var info = items ? SupportImport_Items.ImportXlsXFileInfoForItems : SupportImport_Customers.ImportXlsXFileInfoForCustomers;
        var vtype = tornevo.Core.PersistentData.ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == tornevo.Core.ORM.Model.myDATA.InvoiceType.Item11).lval_code.ToString();
        // three rows, the last missing a value the import requires (an item's books category, a company's address)
        var rows = items
            ? new[] { "ΓΡΑ-1|224", "ΓΡΑ-2|224", "ΓΡΑ-3|0" }.Select(r => r.Split('|')).Select(v => new[] { ("IsSales", "1"), ("CodeName", v[0]), ("Description", v[0]), ("CategoryBooks", v[1]), ("IncludeinInvoices", vtype) })
            : new[] { "994567894|Α.Ε. Ένα|Σταδίου 1", "094123454|Α.Ε. Δύο|Σταδίου 2", "123456783|Α.Ε. Τρία|" }.Select(r => r.Split('|')).Select(v => new[] { ("IsSales", "1"), ("CustomerType", "Corporate"),
                ("Name", v[1]), ("VatNumber", v[0]), ("Occupation", "Εμπόριο"), ("Address", v[2]), ("Area", "Αθήνα"), ("PostalCode", "10564"), ("CountryCode", "1") });
        var wb = new Workbook();
        Assert.True(wb.LoadDocument(Path.Combine(Configuration.startup_dir, info.TemplateFilePath)));
        foreach (var (row, i) in rows.Select((r, i) => (r, i)))
            foreach (var (name, value) in row)
                wb.Worksheets[0][info.Idx_FirstDataRow + i, info.Fieldnames.IndexOf(name)].SetValue(value);
        var file = Path.Combine(Configuration.app_temp_dir, job + ".xlsx");
        wb.SaveDocument(file, DocumentFormat.Xlsx);
        var saved = Configuration.Out;
        var io = new ScriptedOut(OutResult.Yes, OutResult.Yes, OutResult.Yes); // commit despite the refused row
        (Configuration2.data, tornevo.Core.Data.InternalCustomer) = (null, null); // a new process: nothing loaded yet
        try
        {
            Assert.True(_Program.StartForCommandLine().Finished);
            Configuration.Out = io;
            var error = Record.Exception(() => (items ? SupportImport_Items.ItemsImportFile(info, file, null, null, true) : SupportImport_Customers.CustomersImportFile(info, file, null, null, true)).Wait());

            // committed; then the ready copy of the database stops at the licence check
            Assert.IsAssignableFrom<wyDay.TurboActivate.TurboActivateException>(error?.GetBaseException());
        }
        finally { Configuration.Out = saved; }
        var landed = items ? Configuration.conn.QueryScriptList("SELECT item_codename AS c FROM Items WHERE item_codename LIKE 'ΓΡΑ-%'", nocache: true)
            : Configuration.conn.QueryScriptList("SELECT cust_afm AS c FROM Customers WHERE cust_afm IN ('994567894', '094123454', '123456783')", nocache: true);
        Assert.Equal(items ? new[] { "ΓΡΑ-1", "ΓΡΑ-2" } : new[] { "094123454", "994567894" }, landed.Select(r => (string)r["c"]).OrderBy(c => c));
        Assert.Contains(io.Shown, s => s.type == DialogType.Error && s.text.StartsWith(tornevo.Core.API.Resource1.Import_ErrorsFound.Split('{')[0]));
    }

    [Fact]
    public void AnImportTheUserDeclinesEndsTheProgramWithNothingImported()
    {
        var (exit, _, io, _) = Run(false, new[] { OutResult.Cancel }, "IMPORT_CUSTOMERS", "/tmp/none.xlsx");

        Assert.Equal(0, exit);
        Assert.Contains(io.Shown, s => s.text.Contains("/tmp/none.xlsx"));
    }

    [Fact]
    public void AnImportWithoutAFileIsNoImport()
    {
        Assert.Null(Run(false, new OutResult[0], "import_customers").exit);
    }

    [Fact]
    public void OfflineActivationStopsAtTheLicenceLibrary()
    {
        // A6: the key is checked (refused: shown, the request goes on), then the licence library refuses to write the
        // activation request and the job stops there; Cancel ends the program at once.
        var error = Record.Exception(() => Run(false, new[] { OutResult.Yes }, "offline_request", "KEY-1"));

        Assert.IsAssignableFrom<wyDay.TurboActivate.TurboActivateException>(error);
        Assert.Equal(0, Run(false, new[] { OutResult.No }, "offline_request").exit);
    }

    [Fact]
    public void DeactivationAsksAndEndsTheProgram()
    {
        // A7: OK deactivates (the licence library has no key to deactivate), Cancel does nothing; 0 either way.
        var cancelled = Run(false, new[] { OutResult.Cancel }, "deactivate");
        Assert.Equal(0, cancelled.exit);
        Assert.Single(cancelled.io.Shown);

        Assert.Equal(0, Run(false, new[] { OutResult.OK }, "deactivate").exit);
    }

    [Fact]
    public void StartSwitchesSetTheLoginOwnerAndTheSignBoxAndTheStartGoesOn()
    {
        // A8: login:<owner> is the first argument; box:<name> may stand anywhere.
        string box = null;
        var safe = false;
        Probe = () => (box, safe) = (Configuration.SIGNBOX, Configuration.InSafeMode);
        var (exit, login, _, _) = Run(false, new OutResult[0], "login:owner2", "box:ALGOBOX");
        Assert.Null(exit);
        Assert.Equal("owner2", login);
        Assert.Equal("AlgoBox", box);

        Probe = () => safe = Configuration.InSafeMode;
        Assert.Null(Run(false, new OutResult[0], "SafeMode").exit);
        Assert.True(safe);
    }

    [Fact]
    public void DebugModeStartAndStopKeepTheMarkerFileAcrossStarts()
    {
        var marker = Path.Combine(Configuration.app_dir ?? "", "debugmode");
        try
        {
            Assert.Equal(0, Run(false, new[] { OutResult.OK }, "debugmode-start").exit);
            Assert.True(File.Exists(marker));

            Assert.Equal(0, Run(false, new[] { OutResult.Cancel }, "debugmode-stop").exit);
            Assert.True(File.Exists(marker));

            Assert.Equal(0, Run(false, new[] { OutResult.OK }, "debugmode-stop").exit);
            Assert.False(File.Exists(marker));
        }
        finally { File.Delete(marker); }
    }

    [Fact]
    public void TheDatabaseKindSwitchNamesTheConnection()
    {
        // A8 `dbkind:` (read by _Program.Main before Configuration.Setup): any position, case ignored, one colon only.
        Assert.Equal(alneria.Connectivity.DatabaseKindEnum.Sqlite,
            tornevo.Core.API.Utils.CommandLineUtils.HandleCommandLineArguments_DatabaseKind(new[] { "safemode", "dbkind:sqlite" }));
        Assert.Null(tornevo.Core.API.Utils.CommandLineUtils.HandleCommandLineArguments_DatabaseKind(new[] { "dbkind:sqlite:x" }));
        Assert.Null(tornevo.Core.API.Utils.CommandLineUtils.HandleCommandLineArguments_DatabaseKind(new[] { "dbkind:oracle" }));
    }

    [Fact]
    public void SqlFromAMissingFileIsAnErrorAndEndsTheProgram()
    {
        // A9: the file is checked
        var (exit, _, _, console) = Run(false, new OutResult[0], "exec_file", "/tmp/no_such_script.sql");
        Assert.Equal(0, exit);
        Assert.Contains("/tmp/no_such_script.sql", console);
    }

    [Fact]
    public void SqlTextRunsOnTheProgramsDatabase_AQueryPrintsItsRows_AStatementTheRowsChanged()
    {
        // A9: one statement through SQLTerminal.CallDbStatement, then the program ends
        var (exit, _, _, console) = Run(false, new OutResult[0], "exec_text", "UPDATE [Customers] SET [cust_area] = 'Λάρισα' WHERE [cust_internal] = 1");
        Assert.Equal(0, exit);
        Assert.Contains("1 rows affected", console);

        (exit, _, _, console) = Run(false, new OutResult[0], "query_text", "SELECT [cust_code], [cust_area] FROM [Customers] WHERE [cust_internal] = 1");
        Assert.Equal(0, exit);
        Assert.Contains("Λάρισα", console);
    }

    [Fact]
    public void TheMigrationFlowWaitsForTheLoginThenNeedsTheUsersRemoteId()
    {
        // A10: before the login the start goes on; after it (_Program.Main's second call) the flow is prepared and
        // stops with an error for a local user without a remote id.
        Assert.Null(Run(false, new OutResult[0], "DataMigrationFlow").exit);

        var (exit, _, _, console) = Run(true, new OutResult[0], "datamigrationflow");

        Assert.Equal(-1, exit);
        Assert.NotEqual("", console);
    }

    /// <summary>The flow's overview answered with Enter (its reporters read the terminal's keys).</summary>
    class Enter : tornevo.Core.API.Admin.SimpleConsoleFlowProgressReporter<TLK_DataMigration>, tornevo.Core.API.Admin.IFlowProgressReporter<TLK_DataMigration>
    {
        public new System.Threading.Tasks.Task<bool> WaitForUserInput(System.Threading.CancellationToken token) => System.Threading.Tasks.Task.FromResult(true);
    }

    [Fact]
    public void TheMigrationFlowsConsole_AfterEnter_PromptsForItsValues()
    {
        // A10 behind PrepareFlow's licence refusal: the console the migration job shows (custom fields exist); Cancel at Continue
        TestDb.Start();
        Assert.NotEmpty(tornevo.Core.ORM.Model.ORMObject.CustomFields);
        var console = new TestConsole().Width(120);
        console.Interactive();
        foreach (var text in new[] { "42", "", "y", "Μαρία", "Παππά", "Cancel" })
        {
            foreach (var ch in text) console.Input.PushKey(new ConsoleKeyInfo(ch, 0, false, false, false));
            console.Input.PushKey(ConsoleKey.Enter);
        }
        var saved = (AnsiConsole.Console, Configuration.ConsoleOut);
        (AnsiConsole.Console, Configuration.ConsoleOut) = (console, new AnsiConsoleOut());
        var migration = new TLK_DataMigration();
        try
        {
            var view = new tornevo.Core.API.Admin.FlowProgressConsole<TLK_DataMigration>(new Enter(), false);
            view.SetFlow(new tornevo.Core.ORM.Model.FlowProcess<TLK_DataMigration> { FlowSteps = new tornevo.Core.ORM.Model.FlowStepProcess<TLK_DataMigration>[0] }, migration);
            view.Show().GetAwaiter().GetResult();
        }
        finally { (AnsiConsole.Console, Configuration.ConsoleOut) = saved; }
        Assert.Equal(("42", true, "Μαρία", "Παππά"), (migration.ReferenceIssue, migration.SaveCustomerBalances, migration.FirstName, migration.LastName));
    }

    [Fact]
    public void AfterTheLoginOtherArgumentsLeaveTheStartAlone()
    {
        Assert.Null(Run(true, new[] { OutResult.OK }, "deactivate").exit);
        Assert.Null(Run(true, new OutResult[0], "owner:x", "datamigrationflow").exit);
    }
}

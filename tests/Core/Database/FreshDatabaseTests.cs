using System;
using System.IO;
using System.Linq;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using Xunit;

namespace Core.Tests.Database;

/// <summary>
/// The database of a fresh machine, made as the program makes it at its first start (TestDb: DB_INIT built from the
/// model, the code's version steps and the base rows, then Deployment.IsFirstRun and Program.Init).
/// </summary>
[Collection("AnsiConsole")]
public class FreshDatabaseTests
{
    [Fact] // C44: the first start's database holds the rows and columns the lists and screens read
    public void FirstStart_HoldsTheBaseDataTheJobsRead()
    {
        TestDb.Start();

        // the owner and its options (Main_Load)
        var options = Configuration.options as Options;
        Assert.NotNull(options?.Owner);
        // the voucher types the code names (Invoices.BarItemsVisibility, the transformations)
        var vtypes = ObjectLists.VoucherTypes.Select(v => v.Code).ToList();
        Assert.Subset(vtypes.ToHashSet(), new[] { 505, 508, 583, 586, 656, 658 }.ToHashSet());
        // Greek VAT rates, the lists of values and messages the version steps add
        Assert.NotEmpty(ObjectLists.GetCurrentVATRates(1));
        Assert.Contains(ObjectLists.ListOfValues, l => l.Type == "unitmeasurement");
        Assert.NotEmpty(Configuration.conn.QueryScriptList("SELECT mess_code FROM Messages", null, null, true));
        // one text per key and language (TranslateUtils.GetSingleTranslation refuses two)
        Assert.Empty(Configuration.conn.QueryScriptList("SELECT mess_name FROM Messages GROUP BY mess_name, mess_lang HAVING COUNT(*) > 1", null, null, true));
        // the contacts and items lists' SQL (their joins and columns)
        Assert.Contains(ObjectLists.Customers, c => c.Internal);
        Assert.NotNull(ObjectLists.Items);
        // the customer balance the customer and invoice saves write
        Configuration.conn.QueryScriptList("SELECT cust_code, invi_code, tcud_debit, tcud_credit, tcud_date FROM T_CustomersDebit", null, null, true);
    }

    [Fact] // issue 27: a base-database build cut short leaves no base database behind, so the next start builds it again
    public void DbInit_BuildCutShort_LeavesNoBaseDatabase_ForTheNextStart()
    {
        TestDb.Start();
        var saved = Configuration.startup_dir;
        var data = Path.Combine(Path.GetTempPath(), "dbinit_" + Guid.NewGuid().ToString("N"), "Data");
        Directory.CreateDirectory(data);
        var seed = Path.Combine(data, DaltaVio.DbInit.DbInitBuilder.SeedFilename);
        File.WriteAllText(seed, "{ \"rows\": "); // the build stops after making its file
        try
        {
            Configuration.startup_dir = Path.GetDirectoryName(data);
            Assert.True(DaltaVio.DbInit.DbInitBuilder.EnsureDbInit().HasErrors);
            Assert.Equal(new[] { seed }, Directory.GetFiles(data));
        }
        finally
        {
            Configuration.startup_dir = saved;
        }
    }

    static string[] Tables(alneria.Connectivity.ConnBase conn, string cs) => conn.GetTables(null, alneria.Connectivity.TableTypeEnum.Table, null, cs, true)
        .Where(t => !t.Name.StartsWith("sqlite_")).Select(t => t.Name + ": " + string.Join(", ", t.TableFields.Select(f => f.NAME).OrderBy(n => n))).OrderBy(t => t).ToArray();

    [Fact] // A8 `dbkind:Sqlite`: a new data folder's first start builds the SQLite database with the SQL CE kind's tables, and opens it
    public void FirstStart_OfTheSqliteKind_HasTheTablesOfTheSqlCeKind_AndOpens()
    {
        TestDb.Start();
        var sqlce = Tables(Configuration.conn, Configuration.conn.GetCS_INIT());
        Func<string, int> values = cs => Configuration.conn.QueryScriptList("SELECT lval_code FROM ListOfValues", null, cs, true).Count(); // rows the version steps copy
        var sqlcevalues = values(Configuration.conn.GetCS_INIT());
        var saved = (Configuration.Out, Configuration.options);
        var io = new ScriptedOut();
        try
        {
            // _Program.Main: the connection the switch names, the data folder, the base database, the splash's CheckDB and login check
            Configuration.Setup(alneria.Connectivity.DatabaseKindEnum.Sqlite, tornevo.Core.Properties.Settings.Default,
                new[] { typeof(Configuration).Assembly.GetName().Name, typeof(DaltaVio._Program).Assembly.GetName().Name });
            Configuration.SetCommonAppData(Path.Combine(Path.GetTempPath(), "lite_" + Guid.NewGuid().ToString("N")));
            AppDomain.CurrentDomain.SetData("DataDirectory", Configuration.app_dir);
            Configuration.Out = io;
            File.Delete(Path.Combine(Configuration.startup_dir, "Data", Configuration.ConnDefaultDB_INITFilename));
            Assert.True(DaltaVio.DbInit.DbInitBuilder.EnsureDbInit().Finished);

            var first = Deployment.IsFirstRun().GetAwaiter().GetResult();

            Assert.True(first.Finished && first.Object, first.ToString());
            Assert.True(Configuration.conn_singlefile.CheckIfSQLDB(Configuration.conn.GetCS()).GetAwaiter().GetResult().isDB);
            Assert.Empty(io.Shown);
            Assert.Equal(sqlce, Tables(Configuration.conn, Configuration.conn.GetCS()));
            Assert.Equal(sqlcevalues, values(Configuration.conn.GetCS()));
            Assert.True(File.Exists(Path.Combine(Configuration.app_data_dir, "glschema_01.csv")));
            Assert.IsType<int>(Configuration.conn.QueryScriptList("SELECT vtyp_code FROM VoucherTypes", null, Configuration.conn.GetCS(), true)[0]["vtyp_code"]); // the main window's voucher tree reads its codes as int
            // a value that must be unique (the first-run wizard's company details)
            Assert.True(new Individual { AFM = "800999990" }.IsUnique("AFM", null).Is);
        }
        finally
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            (Configuration.Out, Configuration.options) = saved;
            TestDb.Start(); // the SQL CE connection and data folder of the other tests
        }
    }
}

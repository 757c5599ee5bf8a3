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

    [Fact] // C44: every version step does its work on the base database the first start builds, and the voucher types the code names by code are there
    public void FirstStart_HoldsWhatEveryVersionStepMakes()
    {
        TestDb.Start();
        var conn = Configuration.conn;
        var vt = ObjectLists.VoucherTypes.ToDictionary(v => v.Code);
        Assert.NotNull(vt[583].vtyp_credit_voucher);                                               // 2.02.35: ESAETA (a copy of 658), its cancel and credit
        Assert.Contains(ObjectLists.ItemCategories, c => c.Code == 139);                            // and its category
        Assert.Equal(3, conn.QueryScriptList("SELECT cufi_code FROM CustomFields WHERE cufi_code IN (17, 18, 19)", null, null, true).Count()); // 2.02.36
        Assert.Single(conn.QueryScriptList("SELECT flst_code FROM FlowSteps WHERE flst_name = 'SignBoxDllVersion'", null, null, true));  // 2.03.15
        Assert.Subset(vt.Keys.ToHashSet(), new[] { 662, 666, 700, 704, 708, 712 }.ToHashSet());      // 2.03.38
        Assert.Single(conn.QueryScriptList("SELECT lval_code FROM ListOfValues WHERE lval_code = 730", null, null, true));             // 2.04.70
        CommonLists.PopulateMessages(true);                                                          // as the splash reads them
        Assert.Equal("β) ασφάλιστρα κλάδου ζωής 4%", Translations.S("othertaxes_mydata_3"));      // not one of the messages 194, 195 that 2.02.52 and 2.03.38 rewrite
        Assert.Equal("γ) ασφάλιστρα λοιπών κλάδων 15%", Translations.S("othertaxes_mydata_4"));
        Assert.Equal("Παραστατικά Πωλήσεων", vt[525].Name);                                          // a group's name: the message under its Latin name, which has spaces
        // the items' default voucher types (Items.DecideDefaultVoucherTypes), and an invoice's cancel and credit
        Assert.Subset(vt.Keys.ToHashSet(), tornevo.Core.API.Items.DefaultVoucherTypesForSales_ProductsGoods.Concat(tornevo.Core.API.Items.DefaultVoucherTypesForPurchases_ProductsGoods).ToHashSet());
        Assert.True(vt[505].HasCreditVoucher?.Enabled == true && vt[505].HasCancelVoucher?.Enabled == true);
    }

    [Fact] // B9: the base database keeps the keys its model declares (Invoices.cust_code -> Customers), through which a customer's delete finds its invoices and is refused (MetaData.CheckForRelativeRecords: the keys to a customer)
    public void FirstStart_KeepsTheKeysTheModelDeclares()
    {
        var inv = DaltaVio.Tests.Screens.ReportsTests.Issued("300000704", "KEYS-1");
        var customers = Configuration.conn.GetTable("Customers", null, false, null, alneria.Connectivity.TableTypeEnum.Table);
        customers.LoadTableReferencedFK();
        Assert.Contains(customers.TableReferencedFK, k => k.TABLE_NAME == "Invoices" && k.COLUMN_NAME == "cust_code" && k.RelationshipType == tornevo.Core.ORM.RelationshipType.IndividualFK);

        var shown = new ScriptedOut();
        var saved = Configuration.Out;
        Configuration.Out = shown;
        try
        {
            Assert.True(new DaltaVio.MetaData(new DaltaVio.MyUserControl(), null).CheckForRelativeRecords("cust_code", inv.CustomerCode, null, "Customers"));
            Assert.Contains(shown.Shown, s => s.text.Contains("δεν μπορεί να διαγραφεί"));
        }
        finally { Configuration.Out = saved; }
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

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
}

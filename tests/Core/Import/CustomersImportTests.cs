/*
 * Fills the first data row of the customers template workbook and saves it in the temp folder. It
 * runs the customers import, then reads the new customer back by VAT number. The import is
 * expected to end in a licensing exception after its commit, so the exception is recorded and
 * checked instead of failing the test. Output is replaced by ScriptedOut with three Yes replies
 * and restored in finally.
 */
using System.IO;
using System.Linq;
using DevExpress.Spreadsheet;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Admin;
using Xunit;

namespace Core.Tests.Import;

[Collection("AnsiConsole")]
public class CustomersImportTests
{
    [Fact] // C38: a customer written into the customers sheet (the export's template) is added by the customers import
    public void ACustomerOfTheSheet_IsImported()
    {
        TestDb.Start();
        ItemsImportTests.NoCopyOfTheDatabase();
        var saved = Configuration.Out;
        try
        {
            // Three Yes replies cover the import's questions. Any further dialog gets
            // OutResult.None.
            Configuration.Out = new ScriptedOut(OutResult.Yes, OutResult.Yes, OutResult.Yes);
            var info = SupportImport_Customers.ImportXlsXFileInfoForCustomers;
            var wb = new Workbook();
            Assert.True(wb.LoadDocument(Path.Combine(Configuration.startup_dir, info.TemplateFilePath)));
            var sheet = wb.Worksheets[0];
            // Each cell's column is looked up by field name in Fieldnames, so the template's
            // column order does not matter. A name missing from Fieldnames gives index -1.
            foreach (var (name, value) in new[] { ("IsSales", "1"), ("CustomerType", "Corporate"), ("Name", "Εισαγωγή Α.Ε."), ("VatNumber", "800999990"),
                ("Occupation", "Εμπόριο"), ("Address", "Σταδίου 12"), ("Area", "Αθήνα"), ("PostalCode", "10564"), ("CountryCode", "1") })
                sheet[info.Idx_FirstDataRow, info.Fieldnames.IndexOf(name)].SetValue(value);
            var file = Path.Combine(Configuration.app_temp_dir, "customers.xlsx");
            wb.SaveDocument(file, DocumentFormat.Xlsx);

            // Wait wraps the task's failure in an AggregateException, which is why the check below
            // unwraps it with GetBaseException.
            var error = Xunit.Record.Exception(() => SupportImport_Customers.CustomersImportFile(info, file, null, null, true).Wait());

            // committed; then the re-keyed copy of the database stops at the licence check, as the items import does
            Assert.IsAssignableFrom<wyDay.TurboActivate.TurboActivateException>(error?.GetBaseException());
            // If the import added nothing, no row is found and the read below fails.
            var row = Configuration.conn.SelectLocalRecord("Customers", "cust_afm = '800999990'", null);
            Assert.Equal(("Εισαγωγή Α.Ε.", "Σταδίου 12"), ((string)row["cust_name"], (string)row["cust_address"]));
        }
        finally
        {
            Configuration.Out = saved;
        }
    }
}

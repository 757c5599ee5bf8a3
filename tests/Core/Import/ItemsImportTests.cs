using System.IO;
using System.Linq;
using DevExpress.Spreadsheet;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Admin;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.Import;

[Collection("AnsiConsole")]
public class ItemsImportTests
{
    // The import keeps copies of the database named by the second (DB.sdf-yyyyMMdd-HHmmss.bak, and DB#_yyyyMMdd_HHmmss_N.sdf in
    // the temp folder): the other test's copies may have those names.
    internal static void NoCopyOfTheDatabase()
    {
        foreach (var f in Directory.GetFiles(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename + "-*.bak")) File.Delete(f);
        if (Directory.Exists(Configuration.app_temp_dir)) foreach (var f in Directory.GetFiles(Configuration.app_temp_dir, "*#_*.sdf")) File.Delete(f);
    }

    [Fact] // C38: the items exported to the spreadsheet (as the items list exports them), edited and a row added, are imported back
    public void ExportedItems_EditedInTheSheet_AreImported()
    {
        TestDb.Start();
        NoCopyOfTheDatabase();
        var saved = (Configuration.Out, Configuration2.OpenSpreadsheetInApp);
        var answers = new ScriptedOut(OutResult.Yes, OutResult.Yes, OutResult.Yes);
        try
        {
            var item = new Item { Visible = true, IsSales = true, CodeName = "ΕΞΑ-1", Description = "Πριν", CategoryBooks = 224,
                IncludeinInvoices = tornevo.Core.PersistentData.ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == tornevo.Core.ORM.Model.myDATA.InvoiceType.Item11).lval_code.ToString() };
            var added = Items.Edit(new Provider<Item>(item, 0), false);
            Assert.True(added.Finished, added.ErrorsToString);
            string file = null;
            Configuration2.OpenSpreadsheetInApp = (f, _) => { file = f; return new Result(); }; // the program opens the export in its spreadsheet
            Configuration.Out = answers;
            var info = SupportImport_Items.ImportXlsXFileInfoForItems;

            SupportImport_Items.ExportFileAllItems(info, info.DefaultExportFilename);

            var wb = new Workbook();
            Assert.True(wb.LoadDocument(file));
            var sheet = wb.Worksheets[0];
            var col = sheet.Rows[info.Idx_FieldNamesRow].ExistingCells.ToDictionary(c => c.DisplayText, c => c.ColumnIndex);
            var row = Enumerable.Range(info.Idx_FirstDataRow, 50).First(r => sheet[r, col["CodeName"]].DisplayText == "ΕΞΑ-1");
            sheet[row, col["Description"]].SetValue("Μετά");
            var next = Enumerable.Range(info.Idx_FirstDataRow, 50).First(r => sheet[r, col["CodeName"]].DisplayText == "");
            foreach (var (name, value) in new[] { ("IsSales", "1"), ("CodeName", "ΕΞΑ-2"), ("Description", "Νέο"), ("CategoryBooks", "224"), ("IncludeinInvoices", sheet[row, col["IncludeinInvoices"]].DisplayText) })
                sheet[next, col[name]].SetValue(value);
            wb.SaveDocument(file, DocumentFormat.Xlsx);

            var error = Xunit.Record.Exception(() => SupportImport_Items.ItemsImportFile(info, file, null, null, true).Wait());

            // the rows are committed; the copy of the database re-keyed with the owner's key then stops at the licence check
            // (before it, the trial file's backup copy does not validate with the backup password: an error is shown, as BackupTests say)
            Assert.IsAssignableFrom<wyDay.TurboActivate.TurboActivateException>(error?.GetBaseException());
            var rows = Configuration.conn.QueryScriptList("SELECT item_codename, item_desc FROM Items WHERE item_codename LIKE 'ΕΞΑ-%'", nocache: true);
            Assert.Equal(new[] { ("ΕΞΑ-1", "Μετά"), ("ΕΞΑ-2", "Νέο") }, rows.Select(r => ((string)r["item_codename"], (string)r["item_desc"])).OrderBy(r => r.Item1));
        }
        finally
        {
            (Configuration.Out, Configuration2.OpenSpreadsheetInApp) = saved;
        }
    }

    [Fact] // a sheet whose field-names row is not the items format (a column renamed) is refused there: its rows are not imported
    public void ASheetWithAnotherFieldNamesRow_IsRefused_AndNothingImported()
    {
        TestDb.Start();
        NoCopyOfTheDatabase();
        var saved = Configuration.Out;
        var answers = new ScriptedOut(OutResult.Yes, OutResult.OK);
        try
        {
            Configuration.Out = answers;
            var info = SupportImport_Items.ImportXlsXFileInfoForItems;
            var wb = new Workbook();
            Assert.True(wb.LoadDocument(Path.Combine(Configuration.startup_dir, info.TemplateFilePath)));
            var sheet = wb.Worksheets[0];
            sheet[info.Idx_FieldNamesRow, 2].SetValue("Περιγραφή");
            foreach (var (i, value) in new[] { (0, "1"), (1, "ΕΞΑ-9"), (2, "Άλλο"), (3, "224"), (7, "505") })
                sheet[info.Idx_FirstDataRow, i].SetValue(value);
            var file = Path.Combine(Configuration.app_temp_dir, "other-format.xlsx");
            wb.SaveDocument(file, DocumentFormat.Xlsx);

            SupportImport_Items.ItemsImportFile(info, file, null, null, true).Wait();

            Assert.Contains(answers.Shown, s => s.type == DialogType.Error && s.text.StartsWith(string.Format(Resource1.Import_ErrorsFound, 1)));
            Assert.Empty(Configuration.conn.QueryScriptList("SELECT item_code FROM Items WHERE item_codename = 'ΕΞΑ-9'", nocache: true));
        }
        finally
        {
            Configuration.Out = saved;
        }
    }
}

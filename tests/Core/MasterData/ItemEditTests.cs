using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using Xunit;

namespace Core.Tests.MasterData;

[Collection("AnsiConsole")]
public class ItemEditTests
{
    static Item Sales(string code, int category) =>
        new Item { Visible = true, IsSales = true, CodeName = code, Description = "Είδος " + code, CategoryBooks = category, IncludeinInvoices = ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == tornevo.Core.ORM.Model.myDATA.InvoiceType.Item11).lval_code.ToString() };

    [Fact] // C33: a sales item of a sales books category is saved as the item form saves it, with the options' VAT rate
    public void Item_IsSaved_WithTheDefaultVatRate()
    {
        TestDb.Start();
        var item = Sales("ΕΙΔ-1", 224);

        var r = Items.Edit(new Provider<Item>(item, 0), false);

        Assert.True(r.Finished, r.ErrorsToString);
        var back = Configuration.conn.ORMObject<Item>("item_code = " + item.Code);
        Assert.Equal(("ΕΙΔ-1", 224), (back.CodeName, back.CategoryBooks));
        Assert.True(back.UseDefaultFPA);
    }

    [Fact] // a sales item in a purchases category, a taken code and a code with '*' inside are refused
    public void Item_WithAPurchasesCategory_ATakenCode_OrAnInnerAsterisk_IsRefused()
    {
        TestDb.Start();
        Assert.True(Items.Edit(new Provider<Item>(Sales("ΕΙΔ-2", 224), 0), false).Finished);

        Assert.Equal(nameof(Item.CategoryBooks), Items.Edit(new Provider<Item>(Sales("ΕΙΔ-3", 201), 0), false).Items.Single().Field);
        Assert.Equal(nameof(Item.CodeName), Items.Edit(new Provider<Item>(Sales("ΕΙΔ-2", 224), 0), false).Items.Single().Tag);
        Assert.Equal(nameof(Item.CodeName), Items.Edit(new Provider<Item>(Sales("Α*Β", 224), 0), false).Items.Single().Tag);
    }

    [Fact] // B15: the item form reads the CPV codes through AsyncHelperUI.RunAsync on the UI thread (message loop, open form); the read of their CSV resumes after an await, and the call returns the codes instead of hanging
    public void CpvCodes_ReadFromTheirCsv_ThroughRunAsync_OnTheUIThread_AreReturned()
    {
        TestDb.Start();
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cpv-" + Guid.NewGuid().ToString("N"))).FullName;
        File.WriteAllText(Path.Combine(dir, "CPVCodes.csv"), "Κωδικός CPV,Περιγραφή,Description\n03000000-1,Γεωργικά προϊόντα,Agricultural products\n");
        var helper = ObjectLists.CPVHelper;
        ObjectLists.CPVHelper = new CsvUtils("CPVCodes.csv", dir);
        ObjectLists.ResetCPVCodes();
        System.Collections.Generic.List<tornevo.Core.ORM.Model.External.CPVRecord> codes = null;
        var thread = new Thread(() =>
        {
            var form = new Form();
            // Handed to the message loop from Load, so that it runs as a click's handler does: inside the running loop.
            form.Load += (s, e) => form.BeginInvoke((Action)(() => { AsyncHelperUI.RunAsync(async () => codes = await ObjectLists.CPVCodes()); form.Close(); }));
            Application.Run(form);
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;     // a hang does not keep the test run alive
        try
        {
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(30)), "RunAsync did not return on the UI thread");
            Assert.Equal("03000000-1", codes.Single().Code);
        }
        finally
        {
            ObjectLists.CPVHelper = helper;
            ObjectLists.ResetCPVCodes();
            Directory.Delete(dir, true);
        }
    }
}

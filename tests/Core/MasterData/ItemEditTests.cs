using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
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
}

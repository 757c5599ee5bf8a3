using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;
using Xunit;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.Record;

[Collection("AnsiConsole")]
public class InventoryTests
{
    [Fact] // C34: inventory movements are kept for the goods voucher types when the edition has the inventory module (the unregistered start lets every module be tried)
    public void Inventory_NeedsAGoodsVoucherType_AndTheModule()
    {
        TestDb.Start();
        var goods = Sales(InvoiceType.Item11, Line(1, 10, 0.24m));
        var services = Sales(InvoiceType.Item21, Line(1, 10, 0.24m));
        try
        {
            ModulesAccess.Init(null, isdemo: true);                        // RegistrationPanel without activation
            Assert.True(ItemsInventoryEdit.Validate(goods, true).Finished);
            Assert.False(ItemsInventoryEdit.Validate(services, true).Finished);

            ModulesAccess.Init("Commercial");                              // an edition without the module
            var refused = ItemsInventoryEdit.Validate(goods, true);
            Assert.Contains(ModulesAccess.GetProductDescription(), refused.GetFirstError.Message);
        }
        finally { ModulesAccess.Init(null, isdemo: true); }
    }

    [Fact] // C34: a goods item's purchase pair ('Δημιουργία είδους αγορών') is made with the purchases' default voucher types (Items.DefaultVoucherTypesForPurchases_ProductsGoods)
    public void GoodsItem_GetsItsPurchasePair()
    {
        TestDb.Start();
        ModulesAccess.Init(null, isdemo: true);
        var item = new tornevo.Core.ORM.Model.Item { Visible = true, IsSales = true, CodeName = "INV-PAIR", Description = "Είδος αποθήκης", CategoryBooks = 224 };
        var saved = Items.Edit(new Provider<tornevo.Core.ORM.Model.Item>(item, 0), false);
        Assert.True(saved.Finished, saved.ErrorsToString);

        var pair = Items.ProcessItemPairCreationForInventory(item, false);

        Assert.True(pair.Finished, pair.ErrorsToString);
        Assert.False(pair.Object.IsSales);
        Assert.Equal(Items.DefaultVoucherTypesForPurchases_ProductsGoods.OrderBy(c => c), pair.Object.IncludeinInvoices.Split(',').Select(int.Parse).OrderBy(c => c));
    }
}

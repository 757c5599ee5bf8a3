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
        item.SetIncludeinInvoices(Items.DefaultVoucherTypesForSales_ProductsGoods);    // as the item form fills a new goods item
        var saved = Items.Edit(new Provider<tornevo.Core.ORM.Model.Item>(item, 0), false);
        Assert.True(saved.Finished, saved.ErrorsToString);
        tornevo.Core.PersistentData.ObjectLists.ResetItems();                  // as the item form does after a save

        var pair = Items.ProcessItemPairCreationForInventory(item, false);

        Assert.True(pair.Finished, pair.ErrorsToString);
        Assert.False(pair.Object.IsSales);
        Assert.Equal(Items.DefaultVoucherTypesForPurchases_ProductsGoods.OrderBy(c => c), pair.Object.IncludeinInvoices.Split(',').Select(int.Parse).OrderBy(c => c));
    }

    [Fact] // C34: a purchase of a goods item takes it into the stock and a sale takes it out (VoucherType.InvoiceQuantityTransaction: the purchase, a Credit to its supplier, receives), so the stock is what is left
    public void PurchaseAndSale_LeaveTheStockTheDifference()
    {
        TestDb.Start();
        ModulesAccess.Init(null, isdemo: true);
        var item = new tornevo.Core.ORM.Model.Item { Visible = true, IsSales = true, CodeName = "INV-MOVE", Description = "Είδος αποθήκης", CategoryBooks = 224 };
        item.SetIncludeinInvoices(Items.DefaultVoucherTypesForSales_ProductsGoods);    // as the item form fills a new goods item
        Assert.True(Items.Edit(new Provider<tornevo.Core.ORM.Model.Item>(item, 0), false).Finished);
        tornevo.Core.PersistentData.ObjectLists.ResetItems();
        var pair = Items.ProcessItemPairCreationForInventory(item, false).Object;
        var supplier = MasterData.CustomerEditTests.Saved(MasterData.CustomerEditTests.Company("300000507"));
        var bought = Line(10, 5, 0.24m); bought.ItemCode = pair.Code;
        var purchase = new tornevo.Core.ORM.Model.Invoice { VoucherType = 560, Manual = true, InternalCode = "INV-MOVE", Date = System.DateTime.Today, IsSales = false, TaxType = (int)TaxTypeEnum.Basic,
            Items = new[] { bought }.ToList(), IsNotDeliveryNote = true, CustomerCode = supplier.Code, Billto = supplier.Address };
        var saved = Invoices.Edit(new Provider<tornevo.Core.ORM.Model.Invoice>(purchase, 0));
        Assert.True(saved.Finished, saved.ErrorsToString);
        var sold = Line(3, 10, 0.24m); sold.ItemCode = item.Code;
        Assert.True(RecordTests.Record(RecordTests.Draft("300000600", sold)).result.Finished);

        var moves = Configuration.conn.QueryScriptList($"select itin_quantity from T_ItemsInventory where item_code_sales = {item.Code}", null, null, true);
        Assert.Equal(7m, moves.Sum(r => System.Convert.ToDecimal(r["itin_quantity"])));
    }
}

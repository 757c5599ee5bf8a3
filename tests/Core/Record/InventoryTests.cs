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
}

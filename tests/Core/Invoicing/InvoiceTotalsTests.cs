using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using Xunit;

namespace Core.Tests.Invoicing;

[Collection("AnsiConsole")]
public class InvoiceTotalsTests
{
    /// <summary>A sales invoice of the program's voucher type for that myDATA type, dated today, as the invoice form starts one.</summary>
    internal static Invoice Sales(InvoiceType type, params InvoiceItem[] items) => new Invoice
    {
        VoucherType = ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == type).Code,
        Date = DateTime.Today, IsSales = true, TaxType = (int)tornevo.Core.TaxTypeEnum.Basic, Items = items.ToList(),
        IsNotDeliveryNote = true,                                       // the form's check box: not a delivery note (no move purpose)
    };

    internal static InvoiceItem Line(decimal quantity, decimal unit, decimal tax, decimal discount = 0) =>
        new InvoiceItem { Visible = true, Description = "Είδος", Quantity = quantity, UnitValue = unit, Tax = tax, Discount = discount };

    [Fact] // C2: the invoice totals and the VAT analysis per rate, as the invoice form recalculates them (hidden lines left out)
    public void UpdateTotalAmount_SumsTheVisibleLines_PerVatRate()
    {
        TestDb.Start();
        var hidden = Line(1, 1000, 0.24m);
        hidden.Visible = false;
        var inv = Sales(InvoiceType.Item11, Line(3, 10, 0.24m, discount: 20), Line(1, 50, 0.13m), hidden);

        Invoices.UpdateTotalAmount(inv);

        Assert.Equal((74m, 12.26m, 6m, 86.26m), (inv.TotalNet, inv.TotalTax, inv.TotalDiscount, inv.TotalBeforeDtax));
        Assert.Equal(86.26m, inv.TotalAfterDTax);
        Assert.Equal(new[] { (0.24m, 24m, 5.76m), (0.13m, 50m, 6.50m) }, inv.FPAAnalysis.Select(f => (f.FPAValue, f.NetAmount, f.FPAAmount)));
    }

    [Fact] // a manual VAT total above zero replaces the computed one, and the gross follows it
    public void UpdateTotalAmount_ManualVatTotal_ReplacesTheComputedOne()
    {
        TestDb.Start();
        var inv = Sales(InvoiceType.Item11, Line(1, 100, 0.24m));
        inv.TotalTaxManual = 23.99m;

        Invoices.UpdateTotalAmount(inv);

        Assert.Equal((100m, 23.99m, 123.99m), (inv.TotalNet, inv.TotalTax, inv.TotalBeforeDtax));
    }
}

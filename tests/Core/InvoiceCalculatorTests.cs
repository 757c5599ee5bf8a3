using tornevo.Core.API;
using tornevo.Core.API.InvoiceCalculations;
using Xunit;

namespace Core.Tests;

public class InvoiceCalculatorTests
{
    // The calculator takes lines through its protected CalculateLineItem; this opens it to the tests.
    class Calculator : InvoiceCalculator
    {
        public Calculator() : base(InvoiceCalculationsUse.TestOnly) { }
        public Result<CalculationResult<InvoiceLineItem>> Line(InvoiceLineItem item) => CalculateLineItem(item);
    }

    static InvoicingVATRate Vat24 => new InvoicingVATRate("24%", 0.24m, 4);

    [Fact] // the invoice calculator computes the lines and totals of an invoice with VAT and a discount
    public void Invoice_WithVatAndDiscount_GetsLinesAndTotals()
    {
        var calc = new Calculator();
        Assert.False(calc.Line(new InvoiceLineItem("A", 3, Vat24, 10m, null, null, 10m)).HasErrors);  // 3 x 10.00 - 10%
        Assert.False(calc.Line(new InvoiceLineItem("B", 2, Vat24, 5m, null, null, 0m)).HasErrors);    // 2 x 5.00

        var totals = calc.CalculateInvoiceTotals();

        Assert.False(totals.HasErrors);
        var a = calc.LineItems[0].FinalLineItem;
        Assert.Equal(27.00m, a.NetAmount.Value);
        Assert.Equal(6.48m, a.VATAmount.Value);
        Assert.Equal(33.48m, a.GrossAmount.Value);
        Assert.Equal(37.00m, calc.Totals.TotalNet.Value);
        Assert.Equal(8.88m, calc.Totals.TotalVAT.Value);
        Assert.Equal(45.88m, calc.Totals.TotalGross.Value);
        var vat = Assert.Single(calc.Totals.VATSummary).Value.FinalLineItem;
        Assert.Equal(8.88m, vat.VATAmount);
        Assert.Empty(calc.InconsistentLines);
    }

    [Fact] // a line's net is an amount: two decimals, not the five of a unit price
    public void LineNet_IsRoundedToTwoDecimals()
    {
        var calc = new Calculator();
        calc.Line(new InvoiceLineItem("A", 3, Vat24, 10.333m, null, null, 0m));   // exact net 30.999

        var line = calc.LineItems[0].FinalLineItem;
        Assert.Equal(31.00m, line.NetAmount.Value);
        Assert.Equal(38.44m, line.GrossAmount.Value);
    }

    [Fact] // decomposition: a gross price with VAT and discount gives back net and unit price
    public void GrossWithVatAndDiscount_IsDecomposed()
    {
        var calc = new Calculator();
        var res = calc.Line(new InvoiceLineItem("C", 2, Vat24, null, null, 111.60m, 10m));

        Assert.False(res.HasErrors);
        var line = res.Object.FinalLineItem;
        Assert.Equal(90.00m, line.NetAmount.Value);
        Assert.Equal(21.60m, line.VATAmount.Value);
        Assert.Equal(50m, line.UnitValue.Value);      // 90 / 0.9 / 2
        Assert.Equal(24m, line.VATRate.Value * 100);
    }

    [Fact] // quantity, price and gross with no discount given: the discount is worked out
    public void DiscountPercent_IsWorkedOutFromGross()
    {
        var calc = new Calculator();
        var res = calc.Line(new InvoiceLineItem("D", 2, Vat24, 50m, null, 111.60m, null));

        Assert.False(res.HasErrors);
        var line = res.Object.FinalLineItem;
        Assert.Equal(10m, line.DiscountPercent.Value);
        Assert.Equal(90.00m, line.NetAmount.Value);
        Assert.Equal(21.60m, line.VATAmount.Value);
    }
}

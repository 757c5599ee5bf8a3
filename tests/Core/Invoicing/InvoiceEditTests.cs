using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Core.Tests.MasterData;
using Xunit;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.Invoicing;

[Collection("AnsiConsole")]
public class InvoiceEditTests
{
    static Invoice ToCompany(Individual customer, params InvoiceItem[] items)
    {
        var inv = Sales(InvoiceType.Item11, items);
        inv.CustomerCode = customer.Code;
        inv.Billto = customer.Address;
        return inv;
    }

    [Fact] // C3: a sales invoice to a company is saved as a draft with its lines and totals, as the invoice form saves it
    public void Invoice_IsSavedAsADraft_WithItsLinesAndTotals()
    {
        TestDb.Start();
        var customer = CustomerEditTests.Saved(CustomerEditTests.Company("123456783"));
        var inv = ToCompany(customer, Line(3, 10, 0.24m, discount: 20), Line(1, 50, 0.13m));

        var r = Invoices.Edit(new Provider<Invoice>(inv, 0));

        Assert.True(r.Finished, r.ErrorsToString);
        var back = Configuration.conn.ORMObject<Invoice>("invi_code = " + inv.Code);
        back.LoadChildren(true);
        Assert.True(back.IsDraft);
        Assert.Equal((customer.Code, 74m, 86.26m), (back.CustomerCode, back.TotalNet, back.TotalAfterDTax));
        Assert.Equal(new[] { 24m, 50m }, back.Items.Select(i => i.Net).OrderBy(n => n));
    }

    [Fact] // an invoice to a company without billing address is refused, and nothing is saved
    public void Invoice_ToACompanyWithoutBillingAddress_IsRefused()
    {
        TestDb.Start();
        var inv = ToCompany(CustomerEditTests.Saved(CustomerEditTests.Company("555444337")), Line(1, 10, 0.24m));
        inv.Billto = null;

        var r = Invoices.Edit(new Provider<Invoice>(inv, 0));

        Assert.Equal("BillTo", Assert.Single(r.Items).Tag);
        Assert.True(inv.Code <= 0);
    }

    [Fact] // a recorded (manual) invoice posts its VAT analysis: one row per rate, read back through the model
    public void RecordedInvoice_PostsItsVatAnalysis()
    {
        TestDb.Start();
        var inv = ToCompany(CustomerEditTests.Saved(CustomerEditTests.Company("333444553")), Line(2, 25, 0.24m), Line(1, 50, 0.13m));
        (inv.Manual, inv.InternalCode) = (true, "41");

        Assert.True(Invoices.Edit(new Provider<Invoice>(inv, 0)).Finished);

        var rows = Configuration.conn.ORMListObject<T_TaxCredit>("invi_code = " + inv.Code, nocache: true).OrderBy(t => t.FPACode);
        Assert.Equal(new[] { (50m, 12m, VatAmountKind.ItemNetAmount), (50m, 6.5m, VatAmountKind.ItemNetAmount) },
            rows.Select(t => (t.NetAmount, t.FPAAmount, t.VatAmountKind)));
    }

    [Fact] // C6: a 0% line at the basic VAT category needs a VAT exemption reason (myDATA category 7); without VAT (category 8) it does not
    public void ZeroRateLine_NeedsAVatExemptionReason_UnlessTheInvoiceIsWithoutVat()
    {
        TestDb.Start();
        var inv = ToCompany(CustomerEditTests.Saved(CustomerEditTests.Company("101010100")), Line(1, 10, 0.24m), Line(1, 50, 0m));

        Assert.Equal(new[] { false, true }, inv.Items.Select(i => InvoiceItems.CheckIfVatExemptionIsRequired(i, inv)));
        var refused = InvoiceItems.ValidateEdit(new Provider<InvoiceItem>(inv.Items[1], 0), inv);
        Assert.Equal(nameof(InvoiceItem.VatExemptionCategoryCode), Assert.Single(refused.Items).Field);

        inv.TaxType = (int)TaxTypeEnum.Without;
        Assert.False(InvoiceItems.CheckIfVatExemptionIsRequired(inv.Items[1], inv));
        Assert.True(InvoiceItems.ValidateEdit(new Provider<InvoiceItem>(inv.Items[1], 0), inv).Finished);
    }
}

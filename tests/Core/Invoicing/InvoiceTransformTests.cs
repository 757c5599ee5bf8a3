using System;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Core.Tests.MasterData;
using Xunit;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.Invoicing;

[Collection("AnsiConsole")]
public class InvoiceTransformTests
{
    static Invoice Saved(bool manual, string afm)
    {
        var customer = CustomerEditTests.Saved(CustomerEditTests.Company(afm));
        var inv = Sales(InvoiceType.Item11, Line(2, 25, 0.24m));
        (inv.CustomerCode, inv.Billto, inv.Manual, inv.InternalCode) = (customer.Code, customer.Address, manual, manual ? "17" : null);
        var r = Invoices.Edit(new Provider<Invoice>(inv, 0));
        Assert.True(r.Finished, r.ErrorsToString);
        return Configuration.conn.ORMObject<Invoice>("invi_code = " + inv.Code);
    }

    [Fact] // C4: a recorded (manual) invoice is copied into a new one with its lines and totals, as the invoice list's Copy does
    public void ManualInvoice_IsCopied_IntoANewInvoice()
    {
        TestDb.Start();
        var source = Saved(manual: true, "094019245");

        var copy = Invoices.Transform(new Provider<Invoice>(source), TransformInvoiceEnum.Copy);

        Assert.True(copy.Finished, copy.ErrorsToString);
        Assert.NotEqual(source.Code, copy.Object.Code);
        Assert.True(copy.Object.Code > 0);
        Assert.Equal((source.CustomerCode, 62m), (copy.Object.CustomerCode, copy.Object.TotalAfterDTax));
    }

    [Fact] // only manual or final invoices are copied, never into a future date
    public void Copy_OfADraft_OrIntoTheFuture_IsRefused()
    {
        TestDb.Start();
        var draft = Saved(manual: false, "111222336");
        var manual = Saved(manual: true, "222333440");

        Assert.False(Invoices.Transform(new Provider<Invoice>(draft), TransformInvoiceEnum.Copy).Finished);
        Assert.False(Invoices.Transform(new Provider<Invoice>(manual), TransformInvoiceEnum.Copy, new_invi_date: Configuration.Now.AddDays(2)).Finished);
    }
}

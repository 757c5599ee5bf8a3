using System;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Core.Tests.MasterData;
using Core.Tests.Record;
using tornevo.Core.PersistentData;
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

    [Fact] // issue 31: the invoice list's 'Από δελτίο αποστολής' -> 'Τιμολόγιο Πώλησης' makes of a recorded delivery note (506) a sales invoice (505) with the note's lines, related to it
    public void DeliveryNote_IsTransformedIntoASalesInvoice_WithItsLines()
    {
        TestDb.Start();
        var item = new Item { Visible = true, IsSales = true, CodeName = "ΔΑ-ΤΙΜ", Description = "Είδος δελτίου", CategoryBooks = 224 };
        item.SetIncludeinInvoices(Items.DefaultVoucherTypesForSales_ProductsGoods);    // (505 and 506 among them) as the item form fills a new goods item
        Assert.True(Items.Edit(new Provider<Item>(item, 0), false).Finished);
        ObjectLists.ResetItems();
        var line = Line(3, 25, 0.24m); line.ItemCode = item.Code;
        var note = RecordTests.Draft("200000100", line);
        (note.VoucherType, note.IsNotDeliveryNote, note.ShippingPurpose) = (506, false, ObjectLists.ListOfValues.First(x => x.Type == "shipping_purpose").Code);
        note.Items[0].UnitMeasurementCode = ObjectLists.ListOfValues.First(x => x.Type == "unitmeasurement").Code;
        Assert.True(RecordTests.Record(note).result.Finished);

        var r = Invoices.Transform(new Provider<Invoice>(note.Code, 0L), TransformInvoiceEnum.CopyChangeType, 505, null, null);

        Assert.True(r.Finished, r.ErrorsToString);
        Assert.Equal(note.Code, r.Object.rel_inv_init_2);
        var invoice = RecordTests.Reloaded(r.Object);
        Assert.Equal((505, 93m), (invoice.VoucherType, invoice.TotalAfterDTax));
        Assert.Equal(3m, Assert.Single(invoice.Items).Quantity);
    }

    [Fact] // issue 31: a recorded sales invoice's 'Πιστωτικό' (the list's command) makes the credit note of its type (505's credit voucher), related to it, and the credit note is recorded
    public void RecordedSalesInvoice_GetsItsCreditNote_WhichIsRecorded()
    {
        TestDb.Start();
        var inv = RecordTests.Draft("200000111", Line(1, 25, 0.24m));
        Assert.True(RecordTests.Record(inv).result.Finished);

        var r = Invoices.Transform(new Provider<Invoice>(inv.Code, 0L), TransformInvoiceEnum.Credit, null, null, null);

        Assert.True(r.Finished, r.ErrorsToString);
        Assert.Equal((ObjectLists.GetVoucherType(505).vtyp_credit_voucher, 31m), (r.Object.VoucherType, r.Object.TotalAfterDTax));
        var (recorded, _) = RecordTests.Record(r.Object);
        Assert.True(recorded.Finished, recorded.ErrorsToString);
        var credit = RecordTests.Reloaded(r.Object);
        Assert.Equal((true, inv.Code), (credit.IsFinal, credit.InitialOfThisCode));
    }
}

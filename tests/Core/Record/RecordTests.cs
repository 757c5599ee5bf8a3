using System;
using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Core.Tests.MasterData;
using Xunit;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.Record;

[Collection("AnsiConsole")]
public class RecordTests
{
    /// <summary>The company details the options screen saves (a fresh start leaves the owner blank: no issuer country), then the options reloaded.</summary>
    internal static void Owner()
    {
        if (Configuration2.options.Owner.CountryCode != null) return;
        var owner = Configuration.conn.ORMObject<Individual>(Configuration2.options.Owner.Code);
        (owner.CustomerType, owner.Name, owner.AFM, owner.Occupation, owner.Address, owner.PostalCode, owner.Area, owner.CountryCode) =
            (CustomerTypeEnum.Corporate, "Εκδότης Α.Ε.", "200000067", "Εμπόριο", "Σταδίου 1", "10564", "Αθήνα", 1);
        Assert.True(Customers.Edit(new Provider<Individual>(owner, 0)).Finished);
        tornevo.Core.Program.Init();
        Configuration.options.UpdateOptionsObjects();
    }

    /// <summary>A draft sales invoice (1.1) to a new company, not a delivery note (the form's check box), saved as the form saves it.</summary>
    internal static Invoice Draft(string afm, params InvoiceItem[] items)
    {
        Owner();
        var customer = CustomerEditTests.Saved(CustomerEditTests.Company(afm));
        var inv = Sales(InvoiceType.Item11, items);
        (inv.CustomerCode, inv.Billto, inv.IsNotDeliveryNote) = (customer.Code, customer.Address, true);
        return inv;
    }

    /// <summary>Records the invoice without prompts, as the batch copy (SupportCore CreateInvoicesFromCopy) does.</summary>
    internal static (Result result, Result after) Record(Invoice inv)
    {
        var auto = ConsoleOut.AutoResult;
        ConsoleOut.AutoResult = OutResult.None;
        try
        {
            Result after = null;
            var r = Invoices.Record(new Provider<Invoice>(inv, 0), MyDATAProviders.Provider_IAPR, x => after = x, forApi: true).GetAwaiter().GetResult();
            return (r, after);
        }
        finally { ConsoleOut.AutoResult = auto; }
    }

    internal static Invoice Reloaded(Invoice inv)
    {
        var back = Configuration.conn.ORMObject<Invoice>("invi_code = " + inv.Code);
        back.LoadChildren(true);
        back.LoadForeignKeyObjects(true);
        return back;
    }

    [Fact] // C5: a draft is recorded (issued): final, numbered, the customer's transaction posted; the send to myDATA that follows stops at the trial check
    public void Record_IssuesTheInvoice_AndTheSendStopsAtTheTrialCheck()
    {
        TestDb.Start();
        var inv = Draft("200000018", Line(3, 10, 0.24m, discount: 20), Line(1, 50, 0.13m));

        var (r, after) = Record(inv);

        Assert.True(r.Finished, r.ErrorsToString);
        Assert.True(after.Finished, after.ErrorsToString);
        var back = Reloaded(inv);
        Assert.True(back.IsFinal);
        Assert.False(string.IsNullOrEmpty(back.InternalCode));
        var debit = Configuration.conn.SelectLocalRecords("T_CustomersDebit", "invi_code = " + inv.Code, nocache: true);
        Assert.Equal(86.26m, debit.Sum(d => d["tcud_credit"] is DBNull or null ? 0 : Convert.ToDecimal(d["tcud_credit"])));   // a debit voucher posts to tcud_credit (Invoices.UpdateTransactions)
        var send = Invoices.SendInvoice(new Provider<Invoice>(back, 0), MyDATAProviders.Provider_IAPR).GetAwaiter().GetResult();
        Assert.Equal(Resource1.Common_NotSupportedInTrialMode, send.GetFirstError?.Message);
    }

    [Fact] // a recorded invoice is not recorded again, a manual one is never recorded, and a delivery note needs its move purpose
    public void Record_RefusesFinalAndManualInvoices_AndADeliveryNoteWithoutMovePurpose()
    {
        TestDb.Start();
        var recorded = Draft("200000020", Line(1, 10, 0.24m));
        Assert.True(Record(recorded).result.Finished);
        var manual = Draft("200000031", Line(1, 10, 0.24m));
        (manual.Manual, manual.InternalCode) = (true, "12");
        var deliverynote = Draft("200000043", Line(1, 10, 0.24m));
        deliverynote.IsNotDeliveryNote = false;

        Assert.Equal(Resource1.InvoiceEdit_InvoiceIsAlreadyFinal, Record(Reloaded(recorded)).result.GetFirstError.Message);
        Assert.Equal(Resource1.InvoiceEdit_VoucherDoesNotSupportRecording, Record(manual).result.GetFirstError.Message);
        Assert.Equal(nameof(Invoice.MovePurpose), Record(deliverynote).result.GetFirstError.Tag);
        Assert.False(deliverynote.IsFinal);
    }
}

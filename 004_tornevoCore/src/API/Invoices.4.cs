/*
 * Helpers for invoice transmission: choosing which myDATA provider is used, building file names,
 * tax totals and payment types, picking the invoice type used for classification, and recording an
 * invoice through a signing box or POS terminal. The main flow starts in RecordBackgroundThread.
 * It exports the invoice under its next internal code, sends the resulting document for signing,
 * and on success hands the signature to CompleteInvoiceRecord. CompleteInvoiceRecord then saves
 * the signing, totals, transactions and final code inside one locked transaction. Each path ends
 * either in CompleteInvoiceRecord, which reports through the runafter callback, or in
 * CannotUseSignBox, which restores the app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using static tornevo.Core.Translations;

namespace tornevo.Core.API {

public partial class Invoices : APIClass {

#nullable disable

    /// <summary>
    /// returns a lot of diagnostics if something went wrong
    /// </summary>
    /// <param name="myDATAProvider">null, means default IAPR</param>
    /// <param name="vt"></param>
    /// <returns></returns>
    public static ResultItem IsOtherMyDATAProvider(MyDATAProviders? myDATAProvider, VoucherType vt) {

        // A null provider is replaced by the configured default, so the checks below always run
        // against a concrete provider value.
        myDATAProvider ??= _UseMyDATAProvider;

        // A provider without an OtherProviderAttribute fails at the first check; a null result
        // from this method means every check passed, and each failure returns an Information item
        // instead.
        var opt = GetOtherProviderAttribute(myDATAProvider.Value);
        if (opt == null) {
            return
                new ResultItem(
                    Translations.S("The selected mydata provider is not Provider YPAHES"),
                    MessageVisibility.User, null, null, null, ResultItemKindEnum.Information
                );
        } else if (opt.IsEnabled != null) {
            return
                new ResultItem(
                    Translations.S("The Invoicing Provider is not enabled."),
                    MessageVisibility.User, null, null, null, ResultItemKindEnum.Information
                );
        } else if (vt != null && !vt.AllowMyDATAProviderForVoucher(myDATAProvider)) {
            return
                new ResultItem(
                    Translations.S("The Invoicing Provider not allowed for this invoice type."),
                    MessageVisibility.User, null, null, null, ResultItemKindEnum.Information
                );
        }
        return null;
    }

    public static OtherProviderAttribute GetOtherProviderAttribute(MyDATAProviders prov) =>
        prov.GetEnumAttr<OtherProviderAttribute, MyDATAProviders>(false);

    public static ProviderAttribute GetProviderAttribute(MyDATAProviders prov) =>
        prov.GetEnumAttr<ProviderAttribute, MyDATAProviders>(false);

    /// <summary>
    /// Resolves the provider in effect: the service provider when SendMyDATAAsProvider is set,
    /// otherwise the configured option, but only Welnevex or ParochosGR are kept; any other
    /// configured value, or any exception while reading the option, falls back to IAPR.
    /// </summary>
    public static MyDATAProviders _UseMyDATAProvider {
        get {
            try {
                if (SendMyDATAAsProvider) return MyDATAProviders.Provider_Service;
                var prov = GetProviderOptionItem().ValueEnum<MyDATAProviders>();
                if (prov == MyDATAProviders.Provider_Welnevex ||
                    prov == MyDATAProviders.Provider_ParochosGR
                ) return prov;

                return MyDATAProviders.Provider_IAPR;
            } catch (Exception e) {
                Log.WriteLine("Error getting MyDATA provider: " + e.Message, true);
                return MyDATAProviders.Provider_IAPR;
            }
        }
    }

    /// <summary>
    /// Produces "date-count-Invoices[-prefix][ext]"; for example, three invoices with prefix "A"
    /// give "&lt;yyyy-MM-dd&gt;-3-&lt;translated Invoices&gt;-A" followed directly by the
    /// extension's short description, with no separator before it.
    /// </summary>
    public static string GetMergedInvoicesFilename(Invoice[] invoices, string prefix = null, FileExt? ext = null) =>
        string.Format("{0}-{1}-{2}{3}{4}"
                , Configuration.Now.ToString("yyyy-MM-dd")
                , invoices.Length
                , Translations.S("Invoices")
                , prefix != null ? "-" + prefix : ""
                , ext.HasValue ? ext.Value.GetEnumAttrCommon().ShortDescription : ""
            );

    public static Result<ORM.Model.Parochos.TaxTotal[]> GetTaxTotals(InvoiceItem[] lines) {
        var output = new Result<ORM.Model.Parochos.TaxTotal[]>();

        // Allowances and charges of every line are flattened into one sequence; Union drops
        // entries that compare equal within a line.
        var lineAllowanceCharges = lines
            .SelectMany(x => x.GetAllowances().Union(x.GetCharges()));

        // Create TaxTotals array
        var taxTotals =
            lineAllowanceCharges.GroupBy(x => new {
                taxType = x.Kind,
                taxCategory = x.AllowanceCharges.MyDataCodeInt,
                taxPercentage = x.GetEffectivePerc(PercentageType.Percentage)
            })
            .Select(x =>
                new ORM.Model.Parochos.TaxTotal(
                    x.Key.taxType,
                    x.Sum(t => t.TaxAmount),
                    x.Key.taxCategory,
                    x.Key.taxPercentage,
                    x.Sum(t => t.TaxableAmount)
            ))
            .ToArray();

        // No error items are ever added here; empty input gives an empty array.
        output.Object = taxTotals;
        return output;
    }

    public static PaymentTypesEnum GetPaymentType(PaymentMethodTypesEnum pmt) {
        // Matches on the myDATA integer code of the payment method and returns its ORM code; an
        // unmatched code yields PAYMENT_TYPE_ALL.
        var payment = paymentmethods.FirstOrDefault(x => x.MyDataCodeInt == (int)pmt);
        if (payment != null) return (PaymentTypesEnum)payment.ORMCode;
        else return PaymentTypesEnum.PAYMENT_TYPE_ALL;
    }

    /// <summary>
    /// it returns the new type, after evaluating whether the copying one is about an invoice with deleted mark or not,
    /// </summary>
    /// <param name="correlatedinfo"></param>
    /// <returns></returns>
    public static InvoiceType? CheckCorrelatedTypeForClassification(CorrelatedInvoiceInfo? correlatedinfo) {
        // A null or default-valued correlation means there is nothing to inherit, so null is
        // returned.
        if (correlatedinfo != null && !correlatedinfo.Equals(default(CorrelatedInvoiceInfo))) {
            // For these three relation kinds the correlated invoice's type is not reused and null
            // is returned; any other relation passes the correlated type through.
            if (correlatedinfo.Value.relation == RelationInvoiceEnum.APYTPY_ForosDiamonis
                || correlatedinfo.Value.relation == RelationInvoiceEnum.APYTPY_ESAETA
            ) return null;
            else if (correlatedinfo.Value.relation == RelationInvoiceEnum.TIMALS_Aplopoiimeno) {
                return null;
            } else return correlatedinfo.Value.invoicetype;
        }
        return null;
    }

    internal static InvoiceType? GetInvoiceTypeForClassification(Invoice orminv, MyDATAProviders useMydataProvider) {
        InvoiceType? type = null;
        // Only the first correlated entry is considered, and a default-valued entry is treated the
        // same as none.
        var ci = GetmyDATACorrelatedInfo(orminv, false, useMydataProvider)?.FirstOrDefault();
        ci = ci.HasValue && !ci.Equals(default(CorrelatedInvoiceInfo)) ? ci : null;
        if (ci != null) type = CheckCorrelatedTypeForClassification(ci.Value);
        // When no correlated type applies, the invoice's own myDATA type is used, so
        // InvoiceTypeMyData must have a value on this path.
        if (type == null) type = orminv.InvoiceTypeMyData.Value;
        return type;
    }


    /// <summary>
    /// background save-sign process (record or save(next invoice code), SignBox, Mobile)
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="useMydataProvider"></param>
    /// <param name="runafter"></param>
    /// <param name="posTerminal"></param>
    /// <param name="requestType"></param>
    /// <returns></returns>
    public static async Task RecordBackgroundThread<T>(
                                        Provider<T> provider,
                                        MyDATAProviders useMydataProvider, //sendInvoiceWithSigningActive
                                        Action<Result> runafter,
                                        POSTerminal posTerminal, //if null then signbox else pos
                                        TransmissionTypes requestType
                                        ) where T : Invoice, new() {

        // The app stays in the loading state until a path below calls CompleteInvoiceRecord or
        // CannotUseSignBox.
        APIClass.Out.LoadingApp();
        var vouchertype = ObjectLists.GetVoucherType(provider.Object.VDetail.Code);
        // The export must show the code the invoice will receive, so the next internal code is set
        // on the object before exporting and the current one is kept for restoring.
        var next_intcode = provider.Object.GetNextInvoiceCode(provider.Object.InternalCode, true);
        var current_intcode = provider.Object.InternalCode;
        provider.Object.InternalCode = next_intcode;

        var filename = "invoicetext";
        // The export runs on a worker thread, whose UI culture is set first so dates are formatted
        // as configured.
        var export_task = Task.Factory.StartNew(() => {
            //must be call for every thread
            //because of datetime formatting
            System.Threading.Thread.CurrentThread.CurrentUICulture = Configuration.culture;
            Configuration2.InvoicesExport<T>.Invoices_Export(new Configuration2.InvoiceExportArgs<T>(
                                                            provider,
                                                            false,
                                                            true,
                                                            provider.Object.CultureName,
                                                            filename
                                                        ));
        });
        await export_task;

        //reverse it here, so next clicks would be possible at least
        provider.Object.InternalCode = current_intcode;

        // A missing box short-circuits before BoxError is read; a disconnected box or any box
        // error shows the error message and stops before any document is created.
        if (!(Configuration2.ActiveSignBox != null && Configuration2.ActiveSignBox.BoxStatus == SignBox.BoxStatusEnum.CONNECTED) || !string.IsNullOrEmpty(Configuration2.ActiveSignBox.BoxError)) {
            CannotUseSignBox(true);
            return;
        }

        //good save though exports.
        if (Configuration2.ActiveSignBox.BoxStatus == SignBox.BoxStatusEnum.CONNECTED) {
            object sign_result = null;

            (string SELF, string CR)? posign = null;
            string eline = null;
            Doc doc = null;
            var invorm = provider.Object;

            AlgoBoxDoc algo = new();
            // With no POS terminal the invoice is signed through the signing box; otherwise it
            // goes to the terminal.
            if (posTerminal == null) {
                var invdata = new InvoiceData(invorm);
                var res_doc_nonpaym = algo.CreateInvoiceDoc(provider, null, next_intcode, useMydataProvider, requestType);
                if (res_doc_nonpaym.Finished && res_doc_nonpaym.Object != null) {
                    doc = res_doc_nonpaym.Object;
                    var res_sendinvoice = algo.SendInvoice(doc, provider.Object);
                    // Once the box returns any result object, the method returns. The record is
                    // completed only when that result is a pair whose SELF is non-blank and whose
                    // CR is non-null.
                    if (res_sendinvoice.Item1 != null) {
                        sign_result = res_sendinvoice.Item1;
                        if (sign_result is Result<(string SELF, string CR)?> signpair_nopaym
                            && signpair_nopaym.Object.HasValue
                            && signpair_nopaym.Object.Value.SELF != null && signpair_nopaym.Object.Value.CR != null
                            && !String.IsNullOrWhiteSpace(signpair_nopaym.Object.Value.SELF)
                        ) CompleteInvoiceRecord(provider, signpair_nopaym.Object.Value, eline, VoucherCopiesEnum.OriginalCopy, runafter);
                        return;
                    }
                }
            } else {
                var res_doc = algo.CreateInvoiceDoc(provider, null, next_intcode, useMydataProvider, requestType);
                if (res_doc.Finished && res_doc.Object != null) {
                    doc = res_doc.Object;
                    //even if we got an error to recieve it, the invoice is accepted, we will save it as posted
                    var res_sendinv_pos = await algo.SendInvoicePOS(doc, provider.Object, posTerminal, requestType);
                    if (res_sendinv_pos.Finished && res_sendinv_pos.Object.Item1 != null) {
                        var pospair = res_sendinv_pos.Object.Item1.Value;
                        // The last space-separated token of SELF is dropped, so "A B C" becomes
                        // the signature "A B"; a value without spaces becomes empty.
                        var item1 = pospair.SELF.Split(" ");
                        var item1sign = item1.Take(item1.Length - 1).ToText(" ");
                        posign = (item1sign, pospair.CR);
                        CompleteInvoiceRecord(provider, posign, eline, VoucherCopiesEnum.OriginalCopy, runafter);
                        return;
                    }
                }
            }
        }

        //last resort,
        CannotUseSignBox(false);
    }

    /// <summary>
    /// Restores the app and optionally shows the signbox error.
    /// </summary>
    /// <param name="showmessage"></param>
    private static void CannotUseSignBox(bool showmessage = true) {
        // Always ends the loading state; the message is optional so callers can fail silently.
        APIClass.Out.RestoreApp();

        if (showmessage) APIClass.Out.ShowError($"""
                {Resource1.SignBox_THERE_IS_A_PROBLEM_WITH_THE_SIGNBOX}
                {Resource1.SignBox_PLEASE_TRY_AGAIN_OR_DISABLE_SIGNING}

                {Resource1.SignBox_THE_ERROR_MESSAGE_IS}: {Configuration2.ActiveSignBox.BoxError}
                """);
    }

    /// <summary>
    /// create a new signing object
    /// </summary>
    private static InvoiceSigning CreateInvoiceSignign(Invoice invorm, (string SELF, string CR)? signpair, string eline) {
        // All three timestamps come from one reading of the clock, so they describe the same
        // instant.
        var now = Configuration.Now;
        // A missing pair stores an empty SELF and a null CR; the copy code is always the original
        // copy, whatever copy the caller passed.
        InvoiceSigning new_invoicesigning = new() {
            ProcessTimestamp = now,
            Timestamp = now,
            TimestampUTC = now.ToUniversalTime(),
            insi_sign = signpair?.SELF ?? "",
            insi_sign2 = signpair?.CR,
            invi_code = invorm.Code,
            lval_code = Data.VoucherCopies[VoucherCopiesEnum.OriginalCopy],
            insi_eline = eline,
            insi_kind = 0
        };
        return new_invoicesigning;
    }

    /// <summary>
    /// We save them at the end to reduce lockings
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="signpair"></param>
    /// <param name="eline"></param>
    /// <param name="vc"></param>
    /// <param name="runafter"></param>
    private static void CompleteInvoiceRecord<T>(
        Provider<T> provider,
        (string SELF, string CR)? signpair,
        string eline,
        VoucherCopiesEnum vc,
        Action<Result> runafter
    ) where T : Invoice, new() {
        // Guarantees a Result exists, since both the error branches and the success flag write
        // into it.
        if (provider.Result == null) provider.Result = new Result();
        var success = false;
        var invorm = provider.Object;
        try {
            // Uses the version already known to the connection layer and asks the server only when
            // that value is zero or negative.
            long version = alneria.Connectivity.ConnBase.CurrentVersion > 0
                ? alneria.Connectivity.ConnBase.CurrentVersion
                : Configuration.conn.AskForCurrentVersion();

            // The lock is keyed by voucher type, series and possibly installation, so concurrent
            // saves into the same numbering sequence wait on each other.
            var lockparts = GetLockPartsForInvoice(conn, invorm);
            using (Sql.ConnContext lok = new Sql.ConnContext(version)) {
                lok.BeginTransactionWithLock(lockparts, 60);

                // A default copy value skips creating the signing record but still records totals,
                // transactions and the final code.
                if (vc != default(VoucherCopiesEnum)) {
                    InvoiceSigning new_invoicesigning = CreateInvoiceSignign(invorm, signpair, eline);
                    new_invoicesigning.Save();
                }

                //upadate the total amount in the voucher item, with the amount after the signings
                UpdateTotalAmount(invorm);

                //files are already saved in the invisi_kins.
                //createtransactions
                var transactions_result = UpdateTransactions(invorm); ;
                // An unfinished transaction update merges its items and calls runafter now;
                // execution still continues, so runafter is called again at the end.
                if (!transactions_result.Finished) {
                    provider.Result.MergeItems(transactions_result);
                    runafter(provider.Result);
                }

                invorm.FlowStep = Configuration2.data.FinalStep;
                //let's make internalcode preparation, so...
                var invcode = invorm.GetNextInvoiceCode("*", true);
                invorm.InternalCode = invcode;
                invorm.SaveChanges();

                //copy references to all relative invoices, to keep track of generated invoices from conversion
                UpdateRelativeInvoices(provider, invorm.IsFinal);

                // Nothing written above is committed until this point; an exception before it
                // lands in the catch block.
                lok.Commit();

                APIClass.Out.RestoreApp();
                success = true;
            }
        } catch (Exception e) {
            // On failure the invoice is marked with flow step -1, the static connection context is
            // reset and the database error is converted into result items.
            invorm.FlowStep = -1;
            Sql.ConnContext.ResetStatic();
            provider.Result.MergeItems(APIClass.HandleDBExceptions(e));
        }
        if (success) {
            provider.Result.Success = "OK"; ;
        }
        // runafter always receives the result, with Success set to "OK" only after a committed
        // transaction.
        runafter(provider.Result);
    }


    private static string[] GetLockPartsForInvoice(alneria.Connectivity.ConnBase conn, Invoice inv) =>
        GetLockPartsForInvoice(conn, inv.GetVoucherType().Code, inv.VoucherTypeSeriesCode, null);

    private static string[] GetLockPartsForInvoice(alneria.Connectivity.ConnBase conn, int invi_type, int? vtse_code, int? userid) {
        // The installation id stands in for the user only for remote databases whose server is
        // flagged to include it.
        if (userid == null && alneria.Connectivity.ConnBase.RemoteDB && conn.DbServer?.IncludeInstallationId == true) {
            userid = conn._AppCredentials.InstallationId;
        }
        // The parts are "newinvoice", the type, the series and the user, with missing values
        // written as 0; for example, type 5 with no series on a local database gives
        // ["newinvoice","5","0","0"].
        var list = new List<string>() { "newinvoice" };
        list.Add(invi_type.ToString());
        list.Add(vtse_code.GetValueOrDefault().ToString());
        list.Add(userid.GetValueOrDefault().ToString());
        return list.ToArray();
    }

    private static void UpdateInvoiceNotes(Invoice invoice) {
        // The note text is stored through Notes and the invoice keeps only the returned code, so
        // its inline notes field is cleared; the owner's audit version id is stamped at the same
        // time.
        var notes = Notes.UpdateNotes(invoice.invi_notes, NotesTypeEnum.Invoice);
        invoice.invi_notes = "";
        invoice.NotesCode = notes.Code;
        invoice.invi_opt_cust_version_id = Configuration2.options.Owner.Audit_VersionId;
    }
}
}

/*
 * Static entry points for exchanges with the myDATA service: sending invoices, payments and income
 * classifications, cancelling an invoice, and fetching received or transmitted documents, plus a
 * local roll-up of line classifications. The async methods run CheckMethodUserRole for the
 * Invoices class, call Out.LoadingApp before and Out.RestoreApp after the MyDataRequest call, and
 * return the result that the request produces. ShowError turns an unfinished result's items into
 * text for the log and the error display. CalculateInvSumClassification sums classification
 * amounts from the detail lines into the invoice summary.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Linq;
using tornevo.Core;
using tornevo.Core.WebRequests;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.API.Authentication;


namespace tornevo.Core.API.mydata
{
    public class Invoices : APIClass
    {
        /// <summary>
        /// Does nothing when res.Finished is true. Otherwise items are grouped by Source, each
        /// group gets a header with its count, and at most 10 items per group are listed.
        /// </summary>
        public static void ShowError(Result res)
        {
            if (res.Finished == false)
            {
                StringBuilder _sb = new StringBuilder();
                foreach (var _group in res.Items.GroupBy(g => g.Source))
                {
                    _sb.AppendLine(string.Format("{0} ({1} errors):", _group.Key, _group.Count()));
                    foreach (var _res in _group.Take(10))
                    {
                        // Lines are tab-indented only under a non-blank source, and the code is
                        // shown only when present. Example: Code "E1", Message "x", Tag "t" gives
                        // "E1: x (t)", while a blank code gives " x (t)".
                        _sb.AppendLine((!string.IsNullOrWhiteSpace(_group.Key) ? "\t\t" : "") + string.Format("{0} {1} ({2})", !string.IsNullOrWhiteSpace(_res.Code) ? _res.Code + ":" : "", _res.Message, _res.Tag));
                    }
                }
                tornevo.Core.Log.WriteLine(_sb.ToString());
                tornevo.Core.Configuration.Out.ShowError(_sb.ToString());
            }
        }

        [Authentication.Capability("CAP_INVOICE_MYDATA_SENDPAYMENTSDOC")]
        public static async Task<MyDataResult<ResponseDoc>> SendPayments(PaymentMethodsDoc paymentsDoc, InvRequestKind requestkind = InvRequestKind.myDATAProvider_SendPayments)
        {
            MyDataResult<ResponseDoc> res = new MyDataResult<ResponseDoc>(requestkind);
            // When the role check fails, the fresh result is returned and no request is sent.
            if (!res.Check(CheckMethodUserRole<Invoices>())) return res;

            Out.LoadingApp();
            // res is replaced by the request's result, so the object created above only carries
            // the role-check outcome.
            res = await MyDataRequest.SendPayments(paymentsDoc, requestkind, null);
            Out.RestoreApp();

            if (!res.Finished) // Για να επιστρέψει και το Payload τού request
            {
                return res;
            }

            return res;
        }

        [Authentication.Capability("CAP_INVOICE_MYDATA_SENDDOC")]
        public static async Task<MyDataResult<ResponseDoc>> Send(InvoicesDoc invoicesdoc, InvRequestKind requestkind = InvRequestKind.myDATA_SendInvoices)
        {
            // Same flow as SendPayments, but it sends an invoices document through SendInvoices.
            MyDataResult<ResponseDoc> res = new MyDataResult<ResponseDoc>(requestkind);
            if (!res.Check(CheckMethodUserRole<Invoices>())) return res;

            Out.LoadingApp();
            res = await MyDataRequest.SendInvoices(invoicesdoc, requestkind, null);
            Out.RestoreApp();

            if (!res.Finished) // Για να επιστρέψει και το Payload τού request
            {
                return res;
            }

            return res;
        }

        [Authentication.Capability("CAP_INVOICE_MYDATA_OTHER")]
        public static async Task<MyDataResult<RequestedDoc>> RequestdDocsFromOthers(string mark = null, DateTime? from = null, DateTime? to = null)
        {
            Out.LoadingApp();

            if (mark is null)
            {
                // Without a caller-supplied mark, fetching resumes from the highest mark already
                // received for this request kind. If that is also null, "0" is sent.
                mark = InvoiceSigning.GetMaxReceivedMark(InvRequestKind.myDATA_RequestDocsFormOthers);
            }

            MyDataResult<RequestedDoc> res = new MyDataResult<RequestedDoc>(InvRequestKind.myDATA_RequestDocsFormOthers);
            if (!res.Check(CheckMethodUserRole<Invoices>())) return res;
            res = await MyDataRequest.RequestDocsFromOthers(mark??"0", from, to);
            Out.RestoreApp();

            if (!res.Finished) // Για να επιστρέψει και το Payload τού request
            {
                return res;
            }

            return res;
        }

        [Authentication.Capability("CAP_INVOICE_MYDATA_OTHER")]
        public static async Task<MyDataResult<RequestedDoc>> RequestTransmittedDocs(string previousMark = null, DateTime? from = null, DateTime? to = null, string maxMark = null, bool useIARPEndpoint = false)
        {
            Out.LoadingApp();
            if (previousMark is null)
            {
                // Without a caller-supplied previousMark, fetching resumes from the highest mark
                // already stored for transmitted documents; maxMark and useIARPEndpoint are passed
                // through unchanged.
                previousMark = InvoiceSigning.GetMaxReceivedMark(InvRequestKind.myDATA_RequestTrasmittedDocs);
            }

            MyDataResult<RequestedDoc> res = new MyDataResult<RequestedDoc>(InvRequestKind.myDATA_RequestTrasmittedDocs);
            if (!res.Check(CheckMethodUserRole<Invoices>())) return res;
            res = await MyDataRequest.RequestTransmittedDocs(previousMark??"0", from, to, maxMark, useIARPEndpoint);
            Out.RestoreApp();

            if (!res.Finished) // Για να επιστρέψει και το Payload τού request
            {
                return res;
            }

            return res;
        }

        [Authentication.Capability("CAP_INVOICE_MYDATA_CANCEL")]
        public static async Task<MyDataResult<ResponseDoc>> Cancel(InvoiceSigning invsign)
        {
            MyDataResult<ResponseDoc> res = new MyDataResult<ResponseDoc>(InvRequestKind.myDATA_CancelInvoice);
            // Both a signing record and its ValidMyDataMark are required. Without them the method
            // returns the resource error before any role check or request.
            if (invsign is null || invsign.ValidMyDataMark is null)
            {
                res.AddError(Resource1.MyData_Cancel_MarkMissing);
                return res;
            }
            if (!res.Check(CheckMethodUserRole<Invoices>())) return res;
            Out.LoadingApp();
            res = await MyDataRequest.CancelInvoice(invsign.ValidMyDataMark);
            Out.RestoreApp();

            if (!res.Finished) // Για να επιστρέψει και το Payload τού request
            {
                return res;
            }

            return res;
        }

        [Authentication.Capability("CAP_INVOICE_MYDATA_CLASS")]
        public static async Task<MyDataResult<ResponseDoc>> SendIncomeClassification(IncomeClassificationsDoc incomeclassdoc)
        {
            // Sends an income classifications document with the same role check and loading
            // sequence as the send methods above.
            MyDataResult<ResponseDoc> res = new MyDataResult<ResponseDoc>(InvRequestKind.myDATA_SendIncomeClassification);
            if (!res.Check(CheckMethodUserRole<Invoices>())) return res;
            Out.LoadingApp();
            res = await MyDataRequest.SendIncomeClassification(incomeclassdoc);
            Out.RestoreApp();

            if (!res.Finished) // Για να επιστρέψει και το Payload τού request
            {
                return res;
            }

            return res;
        }


        /// <summary>
        /// With no summary supplied, the invoice's own invoiceSummary is filled. Income
        /// classifications from all detail lines are grouped by (category, type, typeSpecified) and
        /// their amounts are summed. Example: entries of 100 and 50 sharing a key become one entry
        /// of 150. The income flag is set only when the type has a value.
        /// </summary>
        public static Result CalculateInvSumClassification(AadeBookInvoiceType invdoc, InvoiceSummaryType invsummary = null)
        {
            Result res = new Result();

            // The summary's classification arrays are replaced only when at least one detail line
            // carries classifications; otherwise they stay as they were.
            if (invsummary is null)
                invsummary = invdoc.invoiceSummary;

            // Χωρίς αλλαγή είναι Read Only.
            if (invdoc.invoiceDetails.Any(x => x.incomeClassification != null))
                invsummary.incomeClassification = invdoc.invoiceDetails
                    .Where(x => x.incomeClassification != null)
                    .SelectMany(x => x.incomeClassification)
                            .GroupBy(x => (x.classificationCategory, x.classificationType, x.classificationTypeSpecified))
                            .Select(x => new IncomeClassificationType
                            {
                                classificationCategory = x.Key.classificationCategory,
                                classificationType = x.Key.classificationType,
                                classificationTypeSpecified = x.Key.classificationType.HasValue && x.Key.classificationTypeSpecified,
                                amount = x.Sum(y => y.amount)
                            }
                            ).ToArray();

            // Expense classifications are grouped the same way, but classificationTypeSpecified is
            // copied straight from the key without checking whether a type exists.
            if (invdoc.invoiceDetails.Any(x => x.expensesClassification != null))
                invsummary.expensesClassification = invdoc.invoiceDetails
                            .Where(x => x.expensesClassification != null)
                            .SelectMany(x => x.expensesClassification)
                            .GroupBy(x => (x.classificationCategory, x.classificationType, x.classificationTypeSpecified))
                            .Select(x => new ExpensesClassificationType
                            {
                                classificationCategory = x.Key.classificationCategory,
                                classificationType = x.Key.classificationType,
                                classificationTypeSpecified = x.Key.classificationTypeSpecified,
                                amount = x.Sum(y => y.amount)
                            }
                            ).ToArray();

            // Returns a new Result with nothing added.
            return res;
        }


    }
}

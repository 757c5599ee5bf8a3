/*
 * Checks whether an invoice may be sent to or cancelled in myDATA based on its current status,
 * lets the user pick a transmission channel, cancels invoices, saves each service response as an
 * InvoiceSigning record, and sends income classifications. CancelInvoice drives the cancel path:
 * it validates every invoice through IsMyDataActionAllowed, asks for one confirmation, sends a
 * cancel request per invoice, and passes each response to SaveMyDataResult. SaveMyDataResult reads
 * each response's 1-based index to find the matching entries in the submitted arrays, then hands
 * them to SaveResults and SaveRequest. SendIncomeClass matches classification responses back to
 * invoices by index and Code in the same way.
 */
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using System.Text;
using Octokit;
using tornevo.Core.WebRequests.MyData;
using System.Collections;

namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        /// <summary>
        /// Wraps a plain provider sequence in a Result so the same lookup as ChooseMyDATAProvider
        /// is shown.
        /// </summary>
        static Result<MyDATAProviders?> ChooseMyDATAProvider2(IEnumerable<ProviderAttribute> all)
        {
            return ChooseMyDATAProvider(new Result<ProviderAttribute[]>(all.ToArray()));
        }
        static Result<MyDATAProviders?> ChooseMyDATAProvider(Result<ProviderAttribute[]> all)
        {
            Result<MyDATAProviders?> res = new Result<MyDATAProviders?>();
            // Providers in all.Object become selectable choices, and each entry in all.Items
            // becomes a disabled choice carrying that item. If all.Object is null, the ?. skips
            // the whole chain and list is null.
            var list = all.Object?.Select(p => new CaptionValuePair<MyDATAProviders>(p.Name, p.Provider) { Description = p.CommonTransmittionDescription }).Union(all.Items.Select(r => { var p = r.Object as ProviderAttribute; return new CaptionValuePair<MyDATAProviders>(p.Name, p.Provider, r) { Description = p.CommonTransmittionDescription, Disabled = true }; })).ToList();
            var look_res = Out.ShowLookup(new string[] { "Επιλέξτε το κανάλι για τη διαβίβαση ", "του παραστατικού" }.ToTextLines(), list, "Επιλογή Καναλιού Διαβίβασης", null);
            // A provider is taken only when the lookup returns a selection together with OK.
            if (look_res.Item1 != null && look_res.Item2 == tornevo.Core.OutResult.OK)
            {
                res.Object = look_res.Item1.Value;
            }
            // A Finished result with no provider is flagged as UserCancelled, so callers can tell
            // a dismissed lookup apart from an error.
            if (res.Finished && !res.Object.HasValue) res.UserCancelled = true;
            return res;
        }
        /// <summary>
        /// Errors block the action, warnings only inform, and UserCancelled means the invoice is
        /// skipped. askuserifnotrequired and allowifnotrequired decide what happens to invoices
        /// that are already sent.
        /// </summary>
        public static Result<ActionStatusDetails> IsMyDataActionAllowed(InvRequestKind requestkind, InvoicesDocDataObject inv, bool askuserifnotrequired, bool allowifnotrequired, bool paymentPOSPending = false)
        {
            Result<ActionStatusDetails> res = new Result<ActionStatusDetails>();
            res.LogStrategy = LogStrategies.Ignore;
            // A failed trial validation returns before Object is filled.
            if (!res.Check(tornevo.Core.Registration.UserRegInfo.ValidateIfTrial())) return res;
            var status = inv.GetMyDataStatus(paymentPOSPending);
            bool isb2g = inv.IsB2G;
            // Object is filled before any status check, so callers get the invoice details even
            // when an error or cancellation follows.
            res.Object = new ActionStatusDetails()
            {
                code = inv.Code,
                shortdesc = inv.ORMShortDesc,
                mark = inv.SigningMarkSubmitted?.insi_sign,
                markdate = inv.master_markdate,
                status = status,
                isb2g = isb2g
            };
            if (requestkind == InvRequestKind.myDATA_SendInvoices)
            {
                switch (status)
                {
                    case MyDataActionRequired.InvoiceSent_OK:
                    case MyDataActionRequired.InvoiceSent_PaymentsPending:
                        {
                            if (isb2g)
                            {
                                res.AddError(string.Format(Resource1.MyData_SendInvoices_NotAllowedForB2G, inv.ORMShortDesc));
                                return res;
                            }
                            // With askuserifnotrequired false, allowifnotrequired true leaves
                            // UserCancelled false and adds no warning, so sending goes ahead.
                            // allowifnotrequired false skips the invoice without a message.
                            if (!askuserifnotrequired)
                            {
                                res.UserCancelled = !allowifnotrequired;
                                return res;
                            }
                            // The mark date is formatted day/month/year, and an empty string is
                            // used when there is none.
                            string msg = $"{string.Format(Resource1.MyData_SendInvoices_AlreadySubmitted, inv.ORMShortDesc, inv.SigningMarkSubmitted.insi_sign, inv.master_markdate.HasValue ? inv.master_markdate.Value.ToString("dd/MM/yyyy") : "")}";
                            res.AddWarning(msg);
                            break;
                        }
                        // These statuses need a send and pass with no message.
                        case MyDataActionRequired.InvoiceCancelled_SendPending:
                        case MyDataActionRequired.None_SendPending:
                        case MyDataActionRequired.InvoiceSent_CancelPending:
                        break;
                    // Any other status is an error quoting the status text from _MyDataStatus().
                    default:
                    {
                        res.AddError(string.Format(Resource1.MyData_SendInvoices_NotAllowedForInvoice, inv.ORMShortDesc, inv._MyDataStatus().Item2));
                        return res;
                    }
                }
                // Runs only after the status checks. An invoice type whose correlated-invoice rule
                // is Required but has no correlated entries gets a warning and is skipped, not
                // failed.
                var rule = ObjectLists_MyData.GetRule(inv.AadeBookInvoiceType.invoiceHeader.invoiceType, EntityEnum.CorrelatedInvoices);
                if (rule == RuleEnum.Required && !inv.CorrelatedInfo.Any())
                {
                    res.AddWarning(Resource1.MyData_SendInvoices_NotAllowed_CorrelatedMarMissing.F(inv.ORMShortDesc));
                    res.UserCancelled = true;
                    return res;
                }
            }
            else if (requestkind == InvRequestKind.myDATA_CancelInvoice)
            {
                // A cancel request for an invoice that is already cancelled, sent or not, is an
                // error naming the cancelling document.
                if (status == MyDataActionRequired.InvoiceNotSentCancelled_OK || status == MyDataActionRequired.InvoiceSentCancelled_OK)
                {
                    res.AddError(string.Format(Resource1.MyData_SendInvoices_NotAllowedForCancel, inv.ORMShortDesc) + "\n" + string.Format(Resource1.InvoiceDocReport_InvoiceAlreadyCancelled, inv.CancelORMShortDesc));
                    return res;
                }
                else if (status == MyDataActionRequired.InvoiceSent_CancelPending)
                {

                }
                else if (status == MyDataActionRequired.InvoiceSent_OK)
                {
                }
                else if (status == MyDataActionRequired.None_CreationFailed)
                {
                    res.AddError(string.Format(Resource1.MyData_SendInvoices_CreationFailed, inv.ORMShortDesc));
                    return res;
                }
                else
                {
                    res.AddError(string.Format(Resource1.MyData_SendInvoices_NotAllowedForCancel, inv.ORMShortDesc));
                    return res;
                }
            }
            else if (requestkind == InvRequestKind.myDATA_SendIncomeClassification)
            {
                // Income classification is rejected by this check, while expenses classification
                // passes with no checks at all.
                res.AddError("Not supported yet");
                return res;
            }
            else if (requestkind == InvRequestKind.myDATA_SendExpensesClassification)
            {
                return res;
            }
            return res;
        }
        /// <summary>
        /// Validation is all-or-nothing: the first invoice that fails or is skipped stops the whole
        /// batch before any request is sent.
        /// </summary>
        public static async Task<MyDataResult<InvoiceSigning[]>> CancelInvoice((ORM.Model.Invoice, InvoicesDocDataObject)[] invoices, MyDATAProviders useMydataProvider)
        {
            var res = new MyDataResult<InvoiceSigning[]>(InvRequestKind.myDATA_CancelInvoice);
            List<ActionStatusDetails> liststatus = new List<ActionStatusDetails>();
            foreach (var inv in invoices)
            {
                var r_val = IsMyDataActionAllowed(InvRequestKind.myDATA_CancelInvoice, inv.Item2, true, false);
                if (!r_val.Finished || r_val.UserCancelled)
                {
                    res.MergeItems(r_val);
                    res.UserCancelled = r_val.UserCancelled;
                    return res;
                }
                liststatus.Add(r_val.Object);
            }
            int total_invoices = invoices.Count();
            // The eligible count is passed as numbersuffix to pick the message, and the total
            // selected count fills its placeholder.
            int total_eligible_tocancel = liststatus.Where(x => x.status == MyDataActionRequired.InvoiceSent_OK || x.status == MyDataActionRequired.InvoiceSent_CancelPending).Count();
            var text_ar = new List<string>();
            if (total_eligible_tocancel > 0)
            {
                text_ar.Add(string.Format(Translations.S("MyData_CancelInvoices_SelectedInvoices", numbersuffix: total_eligible_tocancel), total_invoices));
            }
            text_ar.Add(Resource1.MyData_Common_UserConfirmation);
            // Answering No cancels the batch with nothing sent.
            if (Invoices.ShowConfirmation(MyDATAProviders.Provider_IAPR, string.Join(CommonAPI.NEWLINE + CommonAPI.NEWLINE, text_ar)) == OutResult.No)
            {
                res.UserCancelled = true;
                return res;
            }
            List<InvoiceSigning> invsign_list = new List<InvoiceSigning>();
            foreach (var inv in invoices)
            {
                // One cancel request is sent per invoice, using the mark stored on that invoice.
                var res_cancel = await mydata.Invoices.Cancel(inv.Item1.SigningMyDataMark);
                if (res_cancel.Object?.response != null)
                {
                    // Each request covers a single invoice, so every response index is set to 1.
                    // That makes index - 1 point to the one-element array passed to
                    // SaveMyDataResult.
                    foreach (var rt in res_cancel.Object.response) rt.index = 1;
                }
                res.MergeItems(res_cancel);
                if (res_cancel.UserCancelled)
                {
                    return res;
                }
                // A technical error ends the loop. Invoices cancelled earlier in the loop are
                // already saved, but res.Object is left unset.
                if (!res.Check(MyDataRequest.GetTechnicalError(res_cancel))) return res;
                invsign_list.AddRange(Invoices.SaveMyDataResult<ResponseDoc, ResponseType>(InvRequestKind.myDATA_CancelInvoice, res_cancel, new[] { inv.Item1 }, null, useMydataProvider, true));
                // For batches of more than one invoice, the thread blocks for 2 seconds after each
                // request, including the last one.
                if (invoices.Length > 1) System.Threading.Thread.Sleep(2000);
            }
            res.Object = invsign_list.ToArray();
            LogMyDATAResult(res);
            return res;
        }
        public static void LogMyDATAResult(Result<InvoiceSigning[]> res)
        {
        }
        /// <summary>
        /// Response index n maps to orminvoices[n - 1] and submittedinvdoc[n - 1]; for example,
        /// index 2 uses element 1. Null responses are skipped, and only responses whose save
        /// returns an object are added to the list.
        /// </summary>
        public static List<InvoiceSigning> SaveMyDataResult<K, T>(InvRequestKind invsignkind, ISigningResult<K> res, Invoice[] orminvoices, InvoicesDocDataObject[] submittedinvdoc, MyDATAProviders useMydataProvider, bool saveData) where K : ResponseDoc where T : ResponseType
        {
            List<InvoiceSigning> list = new List<InvoiceSigning>();
            if (res.Object != null && res.Object.response != null && res.Object.response.Any(x => x != null))
            {
                foreach (var resp in res.Object.response.Cast<T>().Where(x => x is not null))
                {
                    int index = resp.index;
                    string status = resp.statusCode;
                    InvoicesDocDataObject invdoc = submittedinvdoc == null ? null : submittedinvdoc[index - 1];
                    Invoice invorm = orminvoices == null ? null : orminvoices[index - 1];
                    // An obstruction cause is copied to the invoice only when the result reports
                    // one and a matching invoice exists.
                    if (res is ITransmissionFailureItem tf && tf.ObstructionCause != ObstructionCauseEnum.None && invorm != null) invorm.ObstructionCause = tf.ObstructionCause;

                    string uid = null;
                    // A cancellation keeps the invoice's stored uid. Other requests take the uid
                    // from the response, or compute it from the invoice when the response has
                    // none.
                    if (invsignkind == InvRequestKind.myDATA_CancelInvoice)
                    {
                        uid = invorm.UidmyData;
                        // Must be set before SaveResults, which reads invorm.CancellationMark.
                        invorm.CancellationMark = resp.cancellationMark?.ToString();
                    }
                    else if (resp.invoiceUid != null) uid = resp.invoiceUid;
                    else uid = invorm.CalculateUid();

                    var one = SaveResults<K, T>(uid, resp.invoiceMark, invorm.CancellationMark, invsignkind, invdoc, resp, invorm, res, useMydataProvider, saveData);
                    if (one.Object != null)
                    {
                        // The obstruction cause is stored on the signing record both as the enum
                        // value and as its name.
                        if (invorm.ObstructionCause != null && invorm.ObstructionCause != ObstructionCauseEnum.None)
                        {
                            one.Object._ObstructionCause = invorm.ObstructionCause.Value;
                            one.Object.ObstructionCause = invorm.ObstructionCause.ToString();
                        }
                        one.Object.InvoiceName = invorm.GetInvoiceShortNameWithMydataCode();
                        list.Add(one.Object);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Builds the tuple for SaveRequest: uid, invoice mark (0 when null), cancellation mark,
        /// the invoice's original mark (only for cancellations), payment method mark, and true.
        /// </summary>
        static Result<InvoiceSigning> SaveResults<K, T>(string uid, long? invoiceMark, string cancellationMark, InvRequestKind invsignkind, InvoicesDocDataObject invdoc, T resp, Invoice invorm, ISigningResult<K> res, MyDATAProviders useMydataProvider, bool saveData) where T : ResponseType
        {
            var sss_tuple = (uid, invoiceMark.GetValueOrDefault(), cancellationMark?.ToString(), invsignkind == InvRequestKind.myDATA_CancelInvoice ? invorm.MarkmyData : null, resp.paymentMethodMark, true);
            var one = SaveRequest(invsignkind, invorm, res, resp, invdoc?.AadeBookInvoiceType, sss_tuple, useMydataProvider, saveData);
            return one;
        }
        /// <summary>
        /// Classifications are sent in the order of data, and response index n is matched to the
        /// invoice whose Code equals data[n - 1].Code.
        /// </summary>
        public static void SendIncomeClass(IEnumerable<Invoice> allinv, List<InvoicesDocDataObject> data)
        {
            var sr = new IncomeClassificationsDoc()
            {
                incomeInvoiceClassification = data.Select(x => x.InvoiceIncomeClassificationType).ToArray()
            };
            // If any invoice already has a classification mark, the user is asked to confirm, and
            // No stops before anything is sent.
            var already = allinv.Where(x => x.ClassificationMarkmyData is not null);
            if (already.Any() && Invoices.ShowConfirmation(MyDATAProviders.Provider_IAPR, string.Format(Resource1.MyData_SendIncomeClass_AlreadyWithMark, already.Count())) == OutResult.No)
            {
                return;
            }
            // The send is awaited synchronously, and any errors are shown before the responses are
            // processed.
            var res = mydata.Invoices.SendIncomeClassification(sr).GetAsyncResult();
            if (res.UserCancelled) return;
            mydata.Invoices.ShowError(res);
            StringBuilder sb = new StringBuilder();
            if (res.Object != null && res.Object.response != null && res.Object.response.Any(x => x != null))
            {
                foreach (var resp in res.Object.response.Where(x => x is not null))
                {
                    int linenumber = resp.index;
                    var classmark = resp.classificationMark;
                    string status = resp.statusCode;
                    // For example, index 1 looks up the invoice whose Code equals data[0].Code.
                    Invoice inv = allinv.FirstOrDefault(x => x.Code == data[linenumber - 1].Code);
                    inv.ClassificationMarkmyData = classmark.ToString();
                    // Each invoice is saved as soon as its mark is set. One summary line per
                    // response is logged and shown together after the loop.
                    inv.SaveChanges(false);
                    sb.AppendLine($"mydata sendincomeclassification [{status}]: {linenumber} {classmark}");
                }
                Log.WriteLine(sb.ToString(), true);
                Out.ShowInfo(sb.ToString(), tornevo.Core.OutChoices.OK);
            }
        }
    }
}

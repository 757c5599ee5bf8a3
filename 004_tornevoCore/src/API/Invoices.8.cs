/*
 * Part of the Invoices class: it shows confirmation dialogs before documents go to a myDATA
 * provider, records each transmission or lookup result as an InvoiceSigning row, and moves the
 * invoice's marks forward. The confirmation helpers all pass their text through
 * CommonConfirmation, which adds a warning for providers and non-production environments.
 * SaveRequest builds the signing record from the provider result and response, decides what to
 * persist by request kind, and may hand POS payment signatures to UpdatePaymentPOSValues. Request
 * kinds are grouped through invreqmap, and GetCommon reduces a kind to the key of its group so
 * branches can test for a whole family of kinds.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.API.Utils.URI;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Utils;
using tornevo.Core.WebRequests;

using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Transactions;



namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        #region Confirmations
        /// <summary>
        /// Returns an error when no POS device is registered. Otherwise it returns the terminal
        /// whose TerminalId equals the value picked in the lookup, together with the dialog
        /// outcome. The terminal is null when no TerminalId matches.
        /// </summary>
        static Result<ValueTuple<POSTerminal, OutResult>> ShowPOSConfirmation(MyDATAProviders useprovider, string bodytext, OutChoices choices)
        {
            Result<(POSTerminal, OutResult)> result = new Result<(POSTerminal, OutResult)>();

            string bodytext2 = CommonConfirmation(useprovider, bodytext);
            // Each configured POS device must be a POSTerminal, because Cast throws
            // InvalidCastException on any other element.
            List<POSTerminal> terminals = Configuration.PaymentsContext.POSDevices.Cast<POSTerminal>().ToList();

            if (!terminals.Any())
            {
                result.AddError("Δεν βρέθηκαν καταχωρημένες συσκευές POS.");
                return result;
            }

            string[] message_extra = new string[]
            {
                SimplifiedHTML.Size("Επιλέξτε <b>τερματιμό POS</b> τη λίστα των συνδεδεμένων συσκευών.", 1, true),
            };

            POSTerminalListCaptionValuePair items = new POSTerminalListCaptionValuePair();
            terminals.ForEach(x => {
                // Code uses int.Parse on TerminalId, so every registered TerminalId must be
                // numeric text or a FormatException ends the dialog before it is shown.
                items.AddTerminal(new POSTerminalCaptionValuePair(x.CashRegisterId, x.TerminalId, x.ProviderNSPName, x.TerminalId) {
                    Description = x.CashRegisterId,
                    CashRegisterId = x.CashRegisterId,
                    Selected = x.Selected,
                    SelectedCaption = x.Selected ? "Επιλεγμένη" : null,
                    Code = int.Parse(x.TerminalId),
                    Value = x.TerminalId
                });
            });

            // Union removes duplicate lines, so an extra line identical to the sized body text
            // appears only once.
            string text = new string[] { SimplifiedHTML.Size(bodytext2, 2, true) }.Union(message_extra).ToTextLines(false, 1, Environment.NewLine);

            var confirmation = Configuration.Out.ShowLookup(
                 text,
                 items,
                 title: "Επιλογή Συσκευής POS",
                 choices: choices,
                 columns: new[] { "CashRegisterId", "TerminalId", "ProviderName", "SelectedCaption" }
            );

            // The selection is matched back by TerminalId, not by position. If two devices share a
            // TerminalId, the first one in configuration order is returned.
            POSTerminal selected2 = terminals.FirstOrDefault(x => x.TerminalId == confirmation.Item1.Value);
            result.Object = new ValueTuple<POSTerminal, OutResult>(selected2, confirmation.Item2);
            return result;
        }

        /// <summary>
        /// Picks one warning caption per provider. IAPR gets a caption only when its endpoint is
        /// non-production. Any other provider returns the body text unchanged.
        /// </summary>
        static string CommonConfirmation(MyDATAProviders useprovider, string bodyText)
        {
            string xx = null;
            if (useprovider == MyDATAProviders.Provider_Welnevex)
            {
                xx = Resource1.MyData_UseProvider_Title + " " + ProviderRequestDoc.NonProductionLabel(true, true);
            }
            else if (useprovider == MyDATAProviders.Provider_IAPR && MyDataRequest.IsNonProduction(useprovider))
            {
                xx = MyDataRequest.NonProductionLabel;
            }
            else if (useprovider == MyDATAProviders.Provider_ParochosGR)
            {
                xx = ParochosRequestDoc.CaptionStagingLabel(true, true);
            }
            else if (useprovider == MyDATAProviders.Provider_Service)
            {
                xx = "Service Provider";
            }
            else if (useprovider == MyDATAProviders.Provider_SignBox)
            {
                xx = "Φορολογικός μηχανισμός (ΦΗΜΑΣ)";
            }

            if (xx != null)
            {
                // The emphasized warning goes first, then a blank line, then the original text.
                bodyText = PureHTML.EmphasizeText(xx, "@Warning") + Environment.NewLine + Environment.NewLine + bodyText;
            }

            return bodyText;
        }

        /// <summary>
        /// Shows a question dialog, Yes/No by default, with the provider warning on top. The caller
        /// decides whether to continue from the returned OutResult.
        /// </summary>
        static OutResult ShowConfirmation(MyDATAProviders useprovider, string bodytext, OutChoices choices = OutChoices.YesNo, string[] message_extra = null)
        {
            string bodytext2 = CommonConfirmation(useprovider, bodytext);
            return Configuration.Out.ShowDialog(bodytext2, null, choices, DialogType.Question, message_extra: message_extra);
        }
        #endregion

        #region SaveRequest
        /// <summary>
        /// The details tuple is read by position. Item1 is stored as the myDATA uid, Item2 is the
        /// invoice mark, Item3 and Item4 are the cancellation mark and the concerned mark as text,
        /// Item5 is the payment mark, and Item6 decides whether this signing becomes the invoice's
        /// latest. Outside the transmitted-docs branch, details.Value is read unconditionally, so a
        /// null details throws InvalidOperationException.
        /// </summary>
        public static Result<InvoiceSigning> SaveRequest<K, T>(InvRequestKind invsignkind, Invoice invorm, ISigningResult<K> mydatares, T resptype, AadeBookInvoiceType aadeBookInvoiceType, (string, long, string, string, long?, bool)? details, MyDATAProviders useMydataProvider, bool saveData = true) where T : ResponseType
        {
            Result<InvoiceSigning> result = new Result<InvoiceSigning>();
            // Collects the DataChange of the signing record, any re-saved payments and the
            // invoice, so the caller receives every write in one result.
            result.DataChanges = new List<DataChange>();

            MyDATAProviders selectedMydataProvider = useMydataProvider;

            // Both local and process timestamps come from the provider result, and the UTC copy is
            // derived from that same value.
            InvoiceSigning invi = new InvoiceSigning()
            {
                BatchUserId = mydatares.UserId,
                ProcessTimestamp = mydatares.TimeStamp,
                Timestamp = mydatares.TimeStamp,
                TimestampUTC = mydatares.TimeStamp.ToUniversalTime(),
                BatchId = mydatares.BatchId,
                BatchStartedAt = mydatares.CreatedAt,
                invi_code = invorm?.Code,

                lval_code = 19,
                insi_kind = (int)invsignkind,
            };

            // A cause on the provider result takes precedence over one on the response. A value of
            // None counts as no cause, so _ObstructionCause stays untouched.
            ObstructionCauseEnum? cause = null;
            ProviderResultResponse pi = mydatares as ProviderResultResponse;
            if (pi != null && pi.ObstructionCause != ObstructionCauseEnum.None)
            {
                cause = pi.ObstructionCause;
            }
            else if (resptype is tornevo.Core.WebRequests.MyData.ITransmissionFailureItem pix && pix.ObstructionCause != ObstructionCauseEnum.None)
            {
                cause = pix.ObstructionCause;
            }

            if (cause.HasValue)
                invi._ObstructionCause = cause.Value;


            Result<string> queryres;
            // The query part of the QR URL is stored in insi_sign2. If parsing does not finish,
            // its errors are merged and the method returns before anything is saved.
            if (resptype?.qrUrl != null)
            {
                queryres = tornevo.Core.API.Utils.URI.URIUtils.GetUrlQuery(resptype.qrUrl);
                if (queryres != null && !queryres.Finished)
                {
                    result.MergeItems(queryres);
                    return result;
                }

                invi.insi_sign2 = queryres?.Object;
            }

            // Received invoices take their issue date from the AADE header because there may be no
            // local invoice. For other kinds the date and name come from the invoice when one is
            // given.
            if (invsignkind == InvRequestKind.myDATA_ReceivedInvoices)
                invi.InvoiceIssueDate = aadeBookInvoiceType.invoiceHeader.issueDate;
            else if (invorm != null)
            {
                invi.InvoiceIssueDate = invorm?.Date;
                invi.InvoiceName = invorm.GetInvoiceShortNameWithMydataCode();
            }


            // For lookups of transmitted documents, insi_sign holds the highest mark found across
            // the four sections, and a missing section counts as 0. Example: invoice marks up to
            // 500 and cancellation marks up to 700 give "700".
            if (invsignkind == InvRequestKind.myDATAParochos_RequestTrasmittedDocs || invsignkind == InvRequestKind.myDATA_RequestTrasmittedDocs || invsignkind == InvRequestKind.myDATA_RequestDocsFormOthers)
            {
                RequestedDoc doc = mydatares.Object as RequestedDoc;
                long mark1 = doc.invoicesDoc?.invoice != null ? doc.invoicesDoc.invoice.Max(x => x.mark) : 0;
                long mark2 = doc.cancelledInvoicesDoc?.cancelledInvoice != null ? doc.cancelledInvoicesDoc.cancelledInvoice.Max(x => x.cancellationMark) : 0;
                long mark3 = doc.incomeClassificationsDoc?.incomeInvoiceClassification != null ? doc.incomeClassificationsDoc.incomeInvoiceClassification.Max(x => x.classificationMark) : 0;
                long mark4 = doc.expensesClassificationsDoc?.expensesInvoiceClassification != null ? doc.expensesClassificationsDoc.expensesInvoiceClassification.Max(x => x.classificationMark) : 0;
                long mark = new long[] { mark1, mark2, mark3, mark4 }.Max();
                invi.insi_sign = mark.ToString();
            }
            else
            {
                // For invoice sends and received invoices, a non-positive mark is stored as an
                // empty string rather than "0" or a negative number.
                if (GetCommon(invsignkind) == InvRequestKind.myDATA_SendInvoices || invsignkind == InvRequestKind.myDATA_ReceivedInvoices)
                {
                    string xsign = "";
                    if (details.Value.Item2 > 0)
                        xsign = details.Value.Item2.ToString();
                    invi.insi_sign = xsign;
                }
                else if (GetCommon(invsignkind) == InvRequestKind.myDATAProvider_SendPayments)
                {
                    // A payment transmission needs both a positive payment mark (Item5) and a
                    // positive invoice mark (Item2). Either one missing returns an error before
                    // anything is saved.
                    if (details?.Item5 is long pay_mark and > 0)
                        invi.insi_sign = pay_mark.ToString();
                    else
                    {
                        result.AddError("Payment method mark is missing.");
                        return result;
                    }

                    if (details?.Item2 is long inv_mark and > 0)
                        invi.MyDataMarkConcerned = inv_mark.ToString();
                    else
                    {
                        result.AddError("Invoice mark is missing.");
                        return result;
                    }
                }
                else if (invsignkind == InvRequestKind.myDATA_CancelInvoice)
                {
                    invi.insi_sign = details.Value.Item3;
                    invi.MyDataMarkConcerned = details.Value.Item4;
                }
                invi.MyDataUid = details.Value.Item1;

                // Request data is copied into the record only for invoice sends, received invoices
                // and provider signatures.
                if (GetCommon(invsignkind) == InvRequestKind.myDATA_SendInvoices ||
                    invsignkind == InvRequestKind.myDATA_ReceivedInvoices ||
                    invsignkind == InvRequestKind.Provider_ProviderSignature)
                {
                    mydatares.SaveRequestData(invi, aadeBookInvoiceType, resptype);
                }
                else if (invsignkind == InvRequestKind.myDATAtornevo_SendPayments)
                {
                    PaymentMethodsDoc doc = new PaymentMethodsDoc();
                }

                // A response is saved in every case except a client-provider failure; then it is
                // saved only if it carries myDATA response text. A null cause passes the first
                // test.
                if (resptype != null &&
                    (cause != ObstructionCauseEnum.Failure_Client_Provider ||
                     (resptype is tornevo.Core.WebRequests.MyData.IMyDataResponseType xx && xx.MyDataResponseText != null)))
                {
                    mydatares.SaveResponseData(invi, resptype);
                }
            }

            // With Provider_Service nothing is written here. When saveData is false, the record is
            // only attached to the invoice's SigningMyData list, to be saved with the invoice
            // later.
            if (selectedMydataProvider == MyDATAProviders.Provider_Service)
            {
            }
            else
            {
                if (saveData)
                {
                    DataChange signdatachanges = invi.Save();
                    result.DataChanges.Add(signdatachanges);
                }
                else
                {
                    invorm.SigningMyData ??= new List<InvoiceSigning>();
                    invorm.SigningMyData.Add(invi);
                }
            }

            // saving the document
            if (invorm != null && details.HasValue && !(details.Value.Item2 < 0))
            {
                // The invoice is updated only when it exists, details are present and the invoice
                // mark is not negative. The uid is copied only when the response carries an
                // invoiceUid.
                if (resptype.invoiceUid != null)
                    invorm.UidmyData = details.Value.Item1;

                if (GetCommon(invsignkind) == InvRequestKind.myDATA_SendInvoices || 
                    (GetCommon(invsignkind) == InvRequestKind.myDATAProvider_SendPayments && details.Value.Item2 > 0))
                {
                    // The mark is considered when an invoice send produced a positive mark, or
                    // when any obstruction cause was recorded.
                    if ((GetCommon(invsignkind) == InvRequestKind.myDATA_SendInvoices && details.Value.Item2 > 0) || (cause != null && cause != ObstructionCauseEnum.None))
                    {
                        // The mark only moves forward. It is replaced only if the new mark exceeds
                        // both the current mark and the cancellation mark, and the cancellation is
                        // then cleared. Example: mark 100, no cancellation, new 150 gives "150"; a
                        // new 90 changes nothing.
                        if ((invorm.MarkmyDataLong ?? 0) < details.Value.Item2 && (invorm.CancellationMarkLong ?? 0) < details.Value.Item2)
                        {
                            invorm.MarkmyData = details.Value.Item2.ToString();
                            invorm.CancellationMark = null;
                        }

                        if (details.Value.Item6)
                            invorm.SigningMyDataCodeLatest = invi.Code;
                    }

                    // Payments are saved again only when POS signature matching reports Finished.
                    // If it reports errors, they are merged but the payments stay unsaved.
                    bool xflag = false;
                    if (invi.PaymentSignaturesFK != null)
                    {
                        Result res = UpdatePaymentPOSValues(invorm.Payments, invi.PaymentSignaturesFK);
                        result.MergeItems(res);
                        if (res.Finished) xflag = true;
                    }

                    if (xflag)
                    {
                        invorm.Payments.ForEach(x => result.DataChanges.Add(x.Save()));
                    }
                }
                else if (invsignkind == InvRequestKind.myDATA_CancelInvoice)
                {
                    // The new cancellation mark is accepted when it is not "0", sorts after the
                    // current one under string.CompareTo (text, not numeric, order), and the
                    // invoice's current mark equals the concerned mark in Item4.
                    if ((details.Value.Item3 ?? "0") != "0" && (invorm.CancellationMark ?? "").CompareTo(details.Value.Item3) == -1 && (invorm.MarkmyData ?? "") == details.Value.Item4)
                        invorm.CancellationMark = details.Value.Item3;

                    if (details.Value.Item6)
                        invorm.SigningMyDataCodeLatest = invi.Code;
                }

                if (selectedMydataProvider == MyDATAProviders.Provider_Service)
                {
                }
                else if (saveData)
                {
                    // The invoice is saved only when saveData is true and the provider is not
                    // Provider_Service, matching how the signing record is handled above.
                    result.DataChanges.Add(invorm.SaveChanges());
                }
            }

            result.Object = invi;
            return result;
        }
        #endregion

        /// <summary>
        /// Gives each POS signature to the first payment with the same amount and terminal that has
        /// no transaction id yet. It then adds one error for any leftover signatures and one for
        /// any leftover payments. Null inputs return an error without changing anything.
        /// </summary>
        public static Result UpdatePaymentPOSValues(List<InvoicePayment> payments, List<PaymentSignatureInfo> paymentSignaturesFK)
        {
            Result result = new Result();
            if (payments == null || paymentSignaturesFK == null)
            {
                result.AddError("Payments and payment signatures cannot be null.");
                return result;
            }

            for (int i = 0; i <paymentSignaturesFK.Count; i++)
            {
                PaymentSignatureInfo signature = paymentSignaturesFK[i];

                InvoicePayment match = payments.FirstOrDefault(payment => signature.PaymentAmount == payment.Amount && signature.TerminalId == payment.TerminalId && payment.SignatureInfo?.TransactionId == null);

                if (match != null)
                {
                    // Setting SourceName marks the signature as matched. The unmatched count below
                    // looks only for signatures whose SourceName is still null.
                    signature.SourceName = "TODO";
                    match.SetSignatures(signature);
                }
            }

            IEnumerable<PaymentSignatureInfo> unmatchedSignatures = paymentSignaturesFK.Where(x => x.SourceName == null);
            if (unmatchedSignatures.Any())
                result.AddError($"Found {unmatchedSignatures.Count()} unmatched signatures.");

            // A payment counts as unmatched while its SignatureInfo is null, which includes
            // payments with no POS involvement at all.
            IEnumerable<InvoicePayment> unmatchedPayments = payments.Where(x => x.SignatureInfo == null);
            if (unmatchedPayments.Any())
                result.AddError($"Found {unmatchedPayments.Count()} unmatched payments.");
            return result;
        }

        /// <summary>
        /// Looks for the map entry whose list contains the kind and whose values' runtime type
        /// carries attribute P, then returns that entry's key. If there is no such entry, the kind
        /// itself is returned.
        /// </summary>
        public static InvRequestKind GetByCommon<P>(InvRequestKind invsignkind) where P : ProviderAttribute
        {
            var kv = invreqmap.FirstOrDefault(x => x.Value.Any(v => v.GetType().GetCustomAttributes(typeof(P), false).Length > 0) && x.Value.Contains(invsignkind));
            if (kv.Key != null)
                return kv.Key.Value;
            return invsignkind;
        }

        /// <summary>
        /// Returns every kind grouped under this key. A kind that is not a key comes back as a
        /// one-element array holding itself.
        /// </summary>
        public static InvRequestKind[] GetAllOfCommon(InvRequestKind invsignkind)
        {
            if (invreqmap.ContainsKey(invsignkind))
                return invreqmap[invsignkind];

            return new InvRequestKind[] { invsignkind };
        }

        /// <summary>
        /// Returns the key of the first invreqmap group that lists the kind, or the kind itself
        /// when no group does. SaveRequest uses this so one branch covers all variants of a send.
        /// For example, a kind listed under myDATA_SendInvoices reduces to myDATA_SendInvoices.
        /// </summary>
        public static InvRequestKind GetCommon(InvRequestKind invsignkind)
        {
            var kv = invreqmap.FirstOrDefault(x => x.Value.Contains(invsignkind));
            if (kv.Key != null)
                return kv.Key.Value;
            return invsignkind;
        }

        #region Provider test debug lookup/config functions
        /// <summary>
        /// Returns the configured safe tax number when one exists. Otherwise it returns the
        /// provider's testing tax number, or null when neither is available.
        /// </summary>
        public static string GetAdminDebugOwnerAFM(bool safeonly, MyDATAProviders? mydataProvider)
        {
            string safe = Configuration.define_admin_debuging_OwnerAFM_safe?.GetValueOrNull();
            string trip = safe ?? define_admin_debuging_OwnerAFM(mydataProvider)?.GetValueOrNull();
            if (safeonly && safe != null) return safe;
            return trip;
        }

        public static string define_admin_debuging_OwnerAFM(MyDATAProviders? provider)
        {
            // A value is returned only when a provider is given and the API client uses the
            // testing endpoint. In production this always yields null.
            if (provider.HasValue && Configuration.APIClientTestingEndpoint)
            {
                var attr = GetProviderAttribute(provider.Value);
                return attr?.OwnerAFM_Testing;
            }

            return null;
        }
        #endregion
    }
}

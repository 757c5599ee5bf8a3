/*
 * Works out which myDATA provider handles a set of invoices, collects their POS payments, and
 * prepares the outgoing myDATA documents before they are sent. A provider is chosen from the valid
 * providers for each voucher type, ranked by priority and filtered by user settings; when several
 * qualify, the user is asked to pick one. Helpers check that a batch agrees on one provider and
 * map a provider to its failure cause. Payment helpers pick the POS and IRIS lines and group them
 * by invoice mark into one payment-methods document. ProcessCommon first checks that a myDATA
 * action is allowed for each document, then sets each outgoing document's transmission-failure
 * code, asking the user to confirm along the way. Several steps read class-wide settings:
 * _UseMyDATAProvider, ForceTransmissionFailure and SignatureAuthor.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ProviderService;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Provider;
using System.Diagnostics.CodeAnalysis;
using static tornevo.Core.API.Utils.InvoiceStatus;
using PaymentMethodType = tornevo.Core.ORM.Model.myDATA.PaymentMethodType;
using PaymentMethodTypesEnum = tornevo.Core.ORM.Model.PaymentMethodTypesEnum;
using AadeBookInvoiceType = tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType;

#nullable enable

namespace tornevo.Core.API {
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.Model;
    using tornevo.Core.ORM.Model.myDATA;

    public partial class Invoices {

        #region Outboud MyData related
        /// <summary>
        /// Builds the candidate list from the distinct voucher types (matched by Code), takes each
        /// type's valid providers in priority order, and removes duplicates by Provider, so a
        /// provider valid for several types is listed once. With more than one candidate the user
        /// chooses; with one it is used directly; with none, FirstOrDefault leaves Object null and
        /// records no error.
        /// </summary>
        private static Result<ProviderAttribute> ChooseMyDATAProvider(IEnumerable<Invoice> invorm, bool checkUserSettings) {
            Result<ProviderAttribute> res = new();
            var voucher_types = invorm.Select(x => x.VType).DistinctBy(x => x.Code).ToList();
            var enabled_providers = voucher_types.SelectMany(x => GetValidMyDATAProviders(x, checkUserSettings, OrderByEnum.Priority).Object).DistinctBy(x => x.Provider).ToList();

            if (enabled_providers.Count > 1) {
                //--- Choose provider by asking user
                var res_choose = ChooseMyDATAProvider2(enabled_providers);
                // Merging first copies the prompt's errors and cancel flag into res, so the checks
                // just below see them.
                res.Merge(res_choose);
                if (res.HasErrors || res.UserCancelled)
                    return res;
                // A prompt that finishes with no selection counts as both an error and a
                // cancellation, so callers that only test UserCancelled also stop.
                if (res_choose.Object is null) {
                    res.AddError("No provider selected");
                    res.UserCancelled = true;
                    return res;
                }
                //select user provider attribute
                if (res_choose.Object is MyDATAProviders chosen && ProviderAttribute.GetInfo(chosen) is ProviderAttribute provider)
                    res.Object = provider;

            } else //--- Single provider enabled, use it
                res.Object = enabled_providers.FirstOrDefault();

            return res;
        }

        /// <summary>
        /// The global configuration switch is checked first. The provider is the explicit argument
        /// if one is given; otherwise it comes from the first invoice, falling back to IAPR when
        /// the list is empty. Missing attribute info gives false.
        /// </summary>
        private static bool EnabledPOSProcessing<T>(List<T> invorm_list, MyDATAProviders? mydataProvider) where T : Invoice, new() {
            if (!tornevo.Core.Configuration.EnablePOSProcessing)
                return false;
            var provider = mydataProvider ?? _GetMyDATAProvider(invorm_list.FirstOrDefault(), MyDATAProviders.Provider_IAPR);
            return ProviderAttribute.GetInfo(provider)?.EnablePOSProcessing ?? false;
        }

        /// <summary>
        /// Without an invoice or a VType this returns defaultProvider.Value, so any caller that can
        /// reach that fallback must pass a non-null default.
        /// </summary>
        public static MyDATAProviders _GetMyDATAProvider<T>(T? invoice, MyDATAProviders? defaultProvider = MyDATAProviders.Provider_IAPR) where T : Invoice, new() {
            var vType = invoice?.VType;
            if (vType is not null)
                return _GetMyDATAProvider(vType, defaultProvider);
            return defaultProvider!.Value;
        }

        public static MyDATAProviders _GetMyDATAProvider(VoucherType vType, MyDATAProviders? defaultProvider = MyDATAProviders.Provider_IAPR) {
            // The class-wide _UseMyDATAProvider is returned only when the voucher type allows it.
            // Otherwise the default is used: for example, a type that does not allow it, called
            // with the default IAPR, gives IAPR.
            if (vType.AllowMyDATAProviderForVoucher(_UseMyDATAProvider))
                return _UseMyDATAProvider;
            return defaultProvider!.Value;
        }

        /// <summary>
        /// Usage: Checks if a selection of invoices is targeting the same MyDATA provider.
        /// When parameter <paramref name="requireProvider"/> is True, the function also checks if the 
        /// invoices are actually targeting the MyDATA provider.
        /// </summary>
        /// <remarks>
        /// Returns NULL when the check passes.
        /// </remarks>
        private static ResultItem? RequireSameProvider(List<Invoice> invorm_list, MyDATAProviders myDATAProviders, bool requireProvider = false) {
            // Each invoice becomes one bool, whether its voucher type allows the provider, and
            // Distinct leaves at most two values. For example, [true, true, false] becomes {true,
            // false}, a count of 2, which gives the mixed-provider error. An empty list gives a
            // count of 0 and passes.
            var lstUsingProvider = invorm_list.Select(x => x.VType.AllowMyDATAProviderForVoucher(myDATAProviders)).ToList().Distinct();
            var lstUsingProviderList = lstUsingProvider.ToList();
            if (lstUsingProviderList.Count > 1) {
                return new ResultItem("The selected invoices target different MyDATA providers.");
            }
            // A single false value means no invoice in the batch goes through the provider, which
            // fails only when requireProvider is set.
            if (requireProvider && (lstUsingProviderList.Count == 1) && !lstUsingProviderList.FirstOrDefault())
                return new ResultItem("The selected invoices don't target MyDATA providers.");
            return null;
        }

        private static bool TransmissionFailed(Invoice invorm, Result? checkTecnhicalErrors = null, MyDATAProviders? provider = null, ObstructionCauseEnum? failure = null) {

            // A technical error means the invoice was never sent, so it is not counted as a
            // transmission failure.
            if (checkTecnhicalErrors is not null && checkTecnhicalErrors.Check(MyDataRequest.GetTechnicalError(checkTecnhicalErrors))) {
                //-- There are technical errors, consider that it's not a transmission failed,
                // because the invoice is not been send at all.
                return false;
            }

            // An explicit failure overrides the stored ObstructionCause; a null stored cause
            // becomes the enum's default value.
            var issuemydata = failure ?? invorm.ObstructionCause.GetValueOrDefault();
            return forced_failure.Union(issuemydata).Contains(issuemydata);
        }

        public static ObstructionCauseEnum GetFailureByProvider(MyDATAProviders mydataProvider) {
            // Provider to failure cause: Service gives Failure_Provider_IARP, Welnevex gives
            // Failure_Client_Provider, IAPR gives Failure_Client_IARP. Any other provider gives
            // None.
            if (mydataProvider == MyDATAProviders.Provider_Service)
                return ObstructionCauseEnum.Failure_Provider_IARP;
            else if (mydataProvider == MyDATAProviders.Provider_Welnevex)
                return ObstructionCauseEnum.Failure_Client_Provider;
            else if (mydataProvider == MyDATAProviders.Provider_IAPR)
                return ObstructionCauseEnum.Failure_Client_IARP;
            else return ObstructionCauseEnum.None;
        }

        #endregion


        #region Outbound Payment Processing
        private static List<InvoicePayment[]> GetPaymentsProcessRequired<T>(List<T> invoices) where T : Invoice, new() {
            return GetPOSPaymentLines(invoices);
        }
        private static List<InvoicePayment[]> GetPOSPaymentLines<T>(List<T> invoices) where T : Invoice, new() {
            // Only Invoices documents are kept, one payment array each, so the result's indexes
            // match the input only when every element is an invoice.
            return invoices.Where(x => x.DocumentType == DocumentTypeEnum.Invoices)
                        .Select(x => GetPOSPaymentLines(x)).ToList();
        }
        /// <summary>
        /// Filters on the POS type alone, unlike the per-invoice overload, which also takes IRIS.
        /// </summary>
        private static ProviderService.InvoicePayment[] GetPOSPaymentLines(List<ProviderService.InvoicePayment> invoicePayments) {
            ConsoleOut.LogInfo($"GetPOSPaymentLines", "start");
            return GetPaymentsByType(invoicePayments, PaymentMethodTypesEnum.PAYMENT_TYPE_POS);
        }
        private static InvoicePayment[] GetPOSPaymentLines(Invoice inv, PaymentMethodTypesEnum[]? supportedByPOS = null) {
            // Lines are added type by type, so with the default order all POS lines come before
            // all IRIS lines, whatever their order on the invoice.
            supportedByPOS ??= [PaymentMethodTypesEnum.PAYMENT_TYPE_POS, PaymentMethodTypesEnum.PAYMENT_TYPE_IRIS];
            List<InvoicePayment> invoicePayments = [];
            foreach (var payType in supportedByPOS) {
                var plist = GetPaymentsByType(inv.Payments, payType, true);
                invoicePayments.AddRange(plist);
            }
            return invoicePayments.ToArray();
        }

        /// <summary>
        /// A null response adds nothing. Otherwise each provider item becomes an error on res,
        /// which makes res.HasErrors true.
        /// </summary>
        private static void MergeProviderResult(Result<InvoiceSigning[]> res, ProviderResultResponse? res_prov) {
            if (res_prov is ProviderResultResponse v)
                v.Items.ToList().ForEach(x => { res.AddError(x.Message); });
        }
        public static MyDataResult<PaymentMethodsDoc> CreateMyDataPayment(string entityVatNumber, List<ProviderService.InvoicePayment> pospayments) {
            MyDataResult<PaymentMethodsDoc> result = new(InvRequestKind.myDATAProvider_SendPayments);
            // One entry per invoice mark: three payments, two on mark A and one on mark B, give
            // two PaymentMethodType entries, A with two details and B with one. Every entry
            // carries the same entityVatNumber.
            result.Object = new PaymentMethodsDoc {
                paymentMethods = pospayments.GroupBy(x => x.InvoiceMARKLong).Select(x => new PaymentMethodType {
                    entityVatNumber = entityVatNumber,
                    invoiceMark = x.Key,
                    paymentMethodDetails = x.Select(p => new PaymentMethodDetailType {
                        amount = p.Amount,
                        transactionId = p.TransactionId,
                        ProvidersSignature = new ProviderSignatureType {
                            SigningAuthor = p.SignatureInfo?.Author ?? SignatureAuthor,
                            Signature = p.ProviderSignature ?? p.SignatureInfo?.Signature,
                        },
                        tipAmount = p.TipAmount,
                        type = (int)p.PaymentType
                    }).ToArray()
                }).ToArray()
            };
            return result;
        }
        #endregion




        private static Result<ActionStatusDetails[]> ProcessCommon<T>(
                List<T> invorm,
                List<InvoicesDocDataObject> invdoc,
                InvRequestKind invRequest,
                MyDATAProviders useMydataProvider) where T : Invoice, new() {

            var res = new Result<ActionStatusDetails[]>();
            List<ActionStatusDetails> lstRes = new();
            // Both loops index one list by the other's position, so invdoc and invorm must have
            // the same length and order. The first document that is not allowed, or that the user
            // cancels, ends the call without setting Object.
            foreach (var (value, i) in invdoc.Select((value, i) => (value, i))) {
                var foundPayments = false;
                // For these two providers, a POS summary whose status is InsuficientPayment is
                // passed on as foundPayments to the permission check.
                if (useMydataProvider is (MyDATAProviders.Provider_Welnevex or MyDATAProviders.Provider_ParochosGR)) {
                    //--- These provides used to validate the pending payment status
                    var posSum = invorm[i].POSSummary;
                    if (posSum is { }) {
                        var status = posSum.GetPaymentStatus();
                        foundPayments = status == SignatureStatus.InsuficientPayment;
                    }
                }
                var myRes = IsMyDataActionAllowed(invRequest, value, true, false, foundPayments);
                if (!myRes.Finished || myRes.UserCancelled) {
                    res.MergeItems(myRes);
                    res.UserCancelled = myRes.UserCancelled;
                    return res;
                }
                lstRes.Add(myRes.Object!);
            }

            // Object is set here from the first pass, before the second pass runs.
            res.Object = lstRes.ToArray();

            for (int i = 0; i < invorm.Count; i++) {
                var rdoc = invorm[i];
                var posSum = rdoc?.POSSummary;
                // Invoices with no POS summary, or with nothing pending, go to the failure-code
                // branch.
                if (rdoc?.POSSummary?.amount_pending > 0) {
                    //---Already submitted to provider and payment is pending
                    var AlreadySubmitted_PaymentPending = string.Format(Resource1.MyData_SendInvoices_AlreadySubmitted_PaymentPending,
                        rdoc.ShortDescription, rdoc.MarkmyData, rdoc.SignDate.ToString("dd/MM/yyyy") ?? "");
                    // Cancel stops the whole batch, not just this invoice; OK moves on.
                    var confirm_send = ShowConfirmation(useMydataProvider, AlreadySubmitted_PaymentPending, OutChoices.OKCancel);
                    if (confirm_send == OutResult.Cancel) {
                        res.UserCancelled = true;
                        return res;
                    }
                    lstRes.Add(new ActionStatusDetails {
                        code = rdoc.Code,
                        shortdesc = rdoc.ShortDescription,
                        mark = rdoc.MarkmyData,
                        markdate = rdoc.SignDate,
                        status = MyDataActionRequired.InvoiceSent_PaymentsPending,
                        data = posSum
                    });
                } else {
                    //--- Configure submitting type
                    var docinvoices = invdoc[i].AadeBookInvoiceType;
                    // The reset keeps values left from an earlier pass from carrying over. With
                    // the Specified flag false, XmlSerializer leaves the element out, so a
                    // document with no failure cause is sent without transmissionFailure.
                    docinvoices.transmissionFailure = 0;
                    docinvoices.transmissionFailureSpecified = false;

                    if (useMydataProvider == MyDATAProviders.Provider_None) {//-- Delayed or unknown transmission
                        // Asks only when the delayed-send check returns a message. Yes sets code
                        // 3, No keeps the reset values, and Cancel stops the batch.
                        var req_retdelay = CheckInvoiceMyDataDelayedSend(invorm[i]);
                        if (req_retdelay is { }) {
                            var confirm = ShowConfirmation(useMydataProvider, req_retdelay.Message, OutChoices.YesNoCancel);
                            if (confirm == OutResult.Cancel) {
                                res.UserCancelled = true;
                                return res;
                            }
                            if (confirm == OutResult.Yes) {
                                docinvoices.transmissionFailure = 3;
                                docinvoices.transmissionFailureSpecified = true;

                            } else if (confirm == OutResult.No) {
                                //--- Continue with none failure
                            }

                        }

                    } else if (useMydataProvider == MyDATAProviders.Provider_Welnevex) { //-- Transmission failure proviced by Welnevex

                        // Welnevex mapping: a client-to-provider failure sends code 1 and a
                        // provider-to-IARP failure sends code 2. Any other cause goes out with no
                        // failure.
                        if (invorm[i].IsTransmissionFailed() == ObstructionCauseEnum.Failure_Client_Provider) {
                            docinvoices.transmissionFailure = 1;
                            docinvoices.transmissionFailureSpecified = true;

                        } else if (invorm[i].IsTransmissionFailed() == ObstructionCauseEnum.Failure_Provider_IARP) {
                            docinvoices.transmissionFailure = 2;
                            docinvoices.transmissionFailureSpecified = true;

                        }


                    } else if (useMydataProvider == MyDATAProviders.Provider_Service) { //-- Provider Service provides to us the reason
                        //--- Override transmission failed, if using local server we don't want real failure
                        //    Because we testing the service.
                        if (invorm[i] is tornevo.Core.ProviderService.Invoice ii) {
                            // Same code mapping as Welnevex, but the cause is read from the
                            // service invoice itself. ForceFailure is only set when neither real
                            // cause applies.
                            if (ii.ObstructionCause == ObstructionCauseEnum.Failure_Provider_IARP) {
                                docinvoices.transmissionFailure = 2;
                                docinvoices.transmissionFailureSpecified = true;
                            } else if (ii.ObstructionCause == ObstructionCauseEnum.Failure_Client_Provider) {
                                docinvoices.transmissionFailure = 1;
                                docinvoices.transmissionFailureSpecified = true;
                            } else if (ForceTransmissionFailure == ObstructionCauseEnum.Force_Failure)
                                docinvoices.ForceFailure = true;
                        }
                    }
                }
            }

            return res;
        }

        public static MyDATAProviders? ChooseMyDATAProvider(VoucherType? voucherType, ProviderAttribute? useProviderAttribute, bool checkUserSettings) {
            // When an attribute is given, it is the only enabled choice. Every other valid
            // provider is shown disabled, with a message saying the document was already sent
            // through another provider.
            ProviderAttribute[]? enable_only = useProviderAttribute is null ? null : new[] { useProviderAttribute };
            return ChooseMyDATAProviderInner(voucherType,
                    useProviderAttribute is null ? null : "Το παραστατικό έχει ήδη διαβιβαστεί με άλλο πάροχο.",
                    enable_only,
                    checkUserSettings);
        }
        public static MyDATAProviders? ChooseMyDATAProvider(VoucherType? voucherType, bool checkUserSettings)
            => ChooseMyDATAProviderInner(voucherType, null, null, checkUserSettings);
        public static MyDATAProviders? ChooseMyDATAProviderInner(
                VoucherType? voucherType,
                string? disablemessage,
                ProviderAttribute[]? enable_only,
                bool checkUserSettings) {

            MyDATAProviders? provider = null;
            // An empty array is treated like null, meaning no restriction; without this, every
            // provider would count as disabled.
            if (enable_only?.Length == 0) {
                enable_only = null;
            }
            var providers = GetValidMyDATAProviders(voucherType, checkUserSettings, OrderByEnum.None).Object.SortBy(OrderByEnum.Priority, enable_only).ToArray();

            ProviderAttribute[]? provider_disable = null;
            // Disabled means valid but not in enable_only. Enabled is the overlap of the two
            // lists, or every valid provider when there is no restriction.
            if (enable_only is { })
                provider_disable = providers.Except(enable_only).ToArray();
            var providers_enabled = providers;
            if (enable_only is { })
                providers_enabled = providers_enabled.Where(x => enable_only.Contains(x)).ToArray();
            // This shortcut counts every valid provider, enabled or not, and returns a single one
            // without asking.
            if (providers.Length == 1)
                provider = providers.First().Provider;
            else {
                // For example, with valid providers [A, B, C] and enable_only [B], the list shows
                // B enabled and A and C disabled with the message. If the user does not finish the
                // prompt, the method returns null.
                var lst = new MyDATAProvidersList(providers_enabled);
                if (provider_disable != null)
                    lst.AddDisabled(provider_disable.SelectToList(x => new ResultItem<ProviderAttribute>(disablemessage, x)));

                var res = ChooseMyDATAProvider(lst);
                if (res.Finished)
                    provider = res.Object.Value;
            }
            return provider;
        }

    }
}

/*
 * Prepares invoices and payments for a myDATA provider, sends them in batches, reads signing
 * records back and lists the providers that may be used. For a payment to get a provider
 * signature, three conditions must all hold: its method type, the shared _UseMyDATAProvider
 * setting and the invoice's type rule. CreateProvidersSignature then joins eight invoice and
 * payment fields into one text and hashes it. The two batch senders call SendInvoiceProviderOne
 * for one index at a time, in order, and gather the responses into a single
 * ProviderResultResponse. SearchInvoices uses the shared APIClient, logging in first when it is
 * null, and saves each found record through SaveRequest.
 */
using Amazon.S3.Model;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using DevExpress.Utils;
using Newtonsoft.Json;
using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Numerics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Timers;
using System.Xml.Serialization;
using TimeZoneConverter;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static System.Text.Json.JsonSerializer;
using tornevo.Core.API.Utils;
using static tornevo.Core.API.Utils.Crypto;


namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        /// <summary>
        /// A null list gives null. With onlynonzero set, payments of zero or negative amount are
        /// dropped, and the method enum is first mapped through GetPaymentType.
        /// </summary>
        public static tornevo.Core.ORM.Model.InvoicePayment[] GetPaymentsByType(List<tornevo.Core.ORM.Model.InvoicePayment> payments, tornevo.Core.ORM.Model.PaymentMethodTypesEnum method, bool onlynonzero = true) => payments?.Where(x => x.PaymentMethod == GetPaymentType(method) && (!onlynonzero || x.Amount > 0))?.ToArray();
        /// <summary>
        /// Matches the enum directly and keeps every amount, zero included.
        /// </summary>
        public static ProviderService.InvoicePayment[] GetPaymentsByType(List<ProviderService.InvoicePayment> paymentLines, tornevo.Core.ORM.Model.PaymentMethodTypesEnum method) => paymentLines?.Where(x => x.PaymentType == method)?.ToArray();

        /// <summary>
        /// Each check is merged into r, and the first one that fails returns at once, so
        /// CheckSendMethodEmail runs only when the mark check passes.
        /// </summary>
        public static Result ValidateSendInvoiceProviderFinal(tornevo.Core.ORM.Model.NotifySendMethod sendmethod, tornevo.Core.ORM.Model.Invoice inv, tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType invdoc)
        {
            Result r = new Result();
            if (!r.Check(CheckIfMarkExists(inv))) return r;
            if (!r.Check(CheckSendMethodEmail(sendmethod, inv))) return r;
            return r;
        }

        /// <summary>
        /// Returns null when allowed: a delayed provider-signature transmission is rejected only
        /// for documents whose type is not Invoices.
        /// </summary>
        private static ResultItem CheckTransmissionType(ProviderService.Invoice inv)
        {
            if (inv.TransmissionType == TransmissionTypes.CreateDelayedProviderSign && inv.DocumentType != tornevo.Core.ORM.Model.DocumentTypeEnum.Invoices)
            {
                // The message names both the transmission type and the voucher type, so the user
                // sees which combination was refused.
                return new ResultItem(string.Format(Resource1.InvoiceEdit_SendingCreateDelayedProviderSign_NotAllowed, TransmissionTypes.CreateDelayedProviderSign, inv.GetVoucherType().Name));
            }
            return null;
        }

        /// <summary>
        /// Only Provider_Service can produce a signature; for any other provider, or when the
        /// payment fails ValidForProviderSignature, r comes back with Object left unset.
        /// </summary>
        private static Result<tornevo.Core.ORM.Model.myDATA.ProviderSignatureType> CreatePaymentMethodsProvider(tornevo.Core.ORM.Model.Invoice orminv, tornevo.Core.ORM.Model.InvoicePayment p, int paymentmethodtype, tornevo.Core.ORM.Model.MyDATAProviders useMydataProvider)
        {
            Result<ORM.Model.myDATA.ProviderSignatureType> r = new Result<ORM.Model.myDATA.ProviderSignatureType>();
            // The author name always comes from the Provider_Welnevex attribute, whichever
            // provider was passed in. A null name becomes an empty string.
            string signingauthor = GetOtherProviderAttribute( ORM.Model.MyDATAProviders.Provider_Welnevex).Name??"";
            switch (useMydataProvider)
            {
                case ORM.Model.MyDATAProviders.Provider_Service:
                    {
                        if (ValidForProviderSignature(paymentmethodtype, orminv))
                        {
                            // CreateProvidersSignature returns null when hashing fails, and that
                            // null is then stored as Signature.
                            string psign = CreateProvidersSignature(orminv, p, "-");
                            ORM.Model.myDATA.ProviderSignatureType pst = new ORM.Model.myDATA.ProviderSignatureType()
                            {
                                Signature = psign,
                                SigningAuthor = signingauthor
                            };
                            r.Object = pst;
                        }
                        break;
                    }
                default:
                    break;
            }
            return r;
        }

        private static bool ValidForProviderSignature(int paymentmethodtype, tornevo.Core.ORM.Model.Invoice orminv)
        {
            // InvoiceTypeMyData must be set, because reading Value on an empty nullable throws.
            return ValidForProviderSignature(paymentmethodtype, orminv.SelfPricing, orminv.InvoiceTypeMyData.Value);
        }

        public static bool ValidForProviderSignature(int paymentmethodtype, bool isSelfPricing, tornevo.Core.ORM.Model.myDATA.InvoiceType invoicetype)           
        { 
            // Both halves must be true: the payment method check and the provider/invoice-type
            // check.
            return ValidForProviderSignature(paymentmethodtype) && ValidForProviderSignature(isSelfPricing, invoicetype); 
        }
        public static bool ValidForProviderSignature(int paymentmethodtype) => paymentmethodtype == 7;
        /// <summary>
        /// Requires the shared provider setting to be Provider_Service and the invoice not to be
        /// self-priced. The myDATA rule for this invoice type's ProvidersSignature entity must also
        /// be anything other than Empty.
        /// </summary>
        public static bool ValidForProviderSignature(bool isSelfPricing, tornevo.Core.ORM.Model.myDATA.InvoiceType invoicetype) => _UseMyDATAProvider == ORM.Model.MyDATAProviders.Provider_Service && !isSelfPricing && PersistentData.ObjectLists_MyData.GetRule(invoicetype,  ORM.Model.myDATA.EntityEnum.ProvidersSignature) != ORM.Model.myDATA.RuleEnum.Empty;
        private static string CreateTransactionId(tornevo.Core.ORM.Model.Invoice orminv, bool isfake, string suffix = "") => CreateTransactionId(orminv.InvoiceTypeMyData.Value, isfake, suffix);
        /// <summary>
        /// Without isfake the id is an empty string. With it, the id is built only from the invoice
        /// type, so the same type always yields the same id.
        /// </summary>
        public static string CreateTransactionId(tornevo.Core.ORM.Model.myDATA.InvoiceType invoiceType, bool isfake, string suffix = "")
        {
            string s = "";
            if (isfake) { 
                string m = ComputeSHA1( invoiceType.ToString());
                int suflen = suffix.Length;
                // Keeps 21 − suffix length leading hash characters and appends the suffix, so the
                // id is 21 characters long; for example, suffix "AB" keeps 19 characters. A suffix
                // longer than 21 makes the length negative and Substring throws.
                s = m.Substring(0, 21 - suflen) + suffix;
            }
            return s;
        }

        /// <summary>
        /// Gathers the signed fields in a fixed order and passes them to the tuple overload, which
        /// performs the joining and hashing.
        /// </summary>
        public static string CreateProvidersSignature(tornevo.Core.ORM.Model.Invoice orminv, tornevo.Core.ORM.Model.InvoicePayment p, string separator = "-")
        {

            Encoding enc = Encoding.GetEncoding(1253);

            string invuid = orminv.CalculateUid();
            // Prefers the uid stored from myData and falls back to the one calculated locally.
            string mydatauid = orminv.UidmyData ?? invuid;
            // The payment-mark slot is sent empty, which leaves two separators side by side in the
            // joined text.
            string paymentmarknull = "";

            string providerssigndatetime = DateUtils.ToString(format: Providers_Signature_DateFormat);
            // All four amounts go through InvDocRounding before being turned into text, so the
            // signed values match the rounded document figures.
            decimal amount = InvDocRounding(p.Amount);
            decimal totalAmount = InvDocRounding(orminv.TotalNet);
            decimal totalVAT = InvDocRounding(orminv.TotalTax);
            decimal totalNetVAT = InvDocRounding(orminv.TotalAfterDTax);
            var POSTID = POS_TID;

            // The field after the first seven is named rest but is a plain value, so data is an
            // eight-element tuple that fits the overload below.
            var data = (
            mydatauid,
            providerssigndatetime,
            paymentmarknull,
            amount.ToDefaultString(),
            totalAmount.ToDefaultString(),
            totalVAT.ToDefaultString(),
            totalNetVAT.ToDefaultString(),
            rest: (
            POSTID
            ));

            return CreateProvidersSignature(data,separator);

        }
        /// <summary>
        /// The field order must not change, since the joined text is what gets hashed. For example,
        /// the fields U1, T, empty, 10, 8, 2, 10, P1 with "-" give "U1-T--10-8-2-10-P1".
        /// </summary>
        public static string CreateProvidersSignature((string, string, string, string, string, string, string, string) data, string separator = "-")
        {
            Encoding enc = Encoding.GetEncoding("iso-8859-7");

            string[] args = { data.Item1, data.Item2, data.Item3, data.Item4, data.Item5, data.Item6, data.Item7, data.Item8 };
            string valuetext = string.Join(separator, args);

            // Shows the exact pre-hash text before calculating, so a mismatched signature can be
            // compared against it.
            Configuration.Out.ShowInfo(valuetext);
            var res = Calculate(CryproMethod.Provider, valuetext, enc:enc);
            // On failure the first message is shown as a dialog and null is returned instead of a
            // signature.
            if (!res.Finished)
            {
                Configuration.Out.ShowDialog(res.GetFirst(),"");
                return null;
            }
            return res.Object;

        }


        /// <summary>
        /// Without an encoding, code page 1253 is used. The hash text is upper-cased and logged at
        /// debug level together with its input.
        /// </summary>
        public static string ComputeSHA1(string valuestext, Encoding? enc = null)
        {
            enc = enc??Encoding.GetEncoding(1253);
            string str = Crypto.CalculateSHA1(valuestext, null, enc).ToUpper();
            Log.WriteLineDebug("CalculateSHA1: ",valuestext," => "+str);
            return str;
        }

        [Authentication.Capability("CAP_INVOICE_MYDATAPROVIDER_SUBMITPAYMENT")]
        public static async Task<WebRequests.Provider.ProviderResultResponse> SendPaymentsProvider<T>(List<T> invorm, 
            List<tornevo.Core.ORM.Model.myDATA.InvoicesDocDataObject> invdoc) where T : tornevo.Core.ORM.Model.Invoice, new()
        {
            ORM.Model.InvRequestKind requestkind = ORM.Model.InvRequestKind.myDATAProvider_SendPayments;
            var r = new WebRequests.Provider.ProviderResultResponse(requestkind);
            // The role check runs before anything is sent; when it fails, r is returned with no
            // requests made.
            if (!r.Check(CheckMethodUserRole<Invoices>(nameof(SendPaymentsProvider)))) return r;
            List<WebRequests.Provider.ProviderResponseType> rt_ar = new List<WebRequests.Provider.ProviderResponseType>();
            // invorm and invdoc are parallel lists walked by invdoc's length, so invorm needs at
            // least as many items.
            for (int i = 0; i < invdoc.Count; i++)
            {
                WebRequests.Provider.ProviderResult<WebRequests.Provider.ProviderResponseType> res_one = await SendPaymentProvider(invorm[i], invdoc[i].AadeBookInvoiceType);
                // Only the first response is merged whole into r; later ones add their items only
                // when they did not finish.
                if (i == 0) r.Merge(res_one);
                if (res_one.Object != null)
                {
                    // Indexes are 1-based positions in the input. A failed send that returns no
                    // Object is left out, so the indexes in rt_ar can have gaps.
                    res_one.Object.index = i + 1;
                    rt_ar.Add(res_one.Object);
                }
                if (!res_one.Finished)
                {
                    r.MergeItems(res_one);
                }
            }
            var provresp = new WebRequests.Provider.ProviderResponse(rt_ar);
            r.ProcessResponse(provresp);
            return r;
        }

        private static async Task<WebRequests.Provider.ProviderResult<WebRequests.Provider.ProviderResponseType>> SendPaymentProvider(tornevo.Core.ORM.Model.Invoice invorm, tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType invdoc)
        {
            // Mutates the caller's payments before sending: each one gets the invoice's mark and
            // the type-derived transaction id, so every payment of one invoice receives the same
            // id.
            invorm.Payments.ForEach(x =>
            {
                x.InvoiceMARK = invorm.MarkmyData;
                x.TransactionId = CreateTransactionId(invorm.InvoiceTypeMyData.Value, isfake:true);
                x.PaymentMethod = x.PaymentMethod;
            });
            var res_one = await SendInvoiceProviderOne(invorm, invdoc, TransmissionTypes.SubmitPayments);
            return res_one;
        }

        [Authentication.Capability("CAP_INVOICE_MYDATAPROVIDER_SENDDOC")]
        public static async Task<WebRequests.Provider.ProviderResultResponse> SendInvoicesProvider<T>(List<T> invorm, 
            List<tornevo.Core.ORM.Model.myDATA.InvoicesDocDataObject> invdoc,
            TransmissionTypes transmissionTypes) where T : tornevo.Core.ORM.Model.Invoice, new()
        {
            ORM.Model.InvRequestKind requestkind = ORM.Model.InvRequestKind.myDATAtornevo_SendInvoices;
            var r = new WebRequests.Provider.ProviderResultResponse(requestkind);
            if (!r.Check(CheckMethodUserRole<Invoices>(nameof(SendInvoicesProvider)))) return r;
            List<WebRequests.Provider.ProviderResponseType> rt_ar = new List<WebRequests.Provider.ProviderResponseType>();
            // Follows the same pattern as SendPaymentsProvider but takes the transmission type
            // from the caller, and sends one invoice at a time, awaiting each before the next.
            for (int i = 0; i < invdoc.Count; i++)
            {
                var res_one = await SendInvoiceProviderOne(invorm[i], invdoc[i].AadeBookInvoiceType, transmissionTypes);
                if (i == 0) r.Merge(res_one);
                if (res_one.Object != null)
                {
                    res_one.Object.index = i + 1;
                    rt_ar.Add(res_one.Object);
                }
                if (!res_one.Finished)
                {
                    r.MergeItems(res_one);
                }
            }
            WebRequests.Provider.ProviderResponse provresp = new WebRequests.Provider.ProviderResponse(rt_ar);
            r.ProcessResponse(provresp);
            return r;
        }



        public static async Task<WebRequests.MyData.MyDataResult<tornevo.Core.ORM.Model.InvoiceSigning[]>> SearchInvoices(List<tornevo.Core.ORM.Model.Invoice> invorm_list, tornevo.Core.ORM.Model.InvRequestStatus failed,
            tornevo.Core.ORM.Model.ObstructionCauseEnum failedCause, tornevo.Core.ORM.Model.MyDATAProviders useMydataProvider)
        {
            ORM.Model.ProviderSave[] search_invoices_ar = default;
            var r = new WebRequests.MyData.MyDataResult<ORM.Model.InvoiceSigning[]>(ORM.Model.InvRequestKind.myDATAtornevo_SearchInvoices);
            List<ORM.Model.InvoiceSigning> list = new List<ORM.Model.InvoiceSigning>();
            // The provider's client, logged in before the search reads it (GetAPIClient).
            if (APIClient == null && r.Check(await GetAPIClient()).HasErrors) return r;
            foreach (var invorm in invorm_list)
            {
                var res_search = await APIClient.SearchInvoiceProviderOne<ORM.Model.ProviderSave[]>(failed, failedCause, invorm);
                r.Merge(res_search);
                // The first unfinished search stops the whole loop. Records already saved for
                // earlier invoices stay in the database, but they are not returned in r.Object.
                if (!res_search.Finished) return r;
                if (res_search.Content?.Length == 0 || res_search.Content[0] == null)
                {
                    r.AddError("Invoice record cannot be found.");
                    return r;
                }
                // Only a ProviderAPIInvoicesResult with a non-empty Content is processed; any
                // other result type is skipped without an error.
                if (res_search is ORM.Model.ProviderAPIInvoicesResult search_invoices && (search_invoices_ar = search_invoices.Content) != null && search_invoices_ar.Length > 0)
                {
                    // Ordering by whether a mark is present puts the records that have one first,
                    // so the first record lacks a mark only when none of them has one.
                    var ordered = search_invoices_ar.OrderByDescending(x => !string.IsNullOrEmpty(x.InvoiceMark));
                    ORM.Model.ProviderSave invoicefound = ordered.FirstOrDefault();
                    if (string.IsNullOrEmpty(invoicefound.InvoiceMark))
                    {
                        // A missing mark adds an error but does not return, so the remaining
                        // invoices are still searched.
                        r.AddError(Resource1.Invoices_Provider_Isssue_Pending);
                    }
                    else
                    {
                        long invmarklong = 0;
                        // A mark that does not parse leaves the value at 0, which becomes a null
                        // invoiceMark below.
                        if (invoicefound.InvoiceMark is string invmark)
                            long.TryParse(invmark, out invmarklong);
                        res_search.TimeStamp = invoicefound.ProcessTimestamp;
                        ORM.Model.InvoiceSigning _invsign = new ORM.Model.InvoiceSigning(invoicefound);
                        // On an early return r.Object keeps this one-element array; when the loop
                        // completes it is replaced by the full list.
                        r.Object = new ORM.Model.InvoiceSigning[] { _invsign };
                        ORM.Model.myDATA.ResponseType respType = new ORM.Model.myDATA.ResponseType()
                        {
                            authenticationCode = invoicefound.AuthenticationCode,
                            index = 1,
                            invoiceMark = invmarklong == 0 ? default(long?) : invmarklong,
                            invoiceUid = invoicefound.MyDataUid,
                            statusCode = WebRequests.MyData.ResponseTypeStatusCodeEnum.Success.ToString(),
                            cancellationMark = null
                        };
                        Result<ORM.Model.InvoiceSigning> save_invsign = SaveRequest(ORM.Model.InvRequestKind.myDATAtornevo_SearchInvoices, invorm, res_search,
                            respType,
                            _invsign.GetAadeBookInvoiceType().Object, (respType.invoiceUid, respType.invoiceMark ?? default(long), null, null, respType.paymentMethodMark, true),
                            useMydataProvider: useMydataProvider);
                        r.Merge(save_invsign);
                        if (!save_invsign.Finished) return r;
                        list.Add(save_invsign.Object);   
                    }
                }
                // Cleared so that each invoice starts without the previous invoice's records.
                search_invoices_ar = default;
            }
            r.Object = list.ToArray();
            return r;
        }


        /// <summary>
        /// Every MyDATAProviders value is checked, and each one either joins the returned array or
        /// becomes a result item carrying its rejection reason.
        /// </summary>
        public static Result<tornevo.Core.ORM.Model.myDATA.ProviderAttribute[]> GetValidMyDATAProviders(tornevo.Core.ORM.Model.VoucherType voucherType, bool checkUserSettings, tornevo.Core.ORM.Model.OrderByEnum? orderbydesc = ORM.Model.OrderByEnum.None)
        {
            var r = new Result<ORM.Model.myDATA.ProviderAttribute[]>(LogStrategies.LogByDebugLevel);
            var providers = Utils.EnumUtils.GetAllValues<ORM.Model.MyDATAProviders>();

            // When checkUserSettings is false, the user's selection is not consulted at all.
            var settingsvalues = checkUserSettings ? GetUserSettingsMyDATAProviders() : null;

            List<ORM.Model.myDATA.ProviderAttribute> infos = new List<ORM.Model.myDATA.ProviderAttribute>();

            foreach (var pr in providers)
            {
                ResultItem<(ORM.Model.myDATA.ProviderAttribute, ORM.Model.myDATA.ProviderReasonEnum?)>? inv = null;
                var info = ORM.Model.myDATA.ProviderAttribute.GetInfo(pr);

                // The checks run in order and only the first failure is recorded. A provider
                // counts as disabled whenever IsEnabled holds any value, and a voucher-type
                // refusal carries a null reason.
                if (info == null) inv = new ResultItem<(ORM.Model.myDATA.ProviderAttribute,ORM.Model.myDATA.ProviderReasonEnum?)>("Provider is not a MyDATA provider.", (info, ORM.Model.myDATA.ProviderReasonEnum.InvalidProvider));
                else if (info.IsEnabled != null) inv = new ResultItem<(ORM.Model.myDATA.ProviderAttribute, ORM.Model.myDATA.ProviderReasonEnum?)>("Provider is not enabled for use.", (info, ORM.Model.myDATA.ProviderReasonEnum.Disabled));
                else if (settingsvalues != null && !settingsvalues.HasAny(x => x == pr)) inv = new ResultItem<(ORM.Model.myDATA.ProviderAttribute, ORM.Model.myDATA.ProviderReasonEnum?)>("Provider is not selected by user.", (info, ORM.Model.myDATA.ProviderReasonEnum.UserSettingsDisabled));
                else if (!voucherType.AllowMyDATAProviderForVoucher(info.Provider)) inv = new ResultItem<(ORM.Model.myDATA.ProviderAttribute, ORM.Model.myDATA.ProviderReasonEnum?)>("Provider is not allowed for this voucher type.", (info,default));

                if (inv != null) r.AddItem(inv);
                else infos.Add(info);
            }
            // A null orderbydesc sorts by the enum's default value, not by the parameter's
            // declared default.
            infos = infos.SortBy(orderbydesc.GetValueOrDefault()).ToList();
            r.Object = infos.ToArray();
            return r;
        }


    }
}

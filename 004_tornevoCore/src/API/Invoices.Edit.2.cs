/*
 * Part of the Invoices API class. It writes an invoice's ledger rows to local tables: customer
 * debit and payment, inventory, net, tax credit and deductions. The voucher type's settings decide
 * which rows are written, on which side and with which sign. It also maps between the ORM payment
 * enums and the swagger payment enum, validates invoices before they are sent, and sends an
 * invoice to a provider over HTTP. Sending first checks the user's role, then fetches a bearer
 * token, and may log in through the provider login endpoint.
 */
using tornevo.Core.ORM.Model;
using static tornevo.Core.Configuration;
using System;
using System.Collections.Generic;
using static tornevo.Core.API.Utils.EnumUtils;
using System.Data;
using tornevo.Core.ORM;
using tornevo.Core.API.Utils;
using tornevo.Core.WebRequests;
using System.Threading.Tasks;
using System.Net;
using System.Linq;
using tornevo.Core.API.Authentication;
using System.Net.Http.Headers;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.API.Utils.Serialization;
using System.Data.Common;
using System.Net.NetworkInformation;
using IO.Swagger.Model;
using tornevo.Core.API.mydata;
using Tlk.API.Licensing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static tornevo.Core.API.Utils.Serialization.JsonUtils;
using Invoices = tornevo.Core.API.Invoices;
using Invoice = tornevo.Core.ORM.Model.Invoice;

namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        //Editing Customer Debits relative to this Invoice (e.g. A/R Invoice)
        internal static DataChanges UpdateTransactions(Invoice obj)
        {
            // Stays empty unless the inventory edit fails; in that case the edit's items are
            // merged into it and returned early.
            DataChanges result = new DataChanges();

            // The invoice code is passed as a parameter and also concatenated into every
            // where_replace filter below, so each replace only touches rows of this invoice.
            var id = obj.Code;
            try
            {
                // Every branch below is driven by this voucher type's flags.
                var voucherDetail = PersistentData.ObjectLists.GetVoucherDetail(obj.VoucherType);

                bool needsCustomer = (bool)voucherDetail.ShowCustomer;
                // Retail customers get no customer debit, payment, net or deduction rows. Tax rows
                // can still be written, because updateCustomerTaxTransaction below checks only
                // needsCustomer.
                bool needsCustomerForCustomerTransaction = needsCustomer && !obj.IsRetailCustomer;

                bool updateCustomerTransaction = needsCustomerForCustomerTransaction && voucherDetail.TransactionToCustomer != TransactionTypeEnum.None && true;
                bool updateCustomerTaxTransaction = needsCustomer && voucherDetail.TransactionToCustomer != TransactionTypeEnum.None;
                bool updateTaxTransaction = voucherDetail.TransactionTaxOnly != TransactionTypeEnum.None;

                // Sign multiplier for every amount written below: +1 when positive, otherwise -1.
                // For example, a total of 124 on a negative voucher is stored as -124.
                bool hasPositiveAmounts = Invoice.HasPositiveAmountsAny(voucherDetail);

                bool isCreditVoucher = voucherDetail.TransactionToCustomer == TransactionTypeEnum.Credit || voucherDetail.TransactionToCustomer == TransactionTypeEnum.NegativeDebit;
                // Because ?: binds weaker than && and ||, the test is
                // (!updateCustomerTaxTransaction && updateTaxTransaction). Example:
                // TransactionToCustomer None with TransactionTaxOnly Credit gives false && true...
                // so the tax-only setting decides, and the result is true; otherwise
                // isCreditVoucher is reused.
                bool isCreditVoucherTax = !updateCustomerTaxTransaction && updateTaxTransaction ? voucherDetail.TransactionTaxOnly == TransactionTypeEnum.Credit || voucherDetail.TransactionTaxOnly == TransactionTypeEnum.NegativeDebit : isCreditVoucher;

                //ktYposxeon
                if (needsCustomerForCustomerTransaction && (updateCustomerTransaction || updateTaxTransaction))
                {
                    var lstParams = new List<DbParameter>();
                    lstParams.Add(conn.Db.DbParameter("@invi_code", id));
                    // Credit vouchers put the invoice total in tcud_debit, others in tcud_credit.
                    // The payment row below uses the opposite column, so the two rows offset each
                    // other.
                    lstParams.Add(conn.Db.DbParameter(isCreditVoucherTax ? "@tcud_debit" : "@tcud_credit", (hasPositiveAmounts ? (1) : (-1)) * obj.TotalAfterDTaxForCustomer));

                    lstParams.Add(conn.Db.DbParameter("@cust_code", obj.CustomerCode));

                    var paramAddDate = conn.Db.DbParameter("@tcud_date", obj.Date, SqlDbType.DateTime);
                    lstParams.Add(paramAddDate);//context date

                    // This filter matches every T_CustomersDebit row with this invi_code. The
                    // payment row written next uses a narrower filter on its column's sign.
                    var codeWithVisi = conn.InsertAndReplaceLocalRecord("T_CustomersDebit", lstParams.ToArray(), where_replace: " invi_code = " + id, visible_key: "@tcud_visible"); //Εισαγωγή νέας εγγραφής σαν ορατή.
                }

                //ktYposxeon payment methodss
                if (needsCustomerForCustomerTransaction && (updateCustomerTransaction || updateTaxTransaction))
                {
                    // Sums only visible payments that are not on credit. It is 0 when
                    // TotalPaymentsAmount is 0 or Payments is null. Example: 50 cash plus 30 on
                    // credit gives 50.
                    decimal totalPayments = obj.TotalPaymentsAmount != 0 ? obj.Payments?.Where(p => p.Visible && p.PaymentMethod != PaymentTypesEnum.PAYMENT_TYPE_ONCREDIT)?.Sum(p => p.Amount) ?? 0 : 0;

                    var includesPayments = (IncludesPaymentEnum)voucherDetail.IncludesPayments;

                    // No payment row is written when the voucher type does not include payments or
                    // nothing was paid up front.
                    if (includesPayments == IncludesPaymentEnum.Yes && totalPayments != 0)
                    {
                        var lstParamsPayment = new List<System.Data.Common.DbParameter>();
                        lstParamsPayment.Add(conn.Db.DbParameter("@invi_code", id));
                        lstParamsPayment.Add(conn.Db.DbParameter(isCreditVoucherTax ? "@tcud_credit" : "@tcud_debit", (hasPositiveAmounts ? (1) : (-1)) * totalPayments));
                        lstParamsPayment.Add(conn.Db.DbParameter("@cust_code", obj.CustomerCode));

                        var paramAddPaymentDate = conn.Db.DbParameter("@tcud_date", obj.Date, SqlDbType.DateTime);
                        lstParamsPayment.Add(paramAddPaymentDate);//context date
                        // Example: a non-credit, positive voucher with id 123 gives "tcud_debit >
                        // 0 AND invi_code = 123". This selects only the row carrying a
                        // payment-side amount of that sign, not the total row.
                        var codeWithVisiPayment = conn.InsertAndReplaceLocalRecord("T_CustomersDebit", lstParamsPayment.ToArray(), where_replace: (isCreditVoucherTax ? "tcud_credit" : "tcud_debit") + (hasPositiveAmounts ? " > " : " < ") + " 0 AND invi_code = " + id, visible_key: "@tcud_visible"); //Εισαγωγή νέας εγγραφής σαν ορατή.
                    }
                }

                //ktYposxeon itemsinventory
                if (voucherDetail.MainGrid == VoucherGrids.Items)
                {
                    // The inventory edit runs only for item-grid vouchers and only when Validate
                    // reports no items; otherwise the method goes on to the net and tax steps.
                    var subResult = ItemsInventoryEdit.Validate(obj, false);
                    if (!subResult.HasAnyItem())
                    {
                        var editResult = ItemsInventoryEdit.Edit(obj);
                        // An unfinished edit stops the method here. The debit and payment rows
                        // above are already written, and the net, tax and deduction rows are not.
                        if (!editResult.Finished)
                        {
                            result.Merge(editResult);
                            return result;
                        }
                    }
                }

                //ktYposxeon net
                if (updateCustomerTransaction)
                {
                    if (voucherDetail.MainGrid == VoucherGrids.Items)
                    {
                        var lstParamsNet = new List<System.Data.Common.DbParameter>();
                        // Net total with the same sign rule as the debit row; keyed by invoice
                        // code for replacement.
                        lstParamsNet.Add(conn.Db.DbParameter("@tcun_amount", (hasPositiveAmounts ? (1) : (-1)) * obj.TotalNet));
                        lstParamsNet.Add(conn.Db.DbParameter("@cust_code", obj.CustomerCode));

                        var paramAddDateNET = conn.Db.DbParameter("@tcun_date", obj.Date, SqlDbType.DateTime);
                        lstParamsNet.Add(paramAddDateNET);//context date

                        lstParamsNet.Add(conn.Db.DbParameter("@invi_code", id));

                        var codeWithVisiNET = conn.InsertAndReplaceLocalRecord("T_CustomersNet", lstParamsNet.ToArray(), where_replace: "invi_code = " + id, visible_key: "@tcun_visible"); //Εισαγωγή νέας εγγραφής σαν ορατή.
                    }


                }
                //ktYposxeon FPA
                if (updateCustomerTaxTransaction || updateTaxTransaction)
                {
                    if (voucherDetail.MakeShowFPAAnalysis)
                    {
                        // Sets ttac_visible to false on this invoice's existing T_TaxCredit rows.
                        // The inserts below use InsertLocalRecord, which takes no replace filter.
                        conn.UpdateLocalRecords("T_TaxCredit", "invi_code = " + id, new[] { conn.Db.DbParameter("ttac_visible", false) }, true);

                        // Both the main and the extra analysis lists are written, in that order;
                        // each must be non-null for the foreach below.
                        var analysisList = new[] { obj.FPAAnalysis, obj.FPAAnalysisExtra };

                        for (int i = 0; i < analysisList.Length; i++)
                        {
                            var analysis = analysisList[i];

                            foreach (var taxCr in analysis)
                            {
                                var lstParams = new List<DbParameter>();

                                var paramAddDate = conn.Db.DbParameter("@ttac_date", obj.Date, SqlDbType.DateTime);
                                lstParams.Add(paramAddDate);//context date

                                lstParams.Add(conn.Db.DbParameter("@invi_code", id));
                                // Each analysis line becomes one T_TaxCredit row carrying its
                                // amount kind, code and reduced flag.
                                lstParams.Add(conn.Db.DbParameter("@ttac_vatamountkind", (int)taxCr.VatAmountKind));
                                lstParams.Add(conn.Db.DbParameter("@fpa_code", taxCr.FPACode));
                                lstParams.Add(conn.Db.DbParameter("@ttac_rvalue", taxCr.IsReduced));
                                // The rate stored is looked up from the code and the reduced flag,
                                // not read from the analysis line.
                                lstParams.Add(conn.Db.DbParameter("@ttac_fpavalue", Configuration2.data.GetFpaValue(taxCr.FPACode, taxCr.IsReduced)));
                                // Tax and net amounts take the same sign multiplier as the
                                // customer rows.
                                lstParams.Add(conn.Db.DbParameter("@ttac_amount", (hasPositiveAmounts ? (1) : (-1)) * taxCr.FPAAmount));
                                lstParams.Add(conn.Db.DbParameter("@ttac_net", (hasPositiveAmounts ? (1) : (-1)) * taxCr.NetAmount));

                                var codeFPA = conn.InsertLocalRecord("T_TaxCredit", lstParams.ToArray());
                            }
                        }
                    }
                }

                //ktYposxeon deductions
                if (updateCustomerTransaction)
                {
                    if (voucherDetail.MainGrid == VoucherGrids.Items)
                    {
                        // A deductions row is inserted or replaced only when the customer
                        // deductions total is nonzero.
                        if (obj.TotalDeductionsAmountForCustomer != 0)
                        {
                            var lstParamsDTax = new List<System.Data.Common.DbParameter>();

                            var paramAddDateDTax = conn.Db.DbParameter("@tcdt_date", obj.Date, SqlDbType.DateTime);
                            lstParamsDTax.Add(paramAddDateDTax);//context date

                            lstParamsDTax.Add(conn.Db.DbParameter("@invi_code", id));
                            lstParamsDTax.Add(conn.Db.DbParameter("@cust_code", obj.CustomerCode));
                            lstParamsDTax.Add(conn.Db.DbParameter("@tcdt_amount", (hasPositiveAmounts ? (1) : (-1)) * obj.TotalDeductionsAmountForCustomer));

                            var codeWithVisiDTAX = conn.InsertAndReplaceLocalRecord("T_CustomersDTax", lstParamsDTax.ToArray(), where_replace: "invi_code = " + id, visible_key: "@tcdt_visible"); //Εισαγωγή νέας εγγραφής σαν ορατή.
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // Logged and rethrown, so the caller sees the failure and result is discarded.
                Log.Exc(exc);
                throw;
            }

            return result;
        }

        /// <summary>
        /// True when any transform relation starts from a voucher type whose common kind is DA and
        /// has one of the two DeltioApostolis relation types. A null invoice, null relations or a
        /// null initial give false through the "== true" comparisons.
        /// </summary>
        public static bool IsTransformedFromDA(Invoice inv)
        {
            return inv?.TransformRelations?.Any(x => x.Initial?.GetVoucherType()?.IsCommon(VoucherTypeCommon.DA) == true && (x.Type2 == RelationInvoiceEnum.DeltioApostolis_ALS || x.Type2 == RelationInvoiceEnum.DeltioApostolis_Timologio)) == true;
        }

        /// <summary>
        /// Returns the voucher type's quantity transaction, or None when stock was already moved by
        /// a DA source.
        /// </summary>
        public static QuantityTransaction QuantityTransaction(Invoice inv)
        {
            var voucher = inv.GetVoucherType();

            var ret = voucher.InvoiceQuantityTransaction;
            // None needs no relation lookups, so it returns early.
            if (ret == ORM.Model.QuantityTransaction.None)
                return ret;
            // Reads as a || (b && c) || (d && e). The invoice itself is checked, then its initial
            // for cancel or credit vouchers, then its first initial for cancels of credit.
            return IsTransformedFromDA(inv) || (voucher.IsCancelOrCredit && IsTransformedFromDA(inv.InitialOfThis)) || voucher.IsCancelOfCredit && IsTransformedFromDA(inv.FirstInitialOfThis) ? ORM.Model.QuantityTransaction.None : ret;
        }

        /// <summary>
        /// Maps the swagger payment method to the ORM type. CHECK and MONEYORDER both give
        /// MONEYORDER, CREDITCARD and POS both give POS, and unlisted values give ONCREDIT, so a
        /// round trip through PaymentMethod does not always return the input.
        /// </summary>
        internal static PaymentMethodTypesEnum GetPaymentMethodType(IO.Swagger.Model.InvoicePayment.PaymentMethodEnum paymentMethod)
        {
            switch (paymentMethod)
            {
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.CASH:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_CASH;
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ACCOUNTDOMESTIC:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_ACCOUNT_DOMESTIC;
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ACCOUNTFOREIGN:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_ACCOUNT_FOREIGN;
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.CHECK:
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.MONEYORDER:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_MONEYORDER;
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.CREDITCARD:
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.POS:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_POS;
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.WEBBANKING:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_WEBBANKING;
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.IRIS:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_IRIS;
                case IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ONCREDIT:
                default:
                    return PaymentMethodTypesEnum.PAYMENT_TYPE_ONCREDIT;
            }
        }

        /// <summary>
        /// Reverse of GetPaymentMethodType; any value without a case becomes ONCREDIT.
        /// </summary>
        internal static IO.Swagger.Model.InvoicePayment.PaymentMethodEnum PaymentMethod(PaymentMethodTypesEnum paymentType)
        {
            switch (paymentType)
            {
                case PaymentMethodTypesEnum.PAYMENT_TYPE_ACCOUNT_DOMESTIC:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ACCOUNTDOMESTIC;
                case PaymentMethodTypesEnum.PAYMENT_TYPE_ACCOUNT_FOREIGN:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ACCOUNTFOREIGN;
                case PaymentMethodTypesEnum.PAYMENT_TYPE_CASH:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.CASH;
                case PaymentMethodTypesEnum.PAYMENT_TYPE_MONEYORDER:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.MONEYORDER;
                case PaymentMethodTypesEnum.PAYMENT_TYPE_ONCREDIT:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ONCREDIT;
                case PaymentMethodTypesEnum.PAYMENT_TYPE_POS:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.POS;
                case PaymentMethodTypesEnum.PAYMENT_TYPE_WEBBANKING:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.WEBBANKING;
                case PaymentMethodTypesEnum.PAYMENT_TYPE_IRIS:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.IRIS;
                default:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ONCREDIT;
            }
        }

        /// <summary>
        /// Same mapping from the other ORM enum. CREDITCARD becomes POS, while CHECK, ALL and
        /// unlisted values fall through to ONCREDIT after the switch.
        /// </summary>
        internal static IO.Swagger.Model.InvoicePayment.PaymentMethodEnum GetPaymentMethod(PaymentTypesEnum paymentType)
        {
            switch (paymentType)
            {
                case PaymentTypesEnum.PAYMENT_TYPE_ACCOUNT_DOMESTIC:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ACCOUNTDOMESTIC;
                case PaymentTypesEnum.PAYMENT_TYPE_ACCOUNT_FOREIGN:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ACCOUNTFOREIGN;
                case PaymentTypesEnum.PAYMENT_TYPE_CASH:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.CASH;
                case PaymentTypesEnum.PAYMENT_TYPE_MONEYORDER:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.MONEYORDER;
                case PaymentTypesEnum.PAYMENT_TYPE_ONCREDIT:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ONCREDIT;
                case PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.POS;
                case PaymentTypesEnum.PAYMENT_TYPE_WEBBANKING:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.WEBBANKING;
                case PaymentTypesEnum.PAYMENT_TYPE_IRIS:
                    return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.IRIS;
                case PaymentTypesEnum.PAYMENT_TYPE_CHECK:
                    break;
                case PaymentTypesEnum.PAYMENT_TYPE_ALL:
                    break;
                default:
                    break;
            }
            return IO.Swagger.Model.InvoicePayment.PaymentMethodEnum.ONCREDIT;
        }

        /// <summary>
        /// Returns null when the invoice is usable and otherwise the first failing message, checked
        /// in order: null invoice, empty mark, empty uid.
        /// </summary>
        internal static ResultItem ValidateMyDATAInvoice(ORM.Model.Invoice invoiceORM)
        {
            if (invoiceORM == null)
                return new ResultItem("Invoice is null");
            if (invoiceORM.MarkmyData.IsEmpty())
                return new ResultItem("MarkmyData is empty");
            if (invoiceORM.UidmyData.IsEmpty())
                return new ResultItem("UidmyData is empty");
            return null;
        }

        /// <summary>
        /// Function to validate Invoice object for sending to Ecos of myDATA
        /// </summary>
        /// <param name="sendmethod">Δίνται η μέθοδος αποστολής του παραστατικού για απαίτηση του e-mail του πελάτη</param>
        /// <param name="inv">Παραστατικό invoice σε μορφή ORM</param>
        /// <param name="invdoc">Παραστατικό invoice σε μοφή XML για myDATA προς αποστολή στον Ecos</param>
        /// <returns>Επιστρέφει Result με τα μηνύματα του ελέγχου</returns>
        public static Result ValidateSendInvoiceEcosFinal(ORM.Model.NotifySendMethod sendmethod, ORM.Model.Invoice inv, ORM.Model.myDATA.AadeBookInvoiceType invdoc)
        {
            // Each check goes through res.Check; a false return ends validation at once and
            // returns res with what it holds so far.
            var res = new Result();

            #region validations
            // ... Before Validations ...
            if (!res.Check(CheckIfMarkExists(inv)))
                return res;

            #endregion validations

            #region after validations

            if (!res.Check(CheckSendMethodEmail(sendmethod, inv)))
                return res;

            #endregion after validations

            return res;
        }

        [Capability("CAP_INVOICE_MYDATAPROVIDER_SENDDOC")]
        public static async Task<ProviderResult<ProviderResponseType>> SendInvoiceProviderOne(Invoice invorm, AadeBookInvoiceType invdoc, TransmissionTypes transmissionTypes)
        {
            // Starts as SendInvoices. SubmitPayments selects SendPayments, both signature
            // transmission types select ProviderSignature, and any other value keeps SendInvoices.
            var requestKind = InvRequestKind.myDATAtornevo_SendInvoices;

            if (transmissionTypes == TransmissionTypes.SubmitPayments) requestKind = InvRequestKind.myDATAtornevo_SendPayments;
            else if (transmissionTypes == TransmissionTypes.CreateDelayedProviderSign) requestKind = InvRequestKind.myDATAtornevo_ProviderSignature;
            else if (transmissionTypes == TransmissionTypes.CreateProviderSign) requestKind = InvRequestKind.myDATAtornevo_ProviderSignature;
            else if (transmissionTypes == TransmissionTypes.IssueInvoice) requestKind = InvRequestKind.myDATAtornevo_SendInvoices;

            var r = new ProviderResult<ProviderResponseType>(requestKind);

            // The role check runs before any validation or network call.
            if (!r.Check(CheckMethodUserRole<Invoices>())) return r;

            // Archive is used when the invoice decides no send method.
            var notifysendmethod = invorm.DecideSendMethod() ?? NotifySendMethod.Archive;

            // Pre-send validation runs only when the request kind's common kind is
            // myDATA_SendInvoices.
            if (GetCommon(requestKind) == InvRequestKind.myDATA_SendInvoices)
            {
                //validation myDATA-tornevo
                var r_val = ValidateSendInvoiceProviderFinal(notifysendmethod, invorm, invdoc);
                if (!r.CheckAndMerge(r_val).Finished)
                    return r;
            }

            // ServicePointManager is process-wide, so this sets TLS 1.2 for every later request in
            // the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // The token result also carries the base URL used for the send path.
            var res_tokenid = await r.GetUserTokenId(true);
            if (!((Result)r.CheckAndMerge(res_tokenid)).Finished) return r;

            var baseurl = res_tokenid.Object.Baseurl;
            var tokenid = res_tokenid.Object.Token;

            // The last argument is true only when invdoc has a header with vatPaymentSuspension
            // true; a null invdoc or header gives false.
            var inv_prov = IO.Swagger.Model.Utils.CreateProviderDocument(invorm, null, notifysendmethod, transmissionTypes, requestKind, invdoc?.invoiceHeader?.vatPaymentSuspension == true );

            inv_prov.InvoiceTemplateLanguage = Configuration2.Language;

            // Dates are serialized in the given format and null values are left out of the JSON.
            var jsonsettings = JsonUtils.GetSettings(false, new JsonResolverSettings(false, false, true, "yyyy-MM-ddTHH:mm:ssZ"), PreserveReferencesHandling.None, NullValueHandling.Ignore);

            var auth = new RequestAuthorizationBearer(tokenid);

            // No separator is inserted, so Baseurl must already end where "send" can be appended.
            var resource_path = baseurl + "send";

            var request = new RequestDetailsAPI<IO.Swagger.Model.Invoice>(resource_path, HttpMethods.POST, auth, inv_prov, jsonsettings);

            var res_send = await ProviderWebRequest.ExecuteProviderResultResponse(requestKind, request);

            // The object is created when the request returned none, so the two calls after it
            // always have a target.
            res_send.Object = res_send.Object ?? new WebRequests.Provider.ProviderResponseType();
            res_send.Object.SetProviderRequestDoc(requestKind, inv_prov, invdoc);
            res_send.Object.SetPaymentSignaturesFK();
            r.MergeItems(res_send);
            // The provider's response object becomes the result object, next to the merged
            // messages.
            r.Object = res_send.Object;

            return r;
        }

        public static async Task<ProviderResult<LoginCredentials>> LoginProvider(ProviderCredentials creds, JsonSettings jsonSettings)
        {
            // url and baseurl both come from BaseUrl; the login request posts to BaseUrl plus
            // "login".
            string url = creds.BaseUrl;
            string username = creds.UserId;
            string password = creds.SecretKey;
            string baseurl = creds.BaseUrl;
            // Only the user id and secret key are filled in; the second argument is an empty
            // string and the third is null.
            var input = new LoginCredentials(username, "", null, password);

            var request = new RequestDetailsAPI<LoginCredentials>(url + "login", HttpMethods.POST, null, input, jsonSettings);
            // The request task is started here and awaited on return.
            var resp = ProviderWebRequest.Execute<LoginCredentials, LoginCredentials>(request);

            return await resp;
        }

    }
}

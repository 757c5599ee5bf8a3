/*
 * Runs one card payment for an invoice in three stages. PreparePaymentRequest builds the typed
 * invoice through the configured client, asks the instance's provider client for a payment
 * signature and keeps the token. ProcessPOSPayment then starts a payment or a void on the terminal
 * through the payment manager and polls for the session result. FinalizeTransaction stamps the
 * card payment lines with the transaction data and sends the invoice. The stages share state
 * through InvoiceInput, RequestProviderSignature, PaymentToken and SessionResponse. Later stages
 * fall back to this state when their arguments are null, so calling them in this order avoids
 * passing the data along by hand.
 */
namespace tornevo.Core.API.External.POS.Services
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text.Json;
    using System.Threading.Tasks;
    using tornevo.Core.API.Utils;
    using tornevo.Core.External.POS;

    /// <summary>
    /// T is the invoice payload that PreparePaymentRequest builds and FinalizeTransaction edits and
    /// sends.
    /// </summary>
    public class SynchronousPaymentOrchestrator<T> where T : InvoiceExternalBase
    {
        /// <summary>
        /// Global UI output, used only by CheckShowResults to restore the app, show a message or go
        /// back to the loading state.
        /// </summary>
        private static IOut Out => tornevo.Core.Configuration.Out;
        public bool SaveInvoice { get; private set; }
        public TransmissionTypes? RequestType { get; }
        public API.mydata.ProviderInvoicingClient InvoicingProviderClient { get; }
        public IPosTransactionManager PaymentProviderManager { get; }
        public Model.POS.POSTerminal POSTerminal { get; }
        public string CashRegisterId { get; }
        public string RequestId { get; }
        protected string InvoiceRef { get; }
        public SynchronousPaymentOrchestrator(string cashRegisterId, string? invoiceRef,
            API.mydata.ProviderInvoicingClient invoicingProviderClient,
            IPosTransactionManager paymentProviderManager,
            Model.POS.POSTerminal pOSTerminal, 
            bool saveData,
            string? requestId = null,
            TransmissionTypes requestType = TransmissionTypes.SubmitPayments)
        {
            SaveInvoice = saveData;
            RequestType = requestType;
            InvoicingProviderClient = invoicingProviderClient;
            PaymentProviderManager = paymentProviderManager;
            // Changes the shared payment manager: GetPOSPaymentRequest later reads this provider
            // value back when it builds each terminal request.
            PaymentProviderManager.InvoicingProvider.InvoicingProvider = invoicingProviderClient?.ProviderInfo?.ProviderAADE;

            // One of the two sources must give a Model.POS.POSTerminal, because the next line
            // reads its CashRegisterId.
            POSTerminal = pOSTerminal ?? (PaymentProviderManager.PosTerminal as Model.POS.POSTerminal);
            // The terminal's own cash register id takes priority; the argument is used only when
            // the terminal has none.
            CashRegisterId = POSTerminal.CashRegisterId ?? cashRegisterId;
            // The unique id is made from the cashRegisterId argument, not from the resolved
            // CashRegisterId. The same RequestId later keys session polling and becomes the void's
            // request id and merchant reference.
            RequestId = requestId ?? PaymentProviderManager.CreateUniqueId(cashRegisterId);
            InvoiceRef = invoiceRef;
        }

        /// <summary>
        /// Filled only when PreparePaymentRequest gets a finished signature; FinalizeTransaction
        /// uses it when no token is passed.
        /// </summary>
        public Model.POS.PaymentToken PaymentToken { get; internal set; }
        public ORM.Model.PaymentSignatureInfo PaymentSignatureInfo { get; internal set; }
        /// <summary>
        /// Latest signature result; ProcessPOSPaymentInit takes its Object when no signdata is
        /// given.
        /// </summary>
        public Result<Model.POS.ISignPaymentData> RequestProviderSignature { get; protected set; }
        /// <summary>
        /// Set by PreparePaymentRequest before the cancel check, so cancel invoices have it too.
        /// </summary>
        public T InvoiceInput { get; internal set; }
        /// <summary>
        /// Set only after ProcessPOSPayment's wait ends without errors.
        /// </summary>
        public tornevo.Core.External.POS.ISessionResponse SessionResponse { get; internal set; }
        
        /// <summary>
        /// Serializes the session response and the signed token as an indented JSON tuple whose
        /// parts appear as Item1 and Item2, with nulls omitted. Any exception is turned into a
        /// message string instead of being thrown.
        /// </summary>
        public string Describe()
        {
            try
            {
                var data = (SessionResponse, RequestProviderSignature?.Object?.PaymentToken);
                return Newtonsoft.Json.JsonConvert.SerializeObject(data, new JsonSerializerSettings() { Formatting = Formatting.Indented, NullValueHandling = NullValueHandling.Ignore });
            } catch (Exception ex)
            {
                return "Error in SynchronousPaymentOrchestrator.Describe: " + ex.Message;
            }

        }

        /// <summary>
        /// The configured global client cast to ProviderInvoicingClient; it is null when the
        /// configured client is another type. PreparePaymentRequest builds input with this client
        /// but signs with the instance's InvoicingProviderClient.
        /// </summary>
        private static API.mydata.ProviderInvoicingClient APIClient => tornevo.Core.Configuration.APIClient as API.mydata.ProviderInvoicingClient;

        public virtual async Task<Result<Model.POS.ISignPaymentData>> PreparePaymentRequest(ORM.Model.Invoice invorm, ORM.Model.myDATA.AadeBookInvoiceType invdoc,
            API.mydata.Providers.PublishTypeEnum publishType, TransmissionTypes requestType,
            API.POS.IPOSTerminal posTerminal = null)
        {
            Result<Model.POS.ISignPaymentData> result = new Result<Model.POS.ISignPaymentData>();
            Result<T> res_input = await APIClient.CreateInvoiceInput<T>(invorm, invdoc, publishType);
            var invoice = res_input.Object;
            // A null Object means the input could not be built as T. Adding an error here makes
            // the Check below return before any terminal or signature work.
            if (invoice == null)
                res_input.AddError("Μη αναμενόμενος τύπος παραστατικού (InvoiceSource)");
            if (result.Check(res_input).HasErrors)
                return result;

            if (posTerminal == null) posTerminal = this.POSTerminal;
            this.InvoiceInput = invoice;

            // Cancel invoices return here with no Object, so no signature is requested and
            // PaymentToken keeps its earlier value.
            if (invorm.IsCancel)
                return result;

            Result<Model.POS.ISignPaymentData> signature = await InvoicingProviderClient.RequestSignature(invoice, posTerminal);
            this.RequestProviderSignature = signature;

            // An unfinished signature result is returned unchanged and no token or signature info
            // is recorded.
            if (signature.Finished)
            {
                this.PaymentToken = signature.Object.PaymentToken;
                // Records the signature as Preloaded, with InvoiceMark and TransactionId left
                // null. NSPType is the manager's provider enum as its number in text; an enum
                // value of 3 gives "3".
                this.PaymentSignatureInfo = new ORM.Model.PaymentSignatureInfo()
                {
                    CreationTimestamp = PaymentToken.Timestamp,
                    Author = InvoicingProviderClient.ProviderInfo.Description,
                    Signature = PaymentToken.Signature,
                    SignatureDetails = PaymentToken.SignatureClearText,
                    StatusCode = WebRequests.MyData.ResponseTypeStatusCodeEnum.Success,
                    TerminalId = posTerminal.TerminalId,
                    PaymentAmount = PaymentToken.Amount,
                    InvoiceMark = null,
                    TransactionId = null,
                    NSPType = ((int)PaymentProviderManager.PaymentProviderNSP).ToString(),
                    PaymentStatus = API.Utils.SignatureStatus.Preloaded
                };
            }

            return signature;
        }
        /// <summary>
        /// Builds the same request a real payment would use, then returns the manager's serialized
        /// form of it instead of the raw request.
        /// </summary>
        public Result<Model.POS.PosTransactionRequestBase> GetTransactionRequestParameters(
            Dictionary<ORM.Model.POSPaymentType, ORM.Model.InvoiceCardPayment[]> pospayments,
            ORM.Model.Invoice orminvm, Model.POS.ISignPaymentData signdata = null, Model.POS.POSTerminal device = null)
        {
            Result < Model.POS.PosTransactionRequestBase > res = new Result<Model.POS.PosTransactionRequestBase>();
            var _result = this.ProcessPOSPaymentInit(pospayments, orminvm, signdata, device);
            if (res.Check(_result).HasErrors) return res;

            var request = _result.Object;
            var str = this.PaymentProviderManager.SerializeRequestProperties(request);
            if (res.Check(str).HasErrors) return res;

            res.Object = str.Object;
            return res;
        }

        public Result<Model.POS.PosTransactionRequestBase> ProcessPOSPaymentInit(
            Dictionary<ORM.Model.POSPaymentType, ORM.Model.InvoiceCardPayment[]> pospayments,
            ORM.Model.Invoice orminvm, Model.POS.ISignPaymentData signdata = null, Model.POS.POSTerminal device = null)
        {
            Result < Model.POS.PosTransactionRequestBase > res = new Result<Model.POS.PosTransactionRequestBase>();
            // Cancel invoices get an empty result, because ProcessPOSPayment voids them instead of
            // building a request.
            if (!orminvm.IsCancel)
            {
                if (signdata == null)
                {
                    // With no explicit signdata, this depends on PreparePaymentRequest having
                    // stored a signature result; errors from CheckValue end the method here.
                    if (res.CheckValue(this.RequestProviderSignature, true).HasErrors) return res;
                    signdata = this.RequestProviderSignature.Object;
                }
                device ??= this.POSTerminal;
                // Flattens the payments of every payment type and sets each one's EFTPOS
                // transaction type from the invoice's credit flag. This happens before the request
                // is built from the first payment.
                var payments = API.Utils.DictionaryExtensions.ToValuesArray(pospayments);
                if (payments != null)
                {
                    payments.ToList().ForEach(x => x.SetEFTPOSTransactionType(orminvm.IsCredit));

                }
                res.Object = this.GetPOSPaymentRequest(pospayments, signdata, device);
            }
            return res;
        }

        /// <summary>
        /// Cancel invoices void the first payment's earlier transaction; all other invoices start a
        /// new payment. Both paths then wait for the session result, which is stored in
        /// SessionResponse only on success.
        /// </summary>
        public async Task<PosResult<tornevo.Core.External.POS.ISessionResponse>> ProcessPOSPayment(
            Dictionary<ORM.Model.POSPaymentType, ORM.Model.InvoiceCardPayment[]> pospayments,
            ORM.Model.Invoice orminvm, Model.POS.ISignPaymentData request = null, Model.POS.POSTerminal device = null)
        {
            PosResult<tornevo.Core.External.POS.ISessionResponse> r = new PosResult<tornevo.Core.External.POS.ISessionResponse>();
            PosResult<Model.POS.PosTransactionResponseBase> res_posRequest;
            if (orminvm.IsCancel)
            {
                // The void path does not fall back to POSTerminal, so device must be non-null when
                // the invoice is a cancel.
                res_posRequest = await this.InitiatePOSVoidTransaction(pospayments, device);
                if (r.Check(res_posRequest).HasErrors) return r;
            }
            else
            {
                var resInit = this.ProcessPOSPaymentInit(pospayments, orminvm, request, device);
                if (r.Check(resInit).HasErrors) return r;

                var transactionRequest = resInit.Object;
                res_posRequest = await this.PaymentProviderManager.InitiatePOSPayment(transactionRequest);
                if (r.Check(res_posRequest).HasErrors) return r;
            }
            var transactionResponse = res_posRequest.Object;

            // The whole result is passed so that the wait can read IsPreloadTransaction from the
            // response.
            var res_session = await this.WaitForPaymentCompletion(res_posRequest);
            if (r.Check(res_session).HasErrors) return r;

            r.Object = res_session.Object;
            this.SessionResponse = res_session.Object;
            return r;
        }
        /// <summary>
        /// Each null argument is filled from the stored state first. All missing values are
        /// reported together as Greek and English errors before anything is sent.
        /// </summary>
        public virtual async Task<WebRequests.Parochos.ISignProviderResponse> FinalizeTransaction(T invoice, tornevo.Core.External.POS.ISessionResponse paymentResult, Model.POS.PaymentToken paymentToken, string? templateId = null)
        {

            WebRequests.Parochos.ParochosResultResponse res = new WebRequests.Parochos.ParochosResultResponse();
            if (invoice == null) invoice = this.InvoiceInput;
            if (paymentResult == null) paymentResult = this.SessionResponse;
            if (paymentToken == null) paymentToken = this.PaymentToken;
            if (invoice == null) res.AddError("Δεν παρέχονται δεδομένα τιμολογίου.", "No invoice data was provided.");
            if (paymentResult == null) res.AddError("Δεν παρέχεται αποτέλεσμα πληρωμής.", "No payment result was provided.");
            if (paymentToken == null) res.AddError("Δεν παρέχεται διακριτικό πληρωμής.", "No payment token was provided.");
            if (res.HasErrors) return res;


                     // Only payment methods of type 7 or 8 with a positive amount are stamped;
                     // zero or negative amounts are skipped.
                     List<ORM.Model.Parochos.PaymentMethod> posPayments = invoice.paymentMethods
                .Where(x => x.amount > 0 && (x.type == 7 || x.type == 8))
                .ToList();

            posPayments.ForEach(x =>
            {
                // Every selected method gets the same transaction id, tip and signature, so two
                // matching lines both carry one transaction's data. The terminal fields come from
                // POSTerminal, not from any device passed to ProcessPOSPayment.
                x.transactionId = paymentResult.TransactionId();
                x.tipAmount = paymentResult.TipAmount;
                x.signature = paymentToken.Signature;
                x.nspCodeHack = POSTerminal?.ProviderParochosCode;
                x.nspCode = POSTerminal?.ProviderParochosCode;
                x.terminalId = POSTerminal?.TerminalId;
            });

            // Sends with the constructor's InvoiceRef and the invoice's own publishType. The local
            // res object is only used to report missing inputs.
            var res_send = await this.InvoicingProviderClient.SendInvoiceInner<WebRequests.Parochos.ISignProviderResponse>(invoice, InvoiceRef, invoice.publishType, templateId: templateId);
            return res_send;
        }

        /// <summary>
        /// Is null unless InvoicingProviderClient is a ParochosInvoicingClient, which
        /// TransmitInvoice needs.
        /// </summary>
        private tornevo.External.API.Parochos.ParochosInvoicingClient GetParochosApiClient => InvoicingProviderClient as tornevo.External.API.Parochos.ParochosInvoicingClient;
        public async Task<WebRequests.Parochos.ParochosResult<WebRequests.Parochos.ParochosResultResponse>> TransmitInvoice(tornevo.External.API.Parochos.InvoiceTransmissionRequest request)
        {
            WebRequests.Parochos.ParochosResult<WebRequests.Parochos.ParochosResultResponse> result = new WebRequests.Parochos.ParochosResult<WebRequests.Parochos.ParochosResultResponse>();
            var res_exec = await this.GetParochosApiClient.TransmitInvoice(request);
            // The client's items are merged into a new result, which is returned whether or not it
            // finished.
            result.MergeItems(res_exec);
            if (!result.Finished) return result;
            return result;
        }
        private async Task<Result<tornevo.Core.External.POS.ISessionResponse>> WaitForPaymentCompletion(PosResult<Model.POS.PosTransactionResponseBase> request)
        {
            Model.Executor.RetryPolicy retryShort = new Model.Executor.RetryPolicy(24, Model.Executor.RetryFrequency.FewSeconds);
            // A missing response or a missing flag counts as a normal transaction. GetSessionId
            // receives the negated flag: false for preload transactions, true otherwise.
            var isPreloadTransaction = (request.Object as Model.POS.PosTransactionResponseBase)?.IsPreloadTransaction ?? false;

            var res_session = await this.PaymentProviderManager.GetSessionId(this.RequestId, retryShort, !isPreloadTransaction);
            if (res_session.Finished)
            {
                // Called for its UI effect of showing errors with warnings suppressed; its return
                // value is not used.
                var ressession = CheckShowResults(res_session, ignoreWarnings: true);
                if (res_session.HasErrors)
                    return res_session;

                tornevo.Core.External.POS.ISessionResponse result = res_session.Object;
                if (result != null)
                {
                    // A response that has an ECR token id but no provider transaction id becomes
                    // an error, even though no failure was reported. A response with both ids null
                    // passes.
                    if (result.AadeProviderTransactionId == null && result.AadeECRTokenTransactionId != null)
                    {
                        res_session.AddError("Δεν προέκυψε σφάλμα, αλλά δεν επιστράφηκε το αναγνωριστικό συναλλαγής.", "No error occurred, but the transaction ID was not returned.");
                        return res_session;
                    }
                }
            }
            return res_session;
        }

        public async Task<PosResult<Model.POS.PosTransactionResponseBase>> InitiatePOSVoidTransaction(
            Dictionary<ORM.Model.POSPaymentType, ORM.Model.InvoiceCardPayment[]> pospayments,
            API.POS.IPOSTerminal posTerminal)
        {
            // pospayments must hold at least one payment and posTerminal must be non-null, because
            // both are dereferenced below. Only the first payment's TransactionId is voided.
            var posPayment = pospayments?.ToValuesArray()?.FirstOrDefault();
            Model.POS.POSVoidRequestBase voidrequest = new Model.POS.POSVoidRequestBase()
            {
                OriginalIntentId = null,
                OriginalTransactionId = posPayment.TransactionId,
                RequestId = this.RequestId,
                MerchantReference = this.RequestId,
                SourceCode = posTerminal.SourceCode
            };
            var res_voidRequest = await this.PaymentProviderManager.InitiatePOSVoidTransaction(voidrequest);
            return res_voidRequest;
        }

        public Model.POS.PosTransactionRequestBase GetPOSPaymentRequest(
            Dictionary<ORM.Model.POSPaymentType, ORM.Model.InvoiceCardPayment[]> pospayments,
            Model.POS.ISignPaymentData signData, 
            Model.POS.POSTerminal posTerminal)
        {
            var posPayment = pospayments?.ToValuesArray()?.FirstOrDefault();
            // Cast from 1 or 0: IRIS payment methods get POSPaymentType 1, all others get 0.
            var transactionType = (ORM.Model.POSPaymentType)(posPayment.IsIRISPOSMethod ? 1 : 0);
            var ptt = posPayment.TransactionTypeForPOS;
            var isRefund = ptt == Model.POS.PaymentTransactionTypeEnum.Refund;
            // Only the first payment's amount and installments are sent, with the tip fixed at 0
            // and pre-authorization off. Both signature fields are null when signData is null.
            Model.POS.PosTransactionRequestBase transactionRequest = new Model.POS.PosTransactionRequestBase(this.RequestId, this.CashRegisterId, ptt, transactionType)
            {
                SignatureData = signData != null ? signData.ProviderSignatureData : null,
                PaymentSignatureToken = signData != null ? signData.PaymentToken : null,
                InvoicingProvider = this.PaymentProviderManager.InvoicingProvider.InvoicingProvider.Value,
                Amount = posPayment.Amount,
                TipAmount = 0,
                TerminalId = posTerminal.TerminalId,
                SourceCode = posTerminal.SourceCode,
                InitialTransaction = null,
                IsPreAuth = false,
                PreloadedDuration = 1440,
                IsPreloaded = signData != null ? signData.IsPreloadTransaction : false,
                Installments = posPayment.PaymentPOSNumInstallments
            };
            return transactionRequest;
        }

        /// <summary>
        /// Marks the result as handled and restores the app. It then shows warnings, unless they
        /// are ignored, or else errors, and returns what Out gives back. With ignoreWarnings true
        /// and only warnings present, nothing is shown, LoadingApp is called and null is returned.
        /// </summary>
        private static OutResult? CheckShowResults(Result res, bool ignoreWarnings = false)
        {
            Out.RestoreApp();
            res.Handled = true;
            if (res.HasWarnings && !ignoreWarnings)
                return Out.ShowWarning(res.WarningToString);
            else if (res.HasErrors)
                return Out.ShowError(res.ErrorsToString);
            Out.LoadingApp();
            return null;
        }

        public virtual async Task<Result<bool>> HandleIncompletePayment(string terminalId, Model.POS.PaymentToken token)
        {
            // This version returns null rather than a Result, so callers of a non-overriding
            // instance receive null.
            await Task.FromResult(0);
            return null;
        }

    }

    /// <summary>
    /// Contract for T. FinalizeTransaction reads and edits paymentMethods and passes publishType to
    /// the send call.
    /// </summary>
    public interface InvoiceExternalBase
    {
        public List<ORM.Model.myDATA.Payment> Payments { get; set; }
        List<ORM.Model.Parochos.PaymentMethod> paymentMethods { get; internal set; }
        API.mydata.Providers.PublishTypeEnum? publishType { get; internal set; }
        string? TotalAmount { get; }
        ORM.Model.myDATA.InvoiceType? GetInvoiceType();
        string? CreateExternalSystemId();
    }
}

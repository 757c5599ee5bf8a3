/*
 * Runs card payments through a fiscal box device and a bank terminal, as a synchronous
 * orchestrator over Doc invoices. The two Execute methods first validate the POS manager and bind
 * the fiscal box to the terminal, with key exchange. They then call the shared Invoices step
 * helpers for token request, POS payment and finalization, passing this orchestrator so the
 * overridden steps run. State passes between steps through inherited members:
 * PreparePaymentRequestInner stores InvoiceInput, PaymentToken, PaymentSignatureInfo and
 * RequestProviderSignature, and FinalizeTransaction and HandleIncompletePayment fall back to those
 * when their arguments are null. The fiscal box manager is held in a static field, so the static
 * binding helpers work only after some instance has been constructed.
 */
using Amazon.Runtime.Internal.Util;
using tornevo.Core;
using tornevo.Core.API.External;
using tornevo.Core.API.External.FiscalBox;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.Utils;
using tornevo.Core.Model;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.WebRequests.Parochos;
using System;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API.POS;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.External.POS;

namespace tornevo.Core.API.External.POS.Services
{
    public class FiscalBoxPaymentOrchestrator : SynchronousPaymentOrchestrator<Doc>
    {
        /// <summary>
        /// Shared by all instances; PreparePaymentRequestInner issues a token only for GroupAll,
        /// and for any other value it returns a result with no object and no error.
        /// </summary>
        public static ECRTokenGroupStrategy ECRTokenGroupStrategy = ECRTokenGroupStrategy.GroupAll;
        /// <summary>
        /// Console sink used to log and wrap each payment step.
        /// </summary>
        static AnsiConsoleOut Out => Configuration.ConsoleOut;
        /// <summary>
        /// Evaluated once, when the type is initialized, from the environment store's name; every
        /// per-terminal MAC key entry name starts with this prefix, which DeleteMacKeys relies on.
        /// </summary>
        public static readonly string MACKeyStoreName = EnvVarStoreName + "_mackeys";
        /// <summary>
        /// Same environment store as the static helpers use; the per-terminal entry holds the
        /// session key and checksum.
        /// </summary>
        public Tlk.API.Security.Storage.EnvironmentVariableStore SecureKeys => Configuration.EnvironmentStore;

        /// <summary>
        /// Static, so each construction replaces the manager seen by all instances and by the
        /// static methods; it is null until the first instance is constructed.
        /// </summary>
        public static IFiscalBoxManager _fiscalBoxManager;
        /// <summary>
        /// The FiscalBox back-end module.
        /// </summary>
        /// <param name="cashRegisterId">The Cash Register Identifier</param>
        /// <param name="invoiceRef">The invoice's reference</param>
        /// <param name="paymentProviderManager">An INSTANCE of IPaymentProviderManager to be used</param>
        /// <param name="requestId">The unique identifier of the payment request. If no identifier is specified the orchestrator's constructor will create one</param>
        public FiscalBoxPaymentOrchestrator(string cashRegisterId, string invoiceRef, IPosTransactionManager paymentProviderManager, POSTerminal posTerminal, IFiscalBoxManager fiscalBoxManager, string requestId = null)
            : base(cashRegisterId, invoiceRef, null, paymentProviderManager, posTerminal, saveData: true, requestId, TransmissionTypes.SubmitPayments)
        {
            // Forces the FHMAS invoicing provider on the shared payment provider manager before
            // any step runs.
            PaymentProviderManager.InvoicingProvider.InvoicingProvider = ProvidersInvoicingEnum.FHMAS;
            // A null manager is rejected here, so instance methods can call it without checks.
            _fiscalBoxManager = fiscalBoxManager ?? throw new ArgumentNullException(nameof(fiscalBoxManager));
        }

        /// <summary>
        /// Read by the MACKeyStoreName initializer at type initialization, so a later change to the
        /// store name does not change the prefix.
        /// </summary>
        private static string EnvVarStoreName => Configuration.EnvironmentStore.StoreName;

        /// <summary>
        /// With a store named "store" and terminal "T1", this gives "store_mackeys_T1".
        /// </summary>
        public static string GetMacKeyStoreName(string terminalId) => MACKeyStoreName + "_" + terminalId;

        /// <summary>
        /// Binds the fiscal box to the terminal. When the box answers that the day must be closed,
        /// it closes the day and retries once; closeDay=true on the retry stops further recursion.
        /// </summary>
        public static async Task<Result<FiscalBoxBindingInfo>> InitializeFiscalBoxBinding(bool initNewKeys, POSTerminal posTerminal, bool closeDay = false)
        {
            var r = new Result<FiscalBoxBindingInfo>();
            // Static callers get an error result instead of a null dereference when no
            // orchestrator has set the manager.
            if (_fiscalBoxManager == null)
            {
                r.AddError("FiscalBoxManager is not initialized.");
                return r;
            }
            if (closeDay)
            {
                var res_closeday = _fiscalBoxManager.CloseDay();
                // A failed day close stops the binding, and its errors are returned.
                if (r.Check(res_closeday).HasErrors) return r;
            }
            // initNewKeys is passed for both key flags of the bind call, so master and session
            // keys are either both renewed or both kept.
            var res_bind = await _fiscalBoxManager.BindEftposTerminal(posTerminal, initNewKeys, initNewKeys);
            r.Check(res_bind);
            // The retry returns a fresh result, so errors copied from this first bind attempt are
            // not part of what the caller sees.
            if (GetErrorCategory(res_bind) == FiscalBoxError.NeedToCloseDay && !closeDay)
            {
                return await InitializeFiscalBoxBinding(initNewKeys, posTerminal, closeDay: true);
            }
            else if (res_bind.Finished)
            {
                // Binding info is returned only when the bind reports Finished; an unfinished bind
                // without errors yields a result with no object.
                r.Object = res_bind.Object;
            }
            return r;
        }

        /// <summary>
        /// Maps a result to a FiscalBoxError by matching any error code against the symbol
        /// attribute of NeedToCloseDay; every other outcome, including success, is None.
        /// </summary>
        public static FiscalBoxError GetErrorCategory(Result res)
        {
            if (res.HasErrors && res.Errors.Any(x => x.Code == EnumUtils.GetEnumAttrCommon(FiscalBoxError.NeedToCloseDay).Symbol)) return FiscalBoxError.NeedToCloseDay;
            return FiscalBoxError.None;
        }

        /// <summary>
        /// Step 1: [IMPLEMENTED FOR FHMAS]
        /// Creates the invoice document and returns
        /// the payment data required to request the payment from the bank terminal.
        /// </summary>
        /// <param name="invorm">The Invoice ORM</param>
        /// <param name="invdoc">The Invoice Doc</param>
        /// <param name="publishType">The value of SignatureResponsibilityType / its HOST counterpart</param>
        /// <returns>The payment data</returns>
        public override async Task<Result<ISignPaymentData>> PreparePaymentRequest(Invoice invorm, AadeBookInvoiceType invdoc, PublishTypeEnum publishType, TransmissionTypes requestType, IPOSTerminal posTerminal = null)
        {
            var r = new Result<ISignPaymentData>();
            await Task.Delay(0);
            // Builds the FHMAS invoice document from the ORM invoice and the book invoice.
            var algo = new AlgoBoxDoc();
            // The internal code is advanced and written back to the ORM before the document is
            // built, so it stays advanced even when document creation fails.
            var next_intcode = invorm.GetNextInvoiceCode(invorm.InternalCode, true);
            invorm.InternalCode = next_intcode;
            var res_doc = algo.CreateInvoiceDoc(new Provider<Invoice>(invorm, 0L), invdoc, next_intcode, MyDATAProviders.Provider_SignBox, requestType, CompleteInvoiceOrToken.CompleteInvoiceFromToken);
            var invoice = res_doc.Object;
            // A null document is turned into an error on res_doc so the Check below returns it
            // like any other failure.
            if (invoice == null)
            {
                res_doc.AddError("Μη αναμενόμενος τύπος παραστατικού (Doc)");
            }
            if (r.Check(res_doc).HasErrors) return r;
            // The inner step stores the token, signature info and payment data on the
            // orchestrator, and its errors are copied into r.
            var res = await PreparePaymentRequestInner(invoice, invorm.InvoiceGUID);
            if (r.Check(res).HasErrors) return r;
            return r;
        }

        /// <summary>
        /// Step 4A:
        /// Cleans up the ECR token of an incomplete payment at the fiscal box.
        /// </summary>
        /// <param name="terminalId">The terminal identifier</param>
        /// <param name="token">The payment token; the current one is used when omitted</param>
        /// <returns>The result of the clean up</returns>
        public override async Task<Result<bool>> HandleIncompletePayment(string terminalId, PaymentToken token = null)
        {
            var result = new Result<bool>();
            // Without an argument the token issued by PreparePaymentRequestInner is cleaned up.
            token = token ?? PaymentToken;
            if (token == null)
            {
                result.AddError("No payment token provided.");
                return result;
            }
            // Cleanup is keyed only by the ECR token and terminal id; the fiscal box manager's
            // result is returned unchanged.
            return await _fiscalBoxManager.CleanUpToken(terminalId, ecrToken: token.ECRToken);

        }

        /// <summary>
        /// Step 1:
        /// Issues a payment token from the fiscal box and returns
        /// the payment data required to request the payment from the bank terminal.
        /// </summary>
        public async Task<Result<ISignPaymentData>> PreparePaymentRequestInner(Doc invoice, string invoiceGUID)
        {
            var r = new Result<ISignPaymentData>();
            var posTerminal = this.POSTerminal;
            var requestType = invoice.RequestType;
            var isCancel = invoice?.InvoiceDetails?.IsCancel ?? false;
            var isCredit = invoice?.InvoiceDetails?.IsCredit ?? false;
            // Stored so FinalizeTransaction can be called without passing the invoice again.
            InvoiceInput = invoice;
            var boxIp = _fiscalBoxManager.FiscalBoxEndpoint.ToString();
            var documentGuid = invoiceGUID;
            // Uses the first 8 characters of the GUID after Greek-to-Latin conversion; for
            // "3f2a9c1e-77b0-..." this gives "3f2a9c1e".
            var documentNumber = $"{documentGuid.ConvertGreekToLatin().Take(8).ToText()}";
            // Only the first card payment sets the transaction type; it is combined with the
            // request type and the credit or cancel flags.
            var cardpayment = invoice.CardPayments.FirstOrDefault();

            TokenRequest tokenRequest;

            if (ECRTokenGroupStrategy == ECRTokenGroupStrategy.GroupAll)
            {
                tokenRequest = new TokenRequest
                {
                    BoxIp = boxIp,
                    DocumentGuid = documentGuid,
                    DocumentCode = invoice.InvoiceDetails.InvoiceType,
                    DocumentNumber = documentNumber,
                    Amount = invoice.PayWithPOS.Sum(x => x.ValueWithoutChange),
                    TerminalId = POSTerminal.TerminalId,
                    TransactionType = cardpayment.SetTransactionType(requestType, isCredit, isCancel),
                };
                // The token amount is the sum of ValueWithoutChange over all POS payments, so
                // 20.00 plus 15.50 requests one token for 35.50.
                var tokenResult = await _fiscalBoxManager.IssueToken(tokenRequest);
                // An issue failure returns before any orchestrator state is changed.
                if (r.Check(tokenResult).HasErrors) return r;
                FiscalBoxToken token = tokenResult.Object;
                // A successful result with a null token leaves all state unset and returns r
                // without an object.
                if (token != null)
                {
                    // The token keeps the requested amount, which later becomes
                    // PaymentSignatureInfo.PaymentAmount.
                    PaymentToken = new PaymentToken(token.ECRToken, tokenRequest.Amount);
                    // A failure while building the signature info is recorded as an exception on
                    // r, but the payment data is still built and returned with it.
                    try
                    {
                        PaymentSignatureInfo = new PaymentSignatureInfo
                        {
                            Author = "fiscal box",
                            Signature = PaymentToken.Signature,
                            SignatureDetails = PaymentToken.SignatureClearText,
                            StatusCode = ResponseTypeStatusCodeEnum.Success,
                            TerminalId = posTerminal.TerminalId,
                            PaymentAmount = PaymentToken.Amount,
                            InvoiceMark = null,
                            TransactionId = null,
                            NSPType = ((int)PaymentProviderManager.PaymentProviderNSP).ToString(),
                            PaymentStatus = SignatureStatus.PaymentRequest
                        };
                    }
                    catch (Exception e)
                    {
                        r.AddException(new FormatException($"Error in PaymentSignatureInfo", e));
                    }
                    // Payment data for the bank terminal pairs the terminal id with the issued
                    // token.
                    var paymentData = new FiscalBoxPaymentData(new ProviderSignatureData(posTerminal.TerminalId), PaymentToken);
                    // Delayed provider-sign requests are marked as preload transactions.
                    if (requestType == TransmissionTypes.CreateDelayedProviderSign) paymentData.IsPreloadTransaction = true;
                    r.Object = paymentData;
                    // Stores this same result object on the orchestrator for later steps.
                    RequestProviderSignature = r;
                }
            }
            return r;
        }

        /// <summary>
        /// Steps 3 And 4:
        /// Updates the invoice's card payments with the payment result and sends the invoice to the fiscal box.
        /// </summary>
        /// <returns>The signature response</returns>
        public override async Task<ISignProviderResponse> FinalizeTransaction(Doc invoice, tornevo.Core.External.POS.ISessionResponse paymentResult = null, PaymentToken paymentToken = null, string templateId = null)
        {
            // The EFTPOS response collects every validation error before returning, so a caller
            // sees all missing inputs at once.
            var res = new EFTPOSResultResponse();
            invoice = invoice ?? InvoiceInput;
            if (paymentResult == null) paymentResult = SessionResponse;
            paymentToken = paymentToken ?? PaymentToken;

            if (invoice == null) res.AddError("Δεν παρέχονται δεδομένα τιμολογίου.", "No invoice data was provided.");
            if (paymentResult == null) res.AddError("Δεν παρέχεται αποτέλεσμα πληρωμής.", "No payment result was provided.");
            // A token is required only when IsCancelOrCredit is exactly false; a missing
            // InvoiceDetails gives null, which skips this check.
            if (paymentToken == null && invoice?.InvoiceDetails?.IsCancelOrCredit == false) res.AddError("Δεν παρέχεται διακριτικό πληρωμής.", "No payment token was provided.");
            if (res.HasErrors) return res;

            // Step 3.1 update the data
            var list = invoice.paymentMethods.Where(x => x.amount > 0 && x.type == 7).ToList();
            list.ForEach(x =>
            {
                x.transactionId = paymentResult.TransactionId();
                x.tipAmount = (decimal?)paymentResult.TipAmount;
                x.signature = paymentResult.AadeECRTokenTransactionId;
                x.nspCode = this.POSTerminal?.ProviderParochosCode;
                // The terminal id comes from the payment result, then the orchestrator's terminal,
                // then the signature info, in that order.
                x.terminalId =
                paymentResult.TerminalId ??
                this.POSTerminal.TerminalId ??
                this.PaymentSignatureInfo.TerminalId;
            });
            invoice.Payments?.ForEach(x =>
            {
                x.PayType = x.PayType;
                x.SetPOSPayments(this.POSTerminal, paymentResult.AadeECRTokenTransactionId, global::EftPosTransactionType_JSON.Sale);
                // Type becomes 1 for credit card payments and 0 for any other pay type.
                x.Type = x.PayType == PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD ? 1 : 0;
            });
            // Cleared only after its values were copied above, so the invoice is sent without the
            // raw payment methods.
            invoice.paymentMethods = null;

            // Step 3.2 Send Invoice (FHMAS)
            var o = invoice.PrepareForSignBox();
            // SendInvoiceCommon is called synchronously and wrapped in a completed task; the
            // invoice goes by its input file name.
            var res_fhmas = await Task.FromResult(_fiscalBoxManager.SendInvoiceCommon(invoice.InputFilename));

            // Fiscal box errors are copied into the response; on success its object becomes the
            // response object.
            if (res.Check(res_fhmas).HasErrors) return res;
            res.Object = res_fhmas.Object;
            return res;
        }

        /// <summary>
        /// Runs the YPAHES flow in order: initialization and binding, token request, POS payment,
        /// then finalization, returning on the first error.
        /// </summary>
        public async Task<ParochosResultResponse> ExecuteFiscalSynchronousPayment_YPAHES(Invoice invorm, AadeBookInvoiceType invdoc, IPOSTerminalBase posTerminal, TransmissionTypes requestType, string fiscalBoxEcrId = null, bool initSessionKey = false, bool initMasterKey = false)
        {
            Log.WriteLineDebug("ExecuteFiscalSynchronousPayment_YPAHES", true);
            ParochosResultResponse res = new ParochosResultResponse();
            var resultResponse = res;
            // Validates the manager and binds the terminal; the session key flag is forced on when
            // a master key is requested.
            var res_initpos = await this.InitEFTPOS_YPAHES(initMasterKey, initSessionKey, POSTerminal, fiscalBoxEcrId);
            if (res.Check(res_initpos).HasErrors) return res;
            var posManager = res_initpos.Object as IPosTransactionManager;
            Out.LogInfo("Synchronous Payment Step 1 - Request Payment TOKEN: Starting");
            // Passing this makes the Invoices helper use this orchestrator's PreparePaymentRequest
            // for the token.
            var res_step_1 = await Invoices.step1_RequestPaymentSignature(invorm, invdoc, posManager, posTerminal as POSTerminal, requestType, this);
            if (resultResponse.Check(res_step_1).HasErrors) return res;
            var orcherstration = res_step_1.Object;
            var sessionkey = SecureKeys.GetSecureValue(GetMacKeyStoreName(posTerminal.TerminalId));
            Out.LogInfo("Synchronous Payment Step 1 - Request Payment Signature: Done");
            Out.LogInfo(orcherstration.Describe());
            // Step 2 runs inside the console wrapper, which logs it under the given subject.
            var res_step_2 = await Out.RunOne(
                value: async () => await Invoices.step2_ProcessPOSPayment(invorm, orcherstration, posTerminal as POSTerminal),
                subject: "Synchronous Payment Step 2 - Process POS Payment");
            if (resultResponse.Check(res_step_2).HasErrors) return res;
            Out.LogInfo("Synchronous Payment Step 3 - Finalize Transaction: Starting");
            var res_step_3 = await Invoices.step3_FinalizeTransaction(orcherstration);
            var res_step_eftpos = res_step_3 as EFTPOSResultResponse;
            // The step 3 result is checked only when it is an EFTPOSResultResponse; any other
            // response type is not inspected.
            if (res_step_eftpos != null && res.CheckValue<(string url, string message)?>(res_step_eftpos).HasErrors) return res;
            Out.LogInfo("Synchronous Payment Step 3 - Invoice's payment records updated");
            return res;
        }

        /// <summary>
        /// Validates the POS manager, binds the fiscal box, and for a non-null terminal binds the
        /// EFTPOS side by its protocol.
        /// </summary>
        public async Task<Result<IPosTransactionManagerCore>> InitEFTPOS_YPAHES(bool initMasterKey, bool initSessionKey, POSTerminal posTerminal, string fiscalBoxEcrId)
        {
            POSTerminal _posTerminal;
            Result<IPosTransactionManagerCore> res = new Result<IPosTransactionManagerCore>();
            // A new master key needs a new session key, so the first implies the second.
            if (initMasterKey) initSessionKey = true;
            var res_val = await Out.RunOne(
                value: async () => await Invoices.step0_ValidatePOSManager(posTerminal, validateIp: false, fiscalBoxEcrId),
                subject: "Synchronous Payment Step 0 - Validate Payment Manager");
            // Because of the short circuit, validation errors are copied only when the result also
            // reports no value; a validation result with a value continues.
            if (res_val.HasValue().HasErrors && res.Check(res_val).HasErrors) return res;
            IPosTransactionManager posManager = res_val.Object as IPosTransactionManager;
            // Only the session key flag is passed here, and it also sets the bind call's master
            // key flag.
            var res_initbonding = await InitializeFiscalBoxBinding(initSessionKey, posTerminal);
            if (res.Check(res_initbonding).HasErrors) return res;
            if ((_posTerminal = posTerminal) != null)
            {
                // The protocol check chooses the WebECR or non-WebECR binding path.
                var res_bindeftpos = await BindEFTPOS(
                    _posTerminal.IsPOSProtocol(POSProtocolType.WebECR_Based),
                    res_initbonding.Object,
                    _posTerminal,
                    initMasterKey,
                    initSessionKey);
                if (res.Check(res_bindeftpos).HasErrors) return res;
            }

            return res;
        }

        /// <summary>
        /// Attempts to execute a payment synchronously (i.e executes the steps mentioned above in sequential order)
        /// </summary>
        public async Task<EFTPOSResultResponse> ExecuteFiscalSynchronousPayment_FHMAS(Invoice invorm, Doc invoice, IPOSTerminalBase posTerminal, TransmissionTypes requestType, string fiscalBoxEcrId = null, bool initSessionKey = false, bool initMasterKey = false)
        {
            // Same sequence as the YPAHES flow, with the protocol dispatch inline and an extra
            // stop on warnings before finalizing.
            Log.WriteLine("ExecuteFiscalSynchronousPayment_FHMAS");
            EFTPOSResultResponse res = new EFTPOSResultResponse();
            // Step 0
            if (initMasterKey) initSessionKey = true;
            var res_val = await Out.RunOne(
                value: async () => await Invoices.step0_ValidatePOSManager(posTerminal, validateIp: false, fiscalBoxEcrId),
                subject: "Synchronous Payment Step 0 - Validate Payment Manager");
            // As in InitEFTPOS_YPAHES, validation errors stop the flow only when no value was
            // returned.
            if (res_val.HasValue().HasErrors  && res.Check(res_val).HasErrors) return res;
            IPosTransactionManager posManager = res_val.Object as IPosTransactionManager;
            var res_initbonding = await InitializeFiscalBoxBinding(initSessionKey, posTerminal as POSTerminal);
            if (res.Check(res_initbonding).HasErrors) return res;
            POSTerminal _posTerminal;
            if ((_posTerminal = posTerminal as POSTerminal) != null)
            {
                if (_posTerminal.IsPOSProtocol(POSProtocolType.WebECR_Based))
                {
                    var res_webecr = await BindEFTPOS_WEBECR(res_initbonding.Object, _posTerminal, initMasterKey, initSessionKey);
                    if (res.Check(res_webecr).HasErrors) return res;
                }
                else
                {
                    var res_non_webecr = await BindEFTPOS_NON_WEBECR(res_initbonding.Object, _posTerminal, initMasterKey, initSessionKey);
                    if (res.Check(res_non_webecr).HasErrors) return res;
                }
            }

            Out.LogInfo("Synchronous Payment Step 1 - Request Payment TOKEN: Starting");
            // No book invoice is passed to step 1 for FHMAS.
            var res_step_1 = await Invoices.step1_RequestPaymentSignature(invorm, null, posManager, posTerminal as POSTerminal, requestType, this);
            if (res.Check(res_step_1).HasErrors) return res;
            var orcherstration = res_step_1.Object;
            var sessionkey = SecureKeys.GetSecureValue(GetMacKeyStoreName(posTerminal.TerminalId));
            Out.LogInfo("Synchronous Payment Step 1 - Request Payment Signature: Done");
            Out.LogInfo(orcherstration.Describe());
            var res_step_2 = await Out.RunOne(
                value: async () => await Invoices.step2_ProcessPOSPayment(invorm, orcherstration, posTerminal as POSTerminal),
                subject: "Synchronous Payment Step 2 - Process POS Payment");
            if (res.Check(res_step_2).HasErrors) return res;
            // Any warning collected so far ends the flow after the POS payment, before the invoice
            // is finalized or sent.
            if (res.HasWarnings) return res;
            Out.LogInfo("Synchronous Payment Step 3 - Finalize Transaction: Starting");
            var res_step_3 = await Invoices.step3_FinalizeTransaction(orcherstration);
            var res_step_3_eftpos = res_step_3 as EFTPOSResultResponse;
            // Finalization errors are checked only when step 3 returns an EFTPOSResultResponse.
            if (res_step_3_eftpos != null && res.CheckValue<(string url, string message)?>(res_step_3_eftpos).HasErrors) return res;
            Out.LogInfo("Synchronous Payment Step 3 - Invoice's payment records updated");
            return res;
        }

        /// <summary>
        /// Routes to the WebECR or non-WebECR binding with the same flags.
        /// </summary>
        private async Task<Result> BindEFTPOS(bool isWebEcr, FiscalBoxBindingInfo info, POSTerminal posTerminal, bool initMasterKey, bool initSessionKey)
        {
            if (isWebEcr) 
            {
                return await BindEFTPOS_WEBECR(info, posTerminal, initMasterKey, initSessionKey);
            }
            else 
            {
                return await BindEFTPOS_NON_WEBECR(info, posTerminal, initMasterKey, initSessionKey);
            }
        }

        /// <summary>
        /// Does nothing unless a master key is requested; the session-key blocks inside then always
        /// run, because initSessionKey is set to true first.
        /// </summary>
        private async Task<Result> BindEFTPOS_NON_WEBECR(FiscalBoxBindingInfo info, POSTerminal posTerminal, bool initMasterKey, bool initSessionKey)
        {
            Log.WriteLineDebug("BindEFTPOS_NON_WEBECR", true);
            Result result = new Result();
            // Step 0.1
            if (initMasterKey)
            {
                initSessionKey = true;
                // The ECR id from the fiscal box is used both to bind the terminal and to build
                // the expected binding.
                var res_ecrid = _fiscalBoxManager.GetEcrId();
                if (result.Check(res_ecrid).HasErrors) return result;
                var ecrId = res_ecrid.Object;
                var res_bindInit = await PaymentProviderManager.BindPOSEcr(new POSEcrInitBindingBase { EcrId = ecrId }, posTerminal);
                if (result.Check(res_bindInit).HasErrors) return result;
                // Step 0.2
                if (initSessionKey)
                {
                    // The EFTPOS number comes from the binding info when present, otherwise from
                    // the terminal's ExternalSystemIndex.
                    var expected = _fiscalBoxManager.GetFiscalBoxBinding(ecrId, posTerminal.TerminalId, info?.EftposNumber ?? posTerminal.ExternalSystemIndex);
                    // Pairing runs before the key exchange, which then reads the per-terminal key
                    // entry from the store.
                    var res_pair = await _fiscalBoxManager.PairECR_EFTPOS(null, expected);
                    if (result.Check(res_pair).HasErrors) return result;
                }
                // Step 0.3 (bind transaction ecrToken and cardToken)
                if (initSessionKey)
                {
                    // The stored value is split on ':' and its first two parts become the session
                    // key and checksum; "abc:123" gives ("abc", "123").
                    var (sessionKey, checksum) = Configuration.EnvironmentStore.GetSecureValue(GetMacKeyStoreName(posTerminal.TerminalId)).Split(@":").Let(x => (x[0], x[1]));
                    var res_bindExchangeKeys = await PaymentProviderManager.BindPOSEcrExhchangeKeys(new POSEcrExchangeKeysBase(){ EcrId = ecrId, SessionKey = sessionKey, Checksum = checksum }, posTerminal);
                    if (result.Check(res_bindExchangeKeys).HasErrors) return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Binds a WebECR terminal. Without binding info it builds a default binding and forces
        /// both key flags, so the master and session key steps below both run.
        /// </summary>
        private async Task<Result> BindEFTPOS_WEBECR(FiscalBoxBindingInfo bindingInfo, IPOSTerminal posTerminal, bool initMasterKey, bool initSessionKey)
        {
            Log.WriteLineDebug("BindEFTPOS_WEBECR", true);
            var res = new Result();
            if(bindingInfo == null)
            {
                var res_ecr_id = _fiscalBoxManager.GetEcrId();
                // The ECR id result is used without an error check; its object, the terminal id
                // and the terminal's ExternalSystemIndex build the binding.
                bindingInfo = _fiscalBoxManager.GetFiscalBoxBinding(res_ecr_id.Object, posTerminal.TerminalId, (posTerminal as POSTerminal)?.ExternalSystemIndex);
                initSessionKey = initMasterKey = true;
                // Marking the built binding MacKeyReady lets the key steps below run for it.
                bindingInfo.BindingStatus = BindingStatus.MacKeyReady;
            }
            if (bindingInfo != null)
            {
                // The binding must belong to the same terminal; a mismatch stops before any key is
                // exchanged.
                if(bindingInfo.TerminalId != posTerminal.TerminalId) 
                { 
                    res.AddError("FiscalBox TerminalId mismatch"); 
                    return res; 
                }
                // For any other binding status, nothing is bound and an empty success result is
                // returned.
                if (bindingInfo.BindingStatus == BindingStatus.MacKeyReady)
                {
                    if (initMasterKey)
                    {
                        // In this path the fiscal serial number serves as the ECR id for both the
                        // bind and the key exchange.
                        PosResult<IPOSECRInit> res_bindInit = await PaymentProviderManager.BindPOSEcr(new POSEcrInitBindingBase { EcrId = bindingInfo.FiscalSerialNumber }, posTerminal);
                        if (res.Check(res_bindInit).HasErrors) return res;
                    }
                    if (initSessionKey)
                    {
                        // Pairs with the existing binding info, then reads that terminal's session
                        // key and checksum from the store.
                        var res_pair = await _fiscalBoxManager.PairECR_EFTPOS(null, bindingInfo);
                        if (res.Check(res_pair).HasErrors) return res;

                        var name = GetMacKeyStoreName(posTerminal.TerminalId);
                        var value = SecureKeys.GetSecureValue(GetMacKeyStoreName(posTerminal.TerminalId));

                        // Expects the stored value as "sessionKey:checksum"; the first two parts
                        // after splitting on ':' are used.
                        var (sessionKey, checksum) = value.Split(@":").Let(x => (x[0], x[1]));
                        var res_bindExchangeKeys = await PaymentProviderManager.BindPOSEcrExhchangeKeys(new POSEcrExchangeKeysBase(){ EcrId = bindingInfo.FiscalSerialNumber, SessionKey = sessionKey, Checksum = checksum }, posTerminal);
                        if (res.Check(res_bindExchangeKeys).HasErrors) return res;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Removes the saved MAC key entries of every terminal.
        /// </summary>
        public static async Task DeleteMacKeys()
        {
            string prefix = MACKeyStoreName;
            // An entry matches when its name, signature id or unique id starts with the prefix;
            // the matches are collected into a list first, so the loop deletes from a fixed set.
            var savedmackeys = Configuration.EnvironmentStore.GetAll(x => x.Name?.StartsWith(prefix) == true || x.ItemSignatureId?.StartsWith(prefix) == true || x.UniqueId?.StartsWith(prefix) == true).ToList();
            // Entries are deleted one at a time, each awaited before the next.
            foreach (var k in savedmackeys) await Configuration.EnvironmentStore.Delete(k);
        }

    }
}

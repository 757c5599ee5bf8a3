/*
 * Talks to an external e-invoicing provider's HTTP API for sending invoices, polling their status
 * and files, uploading a PDF and finalizing it, and requesting POS payment signatures. Every API
 * method funnels into the private generic Common, which normalizes the URL, attaches a bearer
 * credential and an X-Version header, runs the pre-send hook that logs in when the stored token is
 * not active, then executes the request with an optional polling loop. Sending goes
 * CreateInvoiceSource, then SendInvoiceInner, ValidateRequest, TransmitInvoice, and GetStatusFiles
 * while the provider reports InProgress. Login writes the JWT and the endpoint from the login
 * response into Configuration, which later calls and the static CreatePDF read back through
 * Configuration.APIClient. RequestSignature picks an entry from a static table of payment
 * providers by NSP code before posting the payment request.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External.Parochos;
using tornevo.Core.API.mydata;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.API.Utils.URI;
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.ORM.Model.UBL;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.ComponentModel;
using Tlk.API.Licensing;
using static System.Net.Mime.MediaTypeNames;
using System.Net.Http;
using System;
using Invoices = tornevo.Core.API.Invoices;
using Task = System.Threading.Tasks.Task;
using static tornevo.Core.API.Utils.Crypto;

namespace tornevo.External.API.Parochos
{
    /// <summary>
    /// Provider client for the ParochosGR myDATA provider; the base class receives the provider
    /// attribute Info from the parameterless constructor, which every other constructor chains to.
    /// </summary>
    public class ParochosInvoicingClient : ProviderInvoicingClient
    {
        /// <summary>
        /// Sent as the "X-Version" header on every request built by Common&lt;Treq, Tres&gt;.
        /// </summary>
        private const string ApiVersion = "3.0";
        private HttpClient _httpClient => Configuration.HttpClient;
        /// <summary>
        /// Uses an "as" cast, so it is null when Configuration.APIClient holds another client type;
        /// CreatePDF calls through it and needs the configured client to be this class.
        /// </summary>
        private static ParochosInvoicingClient apiClient => Configuration.APIClient as ParochosInvoicingClient;
        /// <summary>
        /// When set, CreateNewRequestCredentials uses it ahead of any validated or stored token.
        /// </summary>
        public string BearerId { get; }

        /// <summary>
        /// Chains to the parameterless constructor first, so JsonSettings are built before the
        /// endpoint and bearer are assigned.
        /// </summary>
        public ParochosInvoicingClient(string apiEndpoint, string bearerId, bool logrequests = false) : this()
        {
            ApiEndpoint = apiEndpoint;
            BearerId = bearerId;
            Logrequests = logrequests;
        }

        /// <summary>
        /// Takes the endpoint from BaseUrl and the bearer string from the stored token of the given
        /// credentials.
        /// </summary>
        public ParochosInvoicingClient(AppCredentials appCredentials, bool logrequests = false) : this(appCredentials.BaseUrl, appCredentials.Token.Token, logrequests) { }
        /// <summary>
        /// One entry is appended per successful signature in RequestSignature; the list is cleared
        /// at the start of a call only when DEBUG_SIGN is on, otherwise it grows for the life of
        /// the instance.
        /// </summary>
        List<ProviderSignatureInfo> providers = new List<ProviderSignatureInfo>();
        /// <summary>
        /// Gates the B2G checks in ValidateRequest; being readonly and initialized to true, those
        /// checks run for every B2G request.
        /// </summary>
        private readonly bool validateB2G = true;
        /// <summary>
        /// Each entry pairs a description, NSP and protocol with an expected code (compared with
        /// the request's NspCodeInt) and an optional tested code (compared with HackNspCodeInt).
        /// Codes are not unique: expected code 4 appears on two NEXI entries and tested code 2 on
        /// most WebECR entries, so a lookup by HackNspCode 2 alone matches many rows. Table order
        /// matters, because the first expected-code match in this order is the one used.
        /// </summary>
        private static readonly ProviderSignatureInfo[] CodeToProviderMap = new ProviderSignatureInfo[]
        {
                new ProviderSignatureInfo("CARDLINK (TCP-Socket)", PaymentsNSPsEnum.Cardlink, POSProtocolType.Common_TCP_Socket, 1, null),
                new ProviderSignatureInfo("CARDLINK (Common WebECR)", PaymentsNSPsEnum.Cardlink, POSProtocolType.Common_WebECR, 201, 2),
                new ProviderSignatureInfo("EURONET (Common TCP-Socket)", PaymentsNSPsEnum.Euronet, POSProtocolType.Common_TCP_Socket, 2, null),
                new ProviderSignatureInfo("EURONET (Common WebECR)", PaymentsNSPsEnum.Euronet, POSProtocolType.Common_WebECR, 202, 2),
                new ProviderSignatureInfo("MELLON (General)", PaymentsNSPsEnum.MellonTechnologies, POSProtocolType.Common_WebECR, 3, 2),
                new ProviderSignatureInfo("NEXI (Common WebECR)", PaymentsNSPsEnum.NexiGreece, POSProtocolType.Common_WebECR, 4, 2),
                new ProviderSignatureInfo("NEXI (FintechIq custom WebECR)", PaymentsNSPsEnum.NexiFintechIQ, POSProtocolType.Nexi_FintechIQ, 4, 204),
                new ProviderSignatureInfo("NEXI (Common TCP-Socket)", PaymentsNSPsEnum.NexiGreece, POSProtocolType.Common_TCP_Socket, 204, null),
                new ProviderSignatureInfo("EDPS (General)", PaymentsNSPsEnum.EDPS, POSProtocolType.EDPS_Json_Protocol, 5, null),
                new ProviderSignatureInfo("VIVA (Cloud)", PaymentsNSPsEnum.VivaPaymentServices, POSProtocolType.Viva_Cloud, 6, 6),
                new ProviderSignatureInfo("ADYEN (General)", PaymentsNSPsEnum.Adyen, POSProtocolType.Unknown, 7, null),
                new ProviderSignatureInfo("ePay (Custom WebECR)", PaymentsNSPsEnum.Epay, POSProtocolType.EPay_WebECR, 8, 2),
                new ProviderSignatureInfo("Attica Bank (Common TCP-Socket)", PaymentsNSPsEnum.AtticaBank, POSProtocolType.Common_TCP_Socket, 10, null),
                new ProviderSignatureInfo("Attica Bank (Common WebECR)", PaymentsNSPsEnum.AtticaBank, POSProtocolType.Common_WebECR, 210, 2),
                new ProviderSignatureInfo("PANCRETA Bank (Common TCP-Socket)", PaymentsNSPsEnum.PancretanBank, POSProtocolType.Common_TCP_Socket, 11, null),
                new ProviderSignatureInfo("PANCRETA Bank (Common WebECR)", PaymentsNSPsEnum.PancretanBank, POSProtocolType.Common_WebECR, 211, 2),
                new ProviderSignatureInfo("JCC (Common TCP-Socket)", PaymentsNSPsEnum.JCC, POSProtocolType.Common_TCP_Socket, 12, null),
                new ProviderSignatureInfo("JCC (Common WebECR)", PaymentsNSPsEnum.JCC, POSProtocolType.Common_WebECR, 212, 2),
                new ProviderSignatureInfo("PBT (Common TCP-Socket)", PaymentsNSPsEnum.PBT, POSProtocolType.Common_TCP_Socket, 13, null),
                new ProviderSignatureInfo("PBT (Common WebECR)", PaymentsNSPsEnum.PBT, POSProtocolType.Common_WebECR, 213, 2),
                new ProviderSignatureInfo("MyPOS (Common WebECR)", PaymentsNSPsEnum.MyPOSTechnologies, POSProtocolType.Common_WebECR, 214, 2),
                new ProviderSignatureInfo("EveryPay", PaymentsNSPsEnum.Everypay, POSProtocolType.Common_WebECR, 15, null),
                new ProviderSignatureInfo("Other (HEX) – Other Provider using HEX encoding on Provider's Signature", PaymentsNSPsEnum.DemoHex, POSProtocolType.GenericHex, 98, 98),
                new ProviderSignatureInfo("Other (Base64) - Other Provider using Base64 encoding on Provider's Signature", PaymentsNSPsEnum.DemoBase64, POSProtocolType.GenericBase64, 99, 99)
        };
        /// <summary>
        /// When true, every table entry matches in RequestSignature, the providers list is reset
        /// per call, and the collected entries are logged and written to nspinfo.txt in the temp
        /// directory.
        /// </summary>
        private static bool DEBUG_SIGN = false;

        #region INIT

        /// <summary>
        /// Static so it is ready before the base constructor call in the parameterless constructor.
        /// </summary>
        private static ProviderAttribute Info = MyDATAProvidersExtensions.ToProvider(MyDATAProviders.Provider_ParochosGR);


        /// <summary>
        /// Builds the serializer settings with the "yyyy-MM-ddTHH:mm:ss" date format and then adds
        /// the ModelBT attribute support, so all requests and ValidateRequest's deserialization
        /// share one configuration.
        /// </summary>
        public ParochosInvoicingClient() : base(Info)
        {
            var temp = JsonUtils.GetSettings(true, new JsonResolverSettings(false, false, true, "yyyy-MM-ddTHH:mm:ss"));
            JsonSettings = EnableModelBTAttributes(temp, true);
        }

        #endregion INIT


        /// <summary>
        /// Converts the ORM invoice into the provider's invoice source for the given publish type
        /// and returns it re-typed as T.
        /// </summary>
        public override async Task<Result<T>> CreateInvoiceInput<T>(Invoice invorm, AadeBookInvoiceType invdoc, PublishTypeEnum publishType)
        {
            var res_invsource = await InvoiceConverter.CreateInvoiceSource(publishType, invdoc, invorm);
            return res_invsource.To<T>();
        }
        /// <summary>
        /// Mutates the settings object returned by Get() in place and returns the same JsonSettings
        /// instance. The existing contract resolver is wrapped in a CombinedContractResolver, and
        /// the converter check keeps a second ModelBTAttributesConverter from being added. With
        /// enable false the settings are returned untouched.
        /// </summary>
        public static JsonSettings EnableModelBTAttributes(JsonSettings _settings, bool enable)
        {
            if (enable)
            {
                var settings = _settings?.Get();
                settings.ContractResolver = new CombinedContractResolver(settings.ContractResolver);
                if (!settings.Converters.Any(c => c is ModelBTAttributesConverter))
                    settings.Converters.Add(new ModelBTAttributesConverter());
            }
            return _settings;
        }

        /// <summary>
        /// Acts only when the request is an InvoiceSource; any other request type yields an empty
        /// result with no object and no error. The steps run in order: externalSystemId validation,
        /// provider lookup in CodeToProviderMap, filling of any missing code on the payment
        /// request, the /api/requestPayment call, and then recording of the returned signature.
        /// </summary>
        public override async Task<Result<ISignPaymentData>> RequestSignature<TRequest>(TRequest request, IPOSTerminal posTerminal)
        {
            if (DEBUG_SIGN) providers = new List<ProviderSignatureInfo>();
            Result<ISignPaymentData> r = new();
            InvoiceSource invoice = request as InvoiceSource;
            if (invoice != null)
            {
                RequestPaymentRequest requestPayment = new(invoice, (POSTerminal)posTerminal);
                // Stops before any lookup or network call when externalSystemId is empty.
                if (!r.Check(ValidateForPayments(requestPayment))) return r;
                // Because && binds tighter than ||, the filter reads DEBUG_SIGN, or (NspCodeInt >
                // 0 and it equals the expected code), or (HackNspCodeInt > 0 and it equals the
                // tested code). The OrderBy is stable and only moves expected-code matches behind
                // tested-code matches without reordering within each group.
                var matchingProviders = CodeToProviderMap
                                    .Where(x => DEBUG_SIGN || requestPayment.NspCodeInt > 0
                                                  && x.IsExpectedCodeForSignature(requestPayment.NspCodeInt)
                                                  || requestPayment.HackNspCodeInt > 0
                                                  && x.IsTestedCodeForSignature(requestPayment.HackNspCodeInt))
                                    .OrderBy(x => x.IsExpectedCodeForSignature(requestPayment.NspCodeInt) ? 1 : 0)
                                    .ToList();

                ProviderSignatureInfo nspProviderInfo = null;

                if (matchingProviders.Count == 0)
                {
                    r.AddError($"No matching provider found for NSP code {requestPayment.NspCode}");
                    return r;
                }

                // Any entry whose expected code equals NspCodeInt wins, the first in table order.
                // For example, NspCode 4 matches both NEXI entries and picks "NEXI (Common
                // WebECR)". When no expected code matches and several entries matched through the
                // tested code, as with HackNspCode 2, an ambiguity error is returned.
                var paymentProviderInfo = matchingProviders.FirstOrDefault(x => x.IsExpectedCodeForSignature(requestPayment.NspCodeInt));
                if (paymentProviderInfo != null)
                    nspProviderInfo = paymentProviderInfo;
                else if (matchingProviders.Count > 1)
                {
                    r.AddError($"Multiple matching providers found for NSP code {requestPayment.NspCode}, but none match expected code " +
                               $"(matched providers for hack nsp code `{requestPayment.HackNspCode}`: {matchingProviders.Count})");
                    return r;
                }

                if (nspProviderInfo != null)
                {
                    // Fills whichever code the request lacks from the chosen entry. It sets
                    // NspCode from the expected code, otherwise HackNspCode from the tested code,
                    // otherwise HackNspCode from the expected code. For example, NspCode 3 with no
                    // hack code selects MELLON and sets HackNspCode to "2", while NspCode 5
                    // selects EDPS, which has no tested code, and sets HackNspCode to "5".
                    if ((requestPayment.NspCodeInt ?? 0) == 0 && nspProviderInfo.ExpectedCodeForSignature is > 0 and var expectedCode)
                        requestPayment.NspCode = expectedCode.ToString();
                    else if((requestPayment.HackNspCodeInt ?? 0) == 0 && nspProviderInfo.TestedCodeForSignature is > 0 and var testedCode)
                        requestPayment.HackNspCode=testedCode.ToString();
                    else if ((requestPayment.HackNspCodeInt ?? 0) == 0 && nspProviderInfo.ExpectedCodeForSignature is > 0 and var expectedCode2)
                        requestPayment.HackNspCode=expectedCode2.ToString();

                    // The object is read only when the call finished and returned a response; on
                    // failure r already holds the merged errors.
                    var res_requestPayment = await RequestPayment(requestPayment);
                    if (r.Check(res_requestPayment).Finished
                        && res_requestPayment.Object is { } response)
                    {
                        // Records how the signature is encoded and its clear text, with ";"
                        // separators replaced by "--" in the stored copy.
                        var encoding = response.PaymentToken.Signature.GetEncodingType();
                        var values = response.PaymentToken.SignatureClearText.Replace(";", "--");

                        // A fresh copy is stored rather than the shared static table entry, so
                        // Code, TextEncoding and Values never change the map. Code is the expected
                        // code when positive, else the tested code, else 0; the MELLON entry, for
                        // example, records Code 3.
                        var _info = new ProviderSignatureInfo(nspProviderInfo.Description,
                                                              nspProviderInfo.PaymentsNSP,
                                                              nspProviderInfo.PosProtocolType,
                                                              nspProviderInfo.ExpectedCodeForSignature.GetValueOrDefault(),
                                                              nspProviderInfo.TestedCodeForSignature)
                                                              { Code = nspProviderInfo.ExpectedCodeForSignature is > 0 ? nspProviderInfo.ExpectedCodeForSignature.Value :
                                                                       nspProviderInfo.TestedCodeForSignature ?? 0,
                                                                TextEncoding = encoding.ToString(),
                                                                Values = values,
                                                              };

                        providers.Add(_info);
                        // Provider signature data is built from the payment response and the
                        // terminal id before the response is handed back.
                        response.ProviderSignatureData = invoice.GetProviderSignatureData(response, posTerminal.TerminalId);
                        Log.WriteAsJson(requestPayment);
                        Log.WriteAsJson(_info);
                        Log.WriteAsJson(res_requestPayment.Object.PaymentToken);
                        // r.Object is set only when the response implements ISignPaymentData;
                        // otherwise the caller gets a finished result with no object.
                        if (response is ISignPaymentData _response)
                            r.Object = _response;
                    }
                }
                if (DEBUG_SIGN)
                {
                    APIClass.ConsoleOut.LogInfo(providers.ToJsonString());
                    File.WriteAllText(Configuration.app_temp_dir.Combine("nspinfo.txt"), providers.ToJsonString());
                }
            }
            return r;
        }
        /// <summary>
        /// Returns null when externalSystemId is present, meaning nothing to report, and otherwise
        /// returns one error item.
        /// </summary>
        private ResultItem ValidateForPayments(RequestPaymentRequest requestPayment)
        {
            if (requestPayment.externalSystemId.IsEmpty())
                return new ResultItem("externalSystemId error: required value is empty");
            return null;
        }

        /// <summary>
        ///  Request amount from the POS terminal
        /// </summary>
        public async Task<ParochosResult<RequestPaymentResponse>> RequestPayment(RequestPaymentRequest request, int max_retries = 0, string bearerId = null)
        {
            InvRequestKind reqKind = InvRequestKind.myDATAProvider_SendPayments;
            // Tagged with the send-payments request kind and sent as a POST with no retries.
            var result = await Common<RequestPaymentRequest, RequestPaymentResponse>(ApiEndpoint + "/api/requestPayment", request, reqKind);
            return result;
        }

        /// <summary>
        /// Complete a payment on the POS Terminal
        /// </summary>
        public async Task<ParochosResult<SubmitPaymentResponse>> SubmitPayment(SubmitPayment request)
        {
            return await Common<SubmitPayment, SubmitPaymentResponse>(ApiEndpoint + "/api/SubmitPayment", request);
        }

        /// <summary>
        /// Στέλνει μήνυμα για ακύρωση συναλλαγής στο POS Terminal ακόμα και αν βρίσκεται στη μέση της
        /// </summary>
        public async Task<ParochosResult<CancelPaymentResponse>> CancelPayment(CancelPaymentRequest request)
        {
            return await Common<CancelPaymentRequest, CancelPaymentResponse>(ApiEndpoint + "/api/CancelPayment", request);
        }

        /// <summary>
        /// Ζητάει όλα τα διαθέσιμα ή ολοκληρωμένα στον Πάροχο δεδομένα ένος Payment Request
        /// </summary>
        public async Task<ParochosResult<GetPaymentsResponse>> GetPayments(CommonRequest request)
        {
            // Sent as a GET with externalSystemId in the path and no body. The null body is
            // tolerated because max_retries stays 0, so the retry block that reads
            // request.externalSystemId is skipped, and other uses of the request in Common are
            // null-conditional.
            return await Common<CommonRequest, GetPaymentsResponse>(ApiEndpoint + "/api/getPayments/" + request.externalSystemId, null, method: HttpMethods.GET);
        }

        /// <summary>
        /// Request this invoice be cancelled
        /// </summary>
        public async Task<ParochosResult<InvoiceCancellationResponse>> CancelInvoice(InvoiceCancellationRequest request)
        {
            return await Common<InvoiceCancellationRequest, InvoiceCancellationResponse>(ApiEndpoint + "/api/CancelInvoice", request);
        }

        /// <summary>
        /// Ανανεώνει το Token
        /// </summary>
        public async Task<ParochosResult<RefreshTokenResponse>> RefreshToken(RefreshTokenRequest request)
        {
            return await Common<RefreshTokenRequest, RefreshTokenResponse>(ApiEndpoint + "/api/token/refresh", request);
        }

        /// <summary>
        /// Μεταφόρτωση αρχείου
        /// </summary>
        public async Task<ParochosResult<UploadFileResponse>> UploadFile(UploadFileRequest request)
        {
            // The upload takes two steps. The POST first asks the API for an upload URL, and only
            // when that succeeds are the file's bytes sent with a PUT to the returned UploadUrl.
            var res_write = await Common<UploadFileRequest, UploadFileResponse>(ApiEndpoint + "/api/UploadFileRequest", request);
            if (res_write.Finished)
            {

                // Marks the PUT as a block blob upload, the header expected by the storage URL the
                // API returns.
                var requestHeader = new RequestHeader() { { "x-ms-blob-type", "BlockBlob" } };
                Configuration.ConsoleOut.LogInfo($"Uploading file {request.FileName} to {res_write.Object.UploadUrl}.");
                // Reads the whole local file named in the request into memory; a missing file
                // throws here rather than producing a result error.
                var fileContents = File.ReadAllBytes(request.FileName);
                // No credentials are attached to the PUT, so it relies on the returned URL alone;
                // its outcome is merged as items into the upload result.
                var res_put = await GenericWebRequest.ExecuteAsync(new RequestDetails<byte[]>(res_write.Object.UploadUrl, HttpMethods.PUT, parameters: null, cred: null, requestHeader: requestHeader, dataobj: fileContents));
                res_write.MergeItems(res_put);
            }
            return res_write;
        }

        /// <summary>
        /// Κλείνει το πακέτο του συγκεκριμένου invoice 
        /// </summary>
        public async Task<ParochosResult<FinalizeResponse>> Finalize(Finalize request)
        {
            return await Common<Finalize, FinalizeResponse>(ApiEndpoint + "/api/Finalize", request);
        }

        /// <summary>
        /// Request the status of an entire sendInvoice batch.
        /// Note that get does not include the payload document.
        /// </summary>
        public async Task<ParochosResult<InvoiceTransmissionResponse>> GetStatus(CommonRequest request, int max_retries = 0)
        {
            // Polls /api/get with the given retry count, then promotes the Signing block's values
            // onto the top-level response fields when the status is Completed.
            InvoiceTransmissionResponse response_get;
            ParochosResult<InvoiceTransmissionResponse> result = new();
            var res_get = await Common<CommonRequest, InvoiceTransmissionResponse>(ApiEndpoint + "/api/get", request, reqkind: InvRequestKind.myDATAParochos_SendInvoices, max_retries: max_retries);

            // The merge keeps res_get's errors when it failed; when it finished, result is
            // replaced outright by res_get, so the returned object is the one from the call.
            result.Merge(res_get);
            result.MergeItems(res_get);
            result.TotalExecutions = res_get.TotalExecutions;

            if (result.Finished)
                result = res_get;

            if (result.Finished && (response_get = result.Object) is not null)
            {
                // Mark falls back to 0 when Signing is null; the remaining fields read Signing
                // directly.
                if (response_get.Status == RequestStatusEnum.Completed)
                {
                    InvoiceTransmissionResponse response = response_get;
                    response.Uid = response.Signing?.Uid;
                    response.QrCode = response.Signing?.QrCode;
                    response.Mark = response.Signing?.Mark ?? 0;
                    response.AuthenticationCode = response.Signing.AuthenticationCode;
                    response.PdfFileUrl = response.Signing.PdfFileUrl;
                    response.PdfUploaded = response.Signing.PdfUploaded;
                    result.Object = response;
                }
                else if (response_get.Status == RequestStatusEnum.InProgress)
                {
                    InvoiceTransmissionResponse pendingResponse = response_get;
                    result.Object = pendingResponse;
                }


            }

            return result;
        }

        /// <summary>
        /// Request the files
        /// Το endpoint επιστρέφει τα νούμερα (index) και τα URL (source) των αρχείων, που αφορούν το δοθέν request.
        /// </summary>
        public async Task<ParochosResult<GetFilesResponse>> GetFiles(CommonRequest request, int max_retries = 0)
        {
            // Shares the send-invoices request kind with GetStatus; the response lists file
            // indexes and URLs for the request.
            return await Common<CommonRequest, GetFilesResponse>(ApiEndpoint + "/api/getFiles", request, reqkind: InvRequestKind.myDATAParochos_SendInvoices, max_retries: max_retries);
        }

        /// <summary>
        /// Static, so it reaches the API through the static apiClient and needs
        /// Configuration.APIClient to be this client type. Validation runs first, then the invoice
        /// is exported to a temp PDF, uploaded, and finalized. Finalize runs only after a
        /// successful upload, so a failed upload leaves the package open.
        /// </summary>
        public static async Task<Result> CreatePDF(Invoice invoiceORM, string externalSystemId, MyDATAProviders useMydataProvider)
        {
            Result result = new();
            Provider<Invoice> prov_invorm = new(invoiceORM);
            var res_val = ValidateUploadPDF(invoiceORM, externalSystemId, useMydataProvider);
            
            if (result.Check(res_val).HasErrors) return result;
            // Four random characters in the name keep concurrent exports from writing the same
            // temp file.
            var tempfilename = FileSystem.BuildFilename($"invoice-{RandomString(4)}", fileExt: FileExt.pdf, path_segments: Configuration.app_temp_dir);
            (var report, var report_header) = InvoicesExport<Invoice>.PrepareReportSettings(invoiceORM.InvoiceTemplateForm, invoiceORM.InvoiceTemplateHeader);
            
            Configuration.ConsoleOut.LogInfo($"Creating PDF to {tempfilename}.");
            var res_export = InvoicesExport<Invoice>.Export(prov_invorm, true, report, report_header, null, Configuration2.Language, true, false, false, tempfilename);
            result.Merge(res_export);
            if (result.Finished)
            {
                var pdffilename = tempfilename.WithFileExt(FileExt.pdf);
                FileDetails fileDetails = new(FileIdentifierEnum.PDF_Invoice, pdffilename);
                Configuration.ConsoleOut.LogInfo($"Uploading PDF file {pdffilename}.");
                var res_upload = await apiClient.UploadFile(new(fileDetails, externalSystemId));
                result.Merge(res_upload);
                if (res_upload.Finished)
                {
                    var res_finalize = await apiClient.Finalize(new Finalize() { externalSystemId = externalSystemId });
                    result.Merge(res_finalize);
                }
            }
            return result;
        }

        /// <summary>
        /// Reports only the first failing check, in this order: empty id, id differing from the
        /// invoice's own externalSystemId, missing MARK, missing Uid, then full myDATA validation.
        /// An invoice with a matching id but a blank MarkmyData gets only "MARK is missing." even
        /// if its Uid is also blank.
        /// </summary>
        private static Result ValidateUploadPDF(Invoice invoiceORM, string externalSystemId, MyDATAProviders useMydataProvider)
        {
            Result result = new();
            if (externalSystemId.IsEmpty())
                result.AddError($"externalSystemId error: empty value");
            else if (invoiceORM.GetExternalSystemId() != externalSystemId)
                result.AddError($"externalSystemId error: mismatch.");
            else if (string.IsNullOrWhiteSpace(invoiceORM.MarkmyData))
                result.AddError($"MARK is missing.");
            else if (string.IsNullOrWhiteSpace(invoiceORM.UidmyData))
                result.AddError($"Uid is missing.");
            else if (!result.Check(Invoices.ValidateMyDATAInvoice(invoiceORM))) return result;

            return result;
        }


        public async Task<ParochosResult<PublishLogsResponse>> GetPublishLogs(PublishLogsRequest request, int max_retries = 0)
        {
            // With max_retries above zero the polling branch in Common applies to
            // PublishLogsResponse.
            return await Common<PublishLogsRequest, PublishLogsResponse>(ApiEndpoint + "/api/GetPublishLogs", request, max_retries: max_retries);
        }
        // --- Parochos B2G Validation Helpers ---
        /// <summary>
        /// Helper για null-check και καλύτερο error reporting για B2G.
        /// </summary>
        private static ResultItem IsEmpty(object value, string name, BT busterm)
        {
            if (value is null || value is string str && string.IsNullOrEmpty(str))
            {
                return new ResultItem($"{CommonAPI.NEWLINE}Value cannot be null or empty for B2G invoices:  " +
                    $"`{name}` ({busterm.GetEnumAttrCommon().Description})");
            }
            return null;
        }
        /// <summary>
        /// Καταγραφή των B2G errors στο log.
        /// </summary>
        private static void HandleB2GErrors<Tres>(ParochosResult<Tres> result) where Tres : class
        {
            if (result.Errors != null)
            {
                foreach (var error in result.Errors)
                {
                    if (error.Category == "BTA" || error.Category == "TTA")
                    {
                        Log.WriteLine($"B2G Error ({error.Category}): {error.Message}");
                    }
                }
            }
        }
        /// <summary>
        /// Pre-send and post-send hook for Common&lt;Treq, Tres&gt;. It does work only when result
        /// is null, which is the pre-send call; the post-send call gets back an empty Result.
        /// </summary>
        public override async Task<Result> Common<Treq>(RequestDetailsAPI<Treq> request, Result result)
        {
            Result res_creds = new();
            if (result is null)
            {
                // Login requests are excluded because Login itself goes through Common, and
                // validating the token there would call Login again without end. A null URL also
                // skips validation, since null != false is true, as does any URL containing
                // "UsageInfo".
                if (!(request.DataObject is LoginRequest
                || request.GetUrl?.Contains("UsageInfo") != false))
                {
                    var res_token = await ValidateCredentialsToken();
                    if (!res_token.Finished)
                    {
                        res_creds.Merge(res_token);
                        return res_creds;
                    }
                    // Object is set only after a fresh login; when the stored token is still
                    // active the credentials built with the request stay as they are.
                    if (res_token.Object is { } credToken)
                    {
                        request.UpdateCredentials(CreateNewRequestCredentials(credToken));
                    }
                }
            }
            return res_creds;
        }
        /// <summary>
        /// Central request pipeline for every endpoint. A URL that fails normalization returns at
        /// once; otherwise the request defaults to POST with a bearer credential, the shared
        /// JsonSettings and the version header, and the pre-send hook may log in before the first
        /// attempt.
        /// </summary>
        private async Task<ParochosResult<Tres>> Common<Treq, Tres>(string url, Treq request, InvRequestKind? reqkind = default, HttpMethods? method = default, int max_retries = 0)
            where Treq : CommonRequest
            where Tres : class
        {
            ParochosResult<Tres> r = new(reqkind);
            var res_url = r.Check(url.NormalizeURL());
            if (res_url.HasErrors) return r;
            url = res_url.Object;
            var baseUrl = ApiEndpoint ?? ParochosDeploymentInfo.Default_API_Endpoint.Url;
            var externalSystemId = request is CommonRequest cr ? cr.externalSystemId : null;
            RequestDetailsAPI<Treq> requestDetails = new(url: url,
                                                         method: method ?? HttpMethods.POST,
                                                         cred: CreateNewRequestCredentials(),
                                                         dataobj: request,
                                                         jsonsettings: JsonSettings,
                                                         new Dict<string>() { { "X-Version", ApiVersion } }
                                                         );
            ParochosResult<Tres> res_common = r;
            var res_checks_req = await Common(requestDetails, null);
            if (r.Check(res_checks_req).HasErrors) return r;

            // Allows max_retries + 1 executions with a 2-second interval. max_retries 3, for
            // example, gives up to four calls, and TotalExecutions reports how many ran.
            var retryPolicy = new RetryPolicy(max_retries, TimeSpan.FromSeconds(2));
            for (int r_count = 0; r_count <= retryPolicy.MaxRetries; r_count++)
            {
                if (Logrequests || Configuration.DebugLevel > 0)
                {
                    var originalLogQueriesVal = Configuration.LogQueries;
                    Log.LogWebRequest(Logrequests, requestDetails, retryPolicy);
                }
                // Each attempt replaces r, so only the last attempt's result is returned and
                // earlier attempts' items are dropped.
                res_common = await ParochosWebRequest.Execute<Treq, Tres>(requestDetails, reqkind, Logrequests);
                r = res_common;
                r.TotalExecutions = r_count + 1;

                retryPolicy.Retry();

                r.Proccess(request?.PublishType);

                // A failed attempt is never retried and returns at once, with B2G errors logged.
                // The loop only repeats successful responses that still report pending work.
                if (!r.Finished)
                {
                    if (r?.PublishType == PublishTypeEnum.B2G && !r.Finished)
                    {
                        HandleB2GErrors<Tres>(r);
                    }
                    return r;
                }

                // Without retries the loop ends after the first successful attempt. With retries,
                // a missing externalSystemId or a response type without IResponseStatus is
                // recorded as an error, but the status checks below still run on this attempt.
                if (max_retries > 0)
                {
                    if (request.externalSystemId is null)
                        r.AddError($"Cannot retry call because ExternalSystemId is not set.");

                    Type type = typeof(Tres);
                    if (!type.ImplementsInterface<IResponseStatus>())
                        r.AddError($"Retrying is not supported for response type {type.Name}.");

                    // for B2C, should return after first request as there is a document.
                    // For B2G, should continue the cycle until Success or Fail.
                    if (r.Finished && r.Object is CommonResponse response && response.Status == RequestStatusEnum.InProgress)
                        Thread.Sleep(retryPolicy.RetryInterval);
                    else if (r.PublishType == PublishTypeEnum.B2G && r.Finished
                        && r.Object is CommonResponse response4 && response4.Status == RequestStatusEnum.Completed
                        && r.Object is InvoiceTransmissionResponse response2
                        && response2.Signing is { PublishStatus: B2GPublishStatus.Pending })
                    {
                        Thread.Sleep(retryPolicy.RetryInterval);
                    }
                    else if (r.Object is PublishLogsResponse response3 && response3.PublishLogs is not null
                        && response3.PublishLogs.Any()
                        && !response3.StatusNotCompleted)
                    {
                        Thread.Sleep(retryPolicy.RetryInterval);
                    }
                    else break;
                }
            }

            ParochosResult<Tres> res_common2 = r;
            // Post-send call of the hook; with a non-null result the hook here adds nothing.
            Result res_checks = await Common(requestDetails, r);
            r.Check(res_checks);
            return r;
        }
        /// <summary>
        /// Δημιουργείται ένα Request Object με Credentials βασισμένα στο active credential token
        /// που είναι είτε αυτό που δίνεται από την κλήση είτε αυτό το οποίο είναι ήδη κατάλληλα στο πεδίο του object
        /// </summary>
        private RequestAuthorization CreateNewRequestCredentials(CredentialsToken credToken = null)
        {
            string value = BearerId ?? credToken?.Token ?? Credentials?.Token?.Token;
            RequestAuthorizationBearer request_credentials = new(value);
            return request_credentials;
        }

        public async Task<Result<CredentialsToken>> ValidateCredentialsToken()
        {
            Result<CredentialsToken> r = new();
            // A null Credentials or Token also triggers a login, because the comparison is against
            // true.
            if (Credentials?.Token?.IsActiveOrNotSet != true)
            {
                var res_login = await Login<ParochosResult<LoginResponse>, LoginResponse>();
                if (r.Check(res_login).HasErrors) return r;
                // Object is filled from the stored credentials after a successful login; when no
                // login was needed it stays null.
                if (res_login.Object is not null)
                    r.Object = Credentials?.Token;
            }
            return r;
        }
        /// <summary>
        /// Reads the provider credentials from the database, derives the subscription key and
        /// password, and posts a login. On success it stores the JWT with its expiry and derives
        /// the API endpoint from the login response's Url1. It then saves the credentials to the
        /// store and sets them and the endpoint on Configuration.APIClient. The return is an "as"
        /// cast, so a TResult other than the Parochos login result yields null.
        /// </summary>
        public override async Task<TResult> Login<TResult, TRes>()
        {
            var r = new ParochosResult<LoginResponse>();
            var res_par_cred = ParochosCredentials.GetParochosCredentialsFromDb();
            r.Merge(res_par_cred);
            if (res_par_cred.Finished && res_par_cred.Object is ParochosCredentials cred)
            {
                var res_password = cred.GetPassword();
                r.Merge(res_password);
                var (subscriptionKey, password) = res_password.Object;
                LoginRequest req_login = new()
                {
                    subscriptionKey = subscriptionKey,
                    Email = cred.UserId,
                    password = password
                };
                var res_login = await Login(req_login);
                r.Merge(res_login);
                r.MergeItems(res_login);
                if (res_login.Finished && res_login.Object is LoginResponse loginResponse)
                {
                    r.Object = res_login.Object;
                    cred.SetToken(loginResponse.Jwt, loginResponse.JwtExpiration, AuthorizationTypes.JWT);
                    // The endpoint used by later calls comes from the login response, so
                    // ApiEndpoint can change after each login.
                    var baseurl = loginResponse.Url1;
                    var endpoint = ParochosDeploymentInfo.SetEndpoint(baseurl, ServiceKindEnum.API);
                    Configuration.AppCredentialsStore.Set(cred, true);
                    Configuration.APIClient.SetCredentials(cred);
                    Configuration.APIClient.SetEndPointInfo(endpoint);
                }
            }
            return r as TResult;
        }

        /// <summary>
        /// Λήψη νέου Token
        /// </summary>
        public async Task<ParochosResult<RefreshTokenResponse>> Refresh(RefreshTokenRequest refreshRequest)
        {
            // Uses the authentication endpoint from ParochosDeploymentInfo, not ApiEndpoint as
            // RefreshToken does. If that endpoint is missing, the null concatenates away and only
            // the path reaches URL normalization.
            InvRequestKind? reqkind = default;
            var baseurl = ParochosDeploymentInfo.GetEndpoint(ServiceKindEnum.APIAuthentication)?.Url;
            var resultRefresh = await Common<RefreshTokenRequest, RefreshTokenResponse>(baseurl + "/api/token/refresh", refreshRequest, reqkind);
            return resultRefresh;
        }

        /// <summary>
        /// Λήψη token
        /// </summary>
        public async Task<ParochosResult<LoginResponse>> Login(LoginRequest loginRequest)
        {
            // The LoginRequest body makes the pre-send hook skip token validation for this call.
            InvRequestKind? reqkind = default;
            var baseurl = ParochosDeploymentInfo.GetEndpoint(ServiceKindEnum.APIAuthentication)?.Url;
            Log.WriteLine("Login baseurl: " + baseurl);
            var result = await Common<LoginRequest, LoginResponse>(baseurl + "/api/account/loginToSubscription", loginRequest, reqkind);
            return result;
        }

        /// <summary>
        /// Σκοπός: Validate Request before going to the server.
        /// </summary>
        public Result ValidateRequest(InvoiceTransmissionRequest request)
        {
            Result result = new();
            if (request.Source is null)
            {
                result.AddError("Invoice data is missing.");
                return result;
            }
            var res_deserialize = JsonUtils.Deserialize<InvoiceDoc>(request.Source, JsonSettings);
            result.MergeItems(res_deserialize);
            if (!result.Finished) return result;

            var invoiceDoc = res_deserialize.Object;

            if (validateB2G && invoiceDoc.invoice.publishType.GetValueOrDefault() == PublishTypeEnum.B2G)
            {
                var res_b2g = ValidateB2GRequest(invoiceDoc);
                result.MergeItems(res_b2g);

                if (!result.Finished) return result;
            }
            

            return result;
        }
        /// <summary>
        /// Checks run in stages, and each stage returns when earlier errors exist, so a caller sees
        /// the first failing stage's messages only. The stages are: publish type and counterpart
        /// fields (BT-44, 50, 52, 53); contracting authority and contract identifier; budget; CPV
        /// codes on lines; and counterpart presence. A null counterpart skips the first field
        /// checks and is reported only when every other stage passes.
        /// </summary>
        private Result ValidateB2GRequest(InvoiceDoc invoiceDoc)
        {
            Result result = new();
            if (invoiceDoc.invoice.publishType.GetValueOrDefault() != PublishTypeEnum.B2G)
            {
                result.AddError("PublishType must be set to B2G (2) for B2G invoices.");
            }

            // Counterpart
            bool requireValidTaxId = true;
            var buyer = invoiceDoc.invoice.counterpart;
            if (buyer != null)
            {
                result.AddItem(IsEmpty(buyer.name, "counterpart.name", BT._44));
                result.AddItem(IsEmpty(buyer.street, "counterpart.street", BT._50));
                result.AddItem(IsEmpty(buyer.city, "counterpart.city", BT._52));
                result.AddItem(IsEmpty(buyer.postalCode, "counterpart.postalCode", BT._53));
            }

            if (!result.Finished) return result;

            // PublishDetails
            bool requireBudgetInfo = true;
            {
                result.AddItem(IsEmpty(invoiceDoc.invoice.publishDetails?.contractingAuthorityID, "publishDetails.contractingAuthorityID", BT._46));
                result.AddItem(IsEmpty(invoiceDoc.invoice.publishDetails?.contractIdentifier, "publishDetails.contractIdentifier", BT._12));

            }
            if (!result.Finished) return result;

            if(requireBudgetInfo)
            {
                // Either the single missing-budget error or the two budget field checks are added,
                // never both.
                if (invoiceDoc.invoice.publishDetails?.budget is null)
                {
                    result.AddItem(new("Budget details are required for B2G invoices."));
                }
                else
                {
                    var pubDetails = invoiceDoc.invoice.publishDetails;
                    if(pubDetails != null)
                    {
                        result.AddItem(IsEmpty(pubDetails.budget.type, "Budget type", BT._11));
                        result.AddItem(IsEmpty(pubDetails.budget.identifier, "Budget identifier", BT.None));
                    }
                }

            }

            
            if (result.HasErrors) return result;

            // Line items
            if (invoiceDoc.invoice.invoiceDetails == null || !invoiceDoc.invoice.invoiceDetails.Any())
            {
                result.AddItem(new("Invoice must contain at least one line item."));
            }
            else
            {
                foreach (var line in invoiceDoc.invoice.invoiceDetails)
                {
                    if (string.IsNullOrEmpty(line.cpvCode))
                    {
                        result.AddItem(new($"CPV code is required for each line item in " +
                            $"B2G invoices. Missing for line item: {line.lineNumber}"));
                    }
                }
            }

            if (result.HasErrors) return result;

            // Buyer (Counterpart)
            {
                if (invoiceDoc.invoice.counterpart == null)
                {
                    result.AddItem(new("Buyer (counterpart) details are required for B2G invoices."));
                }
            }

            if (result.HasErrors) return result;
            return result;
        }

        /// <summary>
        /// Σκοπός: To be used to validate that existing Mark / Uid corresponds to the invoice in question.
        /// </summary>
        public async Task<Result<int>> ValidateExistingData(Invoice invorm, string externalSystemId, AllowedChanges changesPolicy)
        {
            var r = new Result<int>();
            InvoiceTransmissionResponse trans_resp = null;
            var commonrequest = new CommonRequest(externalSystemId);
            var res_status = await GetStatusFiles(commonrequest, false, max_retries: 3);
            r.MergeItems(res_status);
            if (res_status.Finished)
            {
                trans_resp = res_status.Object;
            }
            if(trans_resp is not null)
            {
                // Only the ExternalSystemId comparison is checked into r here; the other field
                // mismatches come back as items in the returned array.
                var res_checks = r.Check(CheckExistingValues(invorm, trans_resp));
                if (res_checks.HasErrors) return r;
                Log.WriteResultAndObject(res_checks);
                // A second round of status calls, this time with files, supplies the documents to
                // compare.
                var res_invoices = await GetTransmittedInvoice(externalSystemId);
                RequestedInvoices<ParochosResponse, ParochosResponseType> reqinv = new(res_invoices,
                                                                                         MyDATAProviders.Provider_ParochosGR,
                                                                                         changesPolicy);
                if (res_invoices is not null && res_invoices.Object is not null)
                {
                    var res_updates = reqinv.LoadRequestedInvoices(InvRequestKind.myDATAParochos_RequestTrasmittedDocs,
                                                                   res_invoices.GetTaggedInvoices(), null);
                    r.MergeItems(res_updates);
                    if (res_updates.HasErrors) return r;

                    var changes = res_updates.Results;
                    if (changes != null)
                    {
                        string summary = changes.Select(x => x?.Describe()).ToTextLines();
                        r.Object = changes.Count;
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// Stops after a mismatched ExternalSystemId; otherwise it returns the non-null results of
        /// the four field comparisons as an array, empty when everything agrees.
        /// </summary>
        private Result<ResultItem[]> CheckExistingValues(Invoice invorm, InvoiceTransmissionResponse trans_resp)
        {
            var r = new Result<ResultItem[]>();
            if (!r.Check(CompareWithSourceValues("ExternalSystemId", invorm.GetExternalSystemId(), trans_resp.ExternalSystemId)))
                return r;

            var results = new[]
            {
                CompareWithSourceValues("ΜΑΡΚ", invorm.MarkmyDataLong, trans_resp.Signing?.Mark),
                CompareWithSourceValues("Uid", invorm.UidmyData, trans_resp.Signing?.Uid),
                CompareWithSourceValues("AuthenticationCode", invorm.AuthenticationCode, trans_resp.Signing?.AuthenticationCode),
                CompareWithSourceValues("InvoiceProviderUrl", invorm.InvoiceProviderUrl, trans_resp.Signing?.QrCode),
            };


            r.Object = results.Where(x => x is not null)
                              .SelectToArray(x => x);

            return r;
        }

        /// <summary>
        /// A mismatch needs a non-null provider value that the local value is null for or differs
        /// from by Equals. A local Mark of 123 against a provider 124 is flagged, while a null
        /// provider value is never flagged.
        /// </summary>
        private ResultItem CompareWithSourceValues<T>(string label, T existing, T source)
        {
            if (source is not null && (existing is null || !existing.Equals(source)))
                return new("Το πεδίο `" + label + "` δεν ταιριάζει με την τιμή που επιστράφηκε από τον Πάροχο.");
            return null;
        }

        /// <summary>
        /// This in turn calls SendInvoiceInner()
        /// </summary>
        public override async Task<TResult> SendInvoice<TResult, TRes, TRequest>(TRequest request)
        {
            var res = new ParochosResultResponse();
            if (request is SendInvoiceRequest<Invoice> si)
            {
                var invorm = si.InvoiceORM.FirstOrDefault();
                if (invorm is not null && si.InvoiceDoc.FirstOrDefault() is { } invdoc)
                {
                    PublishTypeEnum publishType = PublishTypeEnum.B2B;
                    if (invorm.IsValidForB2G().Finished)
                        publishType = PublishTypeEnum.B2G;
                    var res_inv = await InvoiceConverter.CreateInvoiceSource(publishType, invdoc.AadeBookInvoiceType, invorm);
                    res.Merge(res_inv);
                    if (res_inv.Finished)
                    {
                        var invoice = res_inv.Object;
                        var res_send = await SendInvoiceInner<ParochosResultResponse>(invoice, invorm.GetExternalSystemId(), publishType);
                        res.Merge(res_send);
                        res.MergeItems(res_send);
                        if (res_send.Finished)
                            res.Object = res_send.Object;

                    }
                }
            }
            return res as TResult;
        }


        /// <summary>
        /// Στέλνει τιμολόγιο στο Parochos
        /// </summary>
        public override async Task<T> SendInvoiceInner<T>(InvoiceExternalBase inv_source, string externalSystemId, PublishTypeEnum? publishType, string templateId = null)
        {
            ParochosResultResponse r = new();
            var invoice = new InvoiceDoc() { invoice = inv_source as InvoiceSource };
            var invdoc = new InvoiceTransmissionRequest(invoice, TransmissionType.TransmitToTaxAuthorities, 
                                                        externalSystemId, templateId, publishType);

            var val_request = ValidateRequest(invdoc);
            r.MergeItems(val_request);
            if (!r.Finished) return r as T;

            var res = await TransmitInvoice(invdoc, 5);
            r.Merge(res);
            r.MergeItems(res);
            if (res.Finished)
                r.Object = res.Object;
            return r as T;
        }

        /// <summary>
        /// Endpoint για data transmission
        /// To send an invoice or document to the SUPPLIER
        /// The send is an asynchronous operation
        /// </summary>
        public async Task<ParochosResultResponse> TransmitInvoice(InvoiceTransmissionRequest request, int max_retries_forstatus = 1, string bearerId = null)
        {
            // Posts the invoice to /api/send. When the provider answers InProgress, it polls
            // status and files for the same externalSystemId and publish type. With
            // max_retries_forstatus 5 that is up to six /api/get attempts, each followed by a
            // 2-second sleep while still InProgress.
            var reqkind = InvRequestKind.myDATAParochos_SendInvoices;
            ParochosResultResponse resultResponse = new();
            var res = await Common<InvoiceTransmissionRequest, InvoiceTransmissionResponse>(ApiEndpoint + "/api/send", request, reqkind);
            // Stamps the request's publish type on the send result that is handed back.
            res.PublishType = request.PublishType;
            if (res.Finished && res.Object is InvoiceTransmissionResponse response)
            {
                resultResponse.TimeStamp = response.UtcTimestamp.ToLocalTime();
                if (response.Status == RequestStatusEnum.InProgress)
                {
                    InvoiceTransmissionRequest invTransReq = new()
                    {
                        externalSystemId = request.externalSystemId,
                        PublishType = request.PublishType
                    };
                    var res_status = await GetStatusFiles(invTransReq, max_retries: max_retries_forstatus);
                    // The status result replaces the send result when it finished or reports
                    // Completed; otherwise its items and any documents are added to the send
                    // result.
                    if (res_status.Finished || res_status.Object?.Status == RequestStatusEnum.Completed)
                        res = res_status;
                    else
                    {
                        res.MergeItems(res_status);
                        if (res_status.InvoicesDoc is not null)
                            res.InvoicesDoc = res_status.InvoicesDoc;
                    }
                }
            }
            resultResponse.MergeItems(res);
            resultResponse.TotalExecutions = res.TotalExecutions;
            var transResponse = res.Object;
            // The response object is built only on success or a Completed status; TimeStamp is
            // already set from the provider's UTC timestamp converted to local time.
            if (res.Finished || transResponse?.Status == RequestStatusEnum.Completed)
                resultResponse.Object = new(request, transResponse, res.InvoicesDoc);

            return resultResponse;
        }

        /// <summary>
        /// Ζητάει την τελευταία μετάδοση ανάλογα με το externalSystemId
        /// </summary>
        public async Task<ParochosResultResponse> GetTransmittedInvoice(string externalSystemId, int max_retries = 0)
        {
            ParochosResultResponse r = new();
            // PublishType None is sent because only the externalSystemId identifies the
            // transmission being looked up.
            InvoiceTransmissionRequest request = new()
            {
                externalSystemId = externalSystemId,
                PublishType = PublishTypeEnum.None
            };
            var res_gettransmitted = await GetStatusFiles(request, max_retries:3);
            r.MergeItems(res_gettransmitted);
            r.Merge(res_gettransmitted);
            // The response and tagged documents are built only when files were returned; otherwise
            // the result carries just the merged status items.
            if (res_gettransmitted.InvoicesDoc is not null)
            {
                r.Object = new ParochosResponse(request, res_gettransmitted.Object, res_gettransmitted.InvoicesDoc);
                r.InvoicesDoc = res_gettransmitted.InvoicesDoc;
                r.UpdateTaggedInvoiceDoc();
            }

            return r;
        }

        /// <summary>
        /// Fetches the status, and when getfiles is true and the status is Completed, also fetches
        /// the file list. The files are attached only when that list also reports Completed. The
        /// same retry count is applied to both calls.
        /// </summary>
        public async Task<ParochosResult<InvoiceTransmissionResponse>> GetStatusFiles(CommonRequest request, bool getfiles = true, int max_retries = 3)
        {
            var result = await GetStatus(request, max_retries: max_retries);
            if (!getfiles) return result;
            if (result.Finished && result.Object is { Status: RequestStatusEnum.Completed } response_get)
            {
                var res_files = await GetFiles(request, max_retries: max_retries);
                result.Merge(res_files);
                result.MergeItems(res_files);
                if (result.Finished && res_files.Object is { Status: RequestStatusEnum.Completed } files)
                    await result.SetFiles(files.Files, request.externalSystemId);
            }
            return result;
        }

        /// <summary>
        /// Returns a completed task holding null, so callers get a null result rather than an empty
        /// one.
        /// </summary>
        public override async Task<MyDataResult<Tres>> SearchInvoiceProviderOne<Tres>(InvRequestStatus status, ObstructionCauseEnum failedCause, Invoice invorm)
        {
            return await Task.FromResult((MyDataResult<Tres>)null);
        }

        /// <summary>
        /// Fixes the protocol to Common_WebECR and presets Code in the constructor.
        /// </summary>
        private class WEBEcrProviderSignatureInfo : ProviderSignatureInfo
        {
            public WEBEcrProviderSignatureInfo(int code, string description, PaymentsNSPsEnum nsp, int expectedCodeForSignature, int? testedCodeForSignature)
                : base(description, nsp, POSProtocolType.Common_WebECR, expectedCodeForSignature, testedCodeForSignature)
            {
                Code = code;
            }
        }

        /// <summary>
        /// Description, NSP, protocol and both codes describe a table entry. Code, TextEncoding and
        /// Values are filled on the copy that RequestSignature records.
        /// </summary>
        private class ProviderSignatureInfo
        {
            public ProviderSignatureInfo(string description, PaymentsNSPsEnum nsp, POSProtocolType posProtocol, int expectedCodeForSignature, int? testedCodeForSignature = null)
            {
                Description = description;
                PaymentsNSP = nsp;
                PosProtocolType = posProtocol;
                ExpectedCodeForSignature = expectedCodeForSignature;
                TestedCodeForSignature = testedCodeForSignature;
            }

            public int Code { get; set; }
            public string Description { get; set; }
            public PaymentsNSPsEnum PaymentsNSP { get; }
            public POSProtocolType PosProtocolType { get; }
            public int? ExpectedCodeForSignature { get; }
            public int? TestedCodeForSignature { get; }
            public string TextEncoding { get; set; }
            public string Values { get; set; }

            /// <summary>
            /// Assigns the signature encoding and clear-text values together.
            /// </summary>
            internal void Set(string encoding, string values)
            {
                TextEncoding = encoding;
                Values = values;
            }

            /// <summary>
            /// Relies on lifted int? comparisons, where a null operand makes every comparison
            /// false, so a null or non-positive code never matches. An entry with expected code 4
            /// matches nspCode 4, but not null or 0.
            /// </summary>
            internal bool IsExpectedCodeForSignature(int? nspCode)
            {
                return nspCode > 0 && ExpectedCodeForSignature > 0 && nspCode == ExpectedCodeForSignature;
            }

            /// <summary>
            /// Entries with no tested code, such as all the TCP-socket rows, never match a hack
            /// code here.
            /// </summary>
            internal bool IsTestedCodeForSignature(int? nspCode)
            {
                return nspCode > 0 && TestedCodeForSignature > 0 && nspCode == TestedCodeForSignature;
            }
        }

    }
}

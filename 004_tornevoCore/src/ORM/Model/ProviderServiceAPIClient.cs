/*
 * Sends invoices to a myDATA provider service over HTTP, asks it for POS payment signatures and
 * searches its stored sends. Each request method builds a provider result object and gets a token
 * and base URL from it through GetUserTokenId. It wraps the token as a bearer authorization and
 * posts JSON to a path under that base URL. Errors travel in the result objects: each step merges
 * its outcome, and the method returns early once the result is no longer Finished. Login also
 * stores the credentials and endpoint in the shared Configuration.
 */
using Amazon.Lambda.APIGatewayEvents;
using IO.Swagger.Model;
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.mydata;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.Aws;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.ORM.Model.POS;
using tornevo.Core.ProviderService;
using tornevo.Core.ProviderService.DynamoDB;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using Newtonsoft.Json;
using System.Net;
using System.Text.RegularExpressions;
using Tlk.API.Licensing;

namespace tornevo.Core.ORM.Model
{
    public class ProviderServiceAPIClient : ProviderInvoicingClient
    {
        /// <summary>
        /// Provider description built once per process and passed to the base constructor of every
        /// instance.
        /// </summary>
        static private ORM.Model.myDATA.ProviderAttribute Info = MyDATAProviders.Provider_Welnevex.ToProvider();
        public string BearerId { get; }
        
        /// <summary>
        /// Request logging is on unless the caller passes false. The JSON settings are shared by
        /// the result objects this client creates.
        /// </summary>
        public ProviderServiceAPIClient(bool? logRequests = null) : base(Info)
        {
            this.JsonSettings = new JsonSettings()
            ;
            this.Logrequests = logRequests ?? true;
        }

        /// <summary>
        /// Builds the provider's own invoice model from the ORM invoice without sending it. The
        /// send method falls back to Archive when the invoice cannot decide one.
        /// </summary>
        public override Task<Result<T>> CreateInvoiceInput<T>(Invoice invorm, AadeBookInvoiceType invdoc, PublishTypeEnum publishType)
        {
            var sendMethod = invorm.DecideSendMethod() ?? NotifySendMethod.Archive;

            // Payment suspension is passed only when the header flag is exactly true, so a missing
            // document, header or flag counts as false.
            var inv = IO.Swagger.Model.Utils.CreateProviderDocument(invorm, null, sendMethod, TransmissionTypes.IssueInvoice, InvRequestKind.myDATAtornevo_SendInvoices, invdoc?.invoiceHeader?.vatPaymentSuspension == true);

            // A missing document or payment list gives an empty list rather than null.
            inv.paymentMethods = invdoc?.paymentMethods?.SelectToList(x => new PaymentMethod(x)) ?? new List<PaymentMethod>();

            inv.publishType = publishType;

            var req = new Result<IO.Swagger.Model.Invoice>
            {
                Object = inv
            };

            return Task.FromResult(req.To<T>());
        }

        public Tlk.API.Licensing.EndpointInfo GetEndpointInfo(ServiceKindEnum kind, StageEnum? stage = null)
        {
            // With no stage given, the testing endpoint is chosen when
            // Configuration.APIClientTestingEndpoint is set, and production otherwise.
            return ProviderDeploymentInfo.GetEndpoint(kind, null, stage ?? (Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production));
        }
       
        public override async Task<TResult> Login<TResult, TRes>()
        {
            ProviderCredentials creds = default;
            // Login forces a fresh token, while the other calls ask GetUserTokenId(false).
            bool forceLogin = true;

            ProviderAPIInvoicesResult res_provserv_login = new ProviderAPIInvoicesResult(null, JsonSettings);

            var res_cred = res_provserv_login.GetCredentials();
            
            var res_tokenid = await res_provserv_login.GetUserTokenId(forceLogin);
            // Credentials and endpoint go into the shared configuration only when both the
            // credential lookup and the token lookup finished with an object. Otherwise nothing is
            // stored, and the token result is still returned.
            if (res_cred.Finished && (creds = res_cred.Object) != null && res_tokenid.Finished && res_tokenid.Object != null)
            {
                this.EndpointInfo = GetEndpointInfo(ServiceKindEnum.API);
                Configuration.AppCredentialsStore.Set(creds);
                Configuration.APIClient.SetCredentials(creds);
                Configuration.APIClient.SetEndPointInfo(this.EndpointInfo);
            }

            // The as cast yields null when TResult is not the token result's type.
            return res_tokenid as TResult;
        }
        /// <summary>
        /// Collects every stored send whose MyDataUid equals the invoice's, from one or two tables,
        /// into one ProviderSave array.
        /// </summary>
        public override async Task<MyDataResult<Tres>> SearchInvoiceProviderOne<Tres>(InvRequestStatus status, ObstructionCauseEnum failedCause, Invoice invorm)
        {
            
            InvRequestKind requestKind = InvRequestKind.myDATAtornevo_SearchInvoices;

            // Create result
            var r = new ProviderAPIInvoicesResult(requestKind, JsonSettings);

            var inv_results = new List<ProviderSave>();

            // Sets the process-wide TLS protocol to 1.2 before any request; the other request
            // methods do the same.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var res_tokenid = await r.GetUserTokenId(false);
            if (!r.CheckAndMerge(res_tokenid).Finished)
                return r as MyDataResult<Tres>;

            
            var myDataUid = invorm.UidmyData;
            // Without a myDATA uid there is nothing to match, so the search stops with an error
            // before any request is made.
            if (myDataUid == null)
            {
                r.AddError("Invoice UID is null");
                return r as MyDataResult<Tres>;
            }
            string baseurl = res_tokenid.Object.Baseurl;
            string tokenid = res_tokenid.Object.Token;
           
            var auth = new RequestAuthorizationBearer(tokenid, AuthorizationTypes.AmxCredentialsToken);
           
            JsonSettings jsonsettings = JsonUtils.GetSettings(false, new JsonResolverSettings(false, false, true, "yyyy-MM-ddTHH:mm:ssZ"), PreserveReferencesHandling.None, NullValueHandling.Ignore);

            var table = DynamoDBTables.GetTable_Send();
            var tablenames = new List<(string,string)> { (table.Name, table.Index_MyDataUid_Timestamp.Name) };
            
            // The send table is always searched through its MyDataUid and timestamp index. The
            // failed-send table is added, with no index, only for a failed status with the IARP
            // provider cause.
            if (status == InvRequestStatus.Failed && failedCause == ObstructionCauseEnum.Failure_Provider_IARP)
                tablenames.Add((DynamoDBTables.GetTable_SendFailed().Name, null));
            
            foreach (var tablename in tablenames)
            {
                var conditions = new CondsList(new Conds(new Cond("MyDataUid", Enums.MatchOp.Equals, myDataUid)));
                var req_data = new InvoiceSearchRequest(conditions, tablename.Item1, tablename.Item2);
                var request = new RequestDetailsAPI<InvoiceSearchRequest>(baseurl + "search-invoices", HttpMethods.POST, auth, req_data, null);

                var res_send = await ProviderWebRequest.Execute<InvoiceSearchRequest, ProviderSave[]>(request);
                // A missing response array becomes an empty one, so AddRange below never gets
                // null.
                res_send.Object = res_send.Object ?? new ProviderSave[0];
                r.MergeItems(res_send);
                // The first table whose search fails ends the method, and results from earlier
                // tables are not set as the object.
                if (!r.Finished)
                    return r as MyDataResult<Tres>;

                inv_results.AddRange(res_send.Object);
            }

            if (!r.Finished)
                return r as MyDataResult<Tres>;

            r.Object = inv_results.ToArray();
            return r as MyDataResult<Tres>;
        }



        /// <summary>
        /// Asks the provider to create a POS payment signature for a swagger invoice and turns the
        /// first returned signature into a payment token.
        /// </summary>
        public override async Task<Result<ISignPaymentData>> RequestSignature<TRequest>(TRequest request, IPOSTerminal posTerminal)
        {
            var r = new Result<ISignPaymentData>();

            if (request is not IO.Swagger.Model.Invoice inv_prov)
            {
                r.AddError("Invalid invoice type for ProviderService signature request");
                return r;
            }
            // The transmission type tells the provider which operation is requested;
            // SendInvoiceInner sets IssueInvoice instead.
            inv_prov.TransmissionType = TransmissionTypes.CreateProviderSign;

            var nsp = (posTerminal as IPOSTerminal<tornevo.Core.ORM.Enums.PaymentsNSPsEnum>)?.ProviderNSP;
            // Every payment line is treated as a POS payment at this terminal. The NSP is filled
            // only when the terminal exposes one through the generic interface.
            inv_prov.PaymentLines?.ForEach(p =>
            {
                p.PaymentType = PaymentMethodTypesEnum.PAYMENT_TYPE_POS;
                p.TerminalId = posTerminal.TerminalId;
                if (nsp != null) p.PaymentNSP = nsp.Value.ToString();
            });

            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
         
            InvRequestKind requestKind = InvRequestKind.myDATAtornevo_ProviderSignature;

            // Create provider result
            var provServResult = new ProviderAPIInvoicesResult(requestKind, JsonSettings);

            var res_tokenid = await provServResult.GetUserTokenId(false);
            if (!provServResult.CheckAndMerge(res_tokenid).Finished)
            {
                // Token errors are copied into the returned result, since provServResult itself is
                // not returned.
                r.MergeItems(provServResult);
                return r;
            }

            var auth = new RequestAuthorizationBearer(res_tokenid.Object.Token, AuthorizationTypes.AmxCredentialsToken);

            JsonSettings jsonsettings = JsonUtils.GetSettings(false, new JsonResolverSettings(false, false, true, "yyyy-MM-ddTHH:mm:ssZ"), PreserveReferencesHandling.None, NullValueHandling.Ignore);


            // The whole invoice is posted to request-payment under the base URL that came with the
            // token.
            var apiRequest = new RequestDetailsAPI<IO.Swagger.Model.Invoice>(res_tokenid.Object.Baseurl + "request-payment", HttpMethods.POST, auth, inv_prov, jsonsettings);

            Log.LogWebRequest(Logrequests, apiRequest);

            var res_send = await ProviderWebRequest.ExecuteProviderResultResponse<IO.Swagger.Model.Invoice>(requestKind, apiRequest);
            r.MergeItems(res_send);
            if (!r.Finished)
                return r;

            // Sets the signature foreign keys on the returned invoice before they are read below.
            res_send.Object.SetPaymentSignaturesFK();

            // Only the first signature is used. A response with none gives an error and no object.
            var paySign = res_send.Object.GetPaymentSignaturesFK()?.FirstOrDefault();
            if (paySign == null)
            {
                r.AddError("No payment signature in provider response");
                return r;
            }

            PaymentToken paymentToken = new PaymentToken(API.External.ProvidersInvoicingEnum.WelneVex, paySign.Signature, paySign.SignatureClearText, paySign.CreationTimestamp.DateTime, paySign.PaymentAmount);
            var response = new ProviderServicePaymentResponse
            {
                Uid = res_send.Object.MyDataUid,
                PaymentToken = paymentToken
            };

            // Takes the response with its uid and token already set, plus the terminal id.
            response.ProviderSignatureData = inv_prov.GetProviderSignatureData(response, posTerminal.TerminalId);
            r.Object = response;
            return r;
        }

        /// <summary>
        /// Sends a swagger invoice to the provider's send path and returns the outcome as a
        /// ProviderServiceResultResponse cast to T. The default is returned for any other input,
        /// for a failed token lookup, or when T does not match that type.
        /// </summary>
        public override async Task<T> SendInvoiceInner<T>(InvoiceExternalBase inv_source, string externalSystemId, PublishTypeEnum? publishType, string templateId = null)
        {
            if (inv_source is not IO.Swagger.Model.Invoice inv_prov) return default(T);

            inv_prov.TransmissionType = TransmissionTypes.IssueInvoice;

            // A null list of lines gives zero iterations, and a null list of methods makes the
            // first iteration stop.
            var posPayMethods = inv_prov.paymentMethods?.Where(x => x.IsPOSPayment(false)).ToList();
            var posPayLines = inv_prov.PaymentLines?.Where(p => p.PaymentType == PaymentMethodTypesEnum.PAYMENT_TYPE_POS).ToList();
            // Match the POS payment methods with their corresponding payment lines in the same order
            for (int i = 0; i < (posPayLines?.Count ?? 0); i++)
            {
                var pm = posPayMethods?.ElementAtOrDefault(i) ?? posPayMethods?.FirstOrDefault();
                if (pm == null)
                    break;
                posPayLines[i].TransactionId = pm.transactionId;
                posPayLines[i].Signature = pm.signature;
                posPayLines[i].TerminalId = pm.terminalId;
            }

            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            InvRequestKind requestKind = InvRequestKind.myDATAtornevo_SendInvoices;

            // Create provider result
            var provServResult = new ProviderAPIInvoicesResult(requestKind, JsonSettings);

            var res_tokenid = await provServResult.GetUserTokenId(false);
            // On a token failure the errors stay in provServResult, and the caller gets
            // default(T).
            if (!provServResult.CheckAndMerge(res_tokenid).Finished)
                return default(T);


            var auth = new RequestAuthorizationBearer(res_tokenid.Object.Token, AuthorizationTypes.AmxCredentialsToken);

            JsonSettings jsonsettings = JsonUtils.GetSettings(false, new JsonResolverSettings(false, false, true, "yyyy-MM-ddTHH:mm:ssZ"), PreserveReferencesHandling.None, NullValueHandling.Ignore);


            var apiRequest = new RequestDetailsAPI<IO.Swagger.Model.Invoice>(res_tokenid.Object.Baseurl + "send", HttpMethods.POST, auth, inv_prov, jsonsettings);

            Log.LogWebRequest(Logrequests, apiRequest);

            var res_send = await ProviderWebRequest.ExecuteProviderResultResponse<IO.Swagger.Model.Invoice>(requestKind, apiRequest);
            // The request document and signature keys are attached only when the provider returned
            // an invoice.
            if (res_send.Object != null)
            {
                res_send.Object.SetProviderRequestDoc(requestKind, inv_prov);
                res_send.Object.SetPaymentSignaturesFK();
            }                

            var r = new ProviderServiceResultResponse();
            r.MergeItems(res_send);
            // Errors and messages are always merged, but the invoice object is passed on only for
            // a finished send.
            if(res_send.Finished)
                r.Object = res_send.Object;

            return r as T;
        }

        /// <summary>
        /// One provider invoice is sent as SendInvoiceInner sends it; any other request gives null.
        /// </summary>
        public override async Task<TResult> SendInvoice<TResult, TRes, TRequest>(TRequest request)
        {
            if (request is not InvoiceExternalBase inv_source) return null;
            return await SendInvoiceInner<TResult>(inv_source, null, null);
        }

        /// <summary>
        /// Every call of this client takes its own token (GetUserTokenId), so the common hook has
        /// nothing to add: it hands back the given result, or an empty one before the request.
        /// </summary>
        public override Task<Result> Common<TRequest>(RequestDetailsAPI<TRequest> req, Result result)
        {
            return Task.FromResult(result ?? new Result());
        }
    }
}

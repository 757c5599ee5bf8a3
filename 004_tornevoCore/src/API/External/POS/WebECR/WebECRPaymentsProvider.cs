/*
 * Connects the POS layer to the WebECR payment service for a chosen network service provider
 * (NSP). Two static maps turn an NSP into an endpoint key, one for the testing stage and one for
 * production, and Configuration.APIClientTestingEndpoint chooses between them. GetFromNSP reads
 * them, and the key ties an NSP to a pair of authentication and API endpoints in the Endpoints
 * table. Login builds stage-specific credentials from GetCredentials, lets a
 * WebECRTransactionManager fetch a token, and stores the token as API credentials on this
 * provider. A file-set override, HARDCODED_TESTING_SINGLE_NSP, can force one NSP through
 * DefaultPaymentNSP and GetFromNSP; HandleHardCodedDevices loads that override or writes a
 * template file.
 */
using Amazon.Util;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External.POS.WebECR.API;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Provider;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;
using System.Data.SqlTypes;
using System.Drawing.Printing;
using Tlk.API.Licensing;

namespace tornevo.Core.API.External.POS.WebECR
{
    using tornevo.Core.API.External.POS.WebECR.Model;
    using tornevo.Core.API.POS;
    using tornevo.Core.ORM.Enums;

    #region WebECR
    public class WebECRPaymentsProvider:PaymentsProviderBase
    {


        /// <summary>
        /// When non-null, this value replaces the NSP argument in every GetFromNSP lookup and
        /// becomes the value of DefaultPaymentNSP. DefaultPaymentNSP is computed on each read, so
        /// setting this later still changes it. HandleHardCodedDevices sets it from a file.
        /// </summary>
        public static PaymentsNSPsEnum? HARDCODED_TESTING_SINGLE_NSP = null;

        // This is default
        public static PaymentsNSPsEnum DefaultPaymentNSP => HARDCODED_TESTING_SINGLE_NSP ?? PaymentsNSPsEnum.MellonTechnologies;

        public static POSAcquirersEnum DefaultAcquirer = POSAcquirersEnum.NBGPay;

        internal object loadTransaction;

        /// <summary>
        /// Production endpoint keys. Several NSPs share one key: PBT, JCC, AtticaBank,
        /// PancretanBank, MyPOSTechnologies and ToraDirect all map to "gbl", so they all reach the
        /// gbl endpoints. The values match the key column of the production entries in Endpoints.
        /// </summary>
        static Dictionary<PaymentsNSPsEnum, string> EndpointsNSPKeys = new()
        {

             {PaymentsNSPsEnum.PBT,"gbl"},
                {PaymentsNSPsEnum.JCC,"gbl"},
                {PaymentsNSPsEnum.AtticaBank,"gbl"},
                {PaymentsNSPsEnum.PancretanBank,"gbl"},
                {PaymentsNSPsEnum.MyPOSTechnologies,"gbl"},
                {PaymentsNSPsEnum.ToraDirect,"gbl"},

                {PaymentsNSPsEnum.Worldline,"wl"},
                {PaymentsNSPsEnum.Cardlink,"wl"}, // wl.mreceipts

                        {PaymentsNSPsEnum.NexiGreece,"nexi"},// nexi.mreceipts
                         {PaymentsNSPsEnum.NexiFintechIQ,"nexifintechiq"},

                {PaymentsNSPsEnum.MellonTechnologies, "www"},

                 {PaymentsNSPsEnum.Epay, "epay"}
            };
        /// <summary>
        /// Testing-stage keys. Most NSPs map to null, which matches the shared uat sandbox entries
        /// registered with a null key. Only NexiFintechIQ and Epay map to their own sandbox
        /// endpoints.
        /// </summary>
        static Dictionary<PaymentsNSPsEnum, string> EndpointsNSP_Testing = new()
        {
            {PaymentsNSPsEnum.PBT,null},
                {PaymentsNSPsEnum.JCC,null},
                {PaymentsNSPsEnum.AtticaBank,null },
                {PaymentsNSPsEnum.PancretanBank,null},
                {PaymentsNSPsEnum.MyPOSTechnologies,null},
                {PaymentsNSPsEnum.ToraDirect,null},
                {PaymentsNSPsEnum.Worldline,null},
                {PaymentsNSPsEnum.Cardlink,null},
                {PaymentsNSPsEnum.NexiGreece,null},
                {PaymentsNSPsEnum.NexiFintechIQ,"nexifintechiq"},
                 {PaymentsNSPsEnum.MellonTechnologies, null },
                 {PaymentsNSPsEnum.Epay, "epay" },
            };
        /// <summary>
        /// Example: GetFromNSP(Cardlink) gives "wl" in production and null in testing. An NSP
        /// missing from the chosen map gives null. When the override is set, however, the map is
        /// indexed directly, so an override value absent from the map throws KeyNotFoundException.
        /// </summary>
        public static string GetFromNSP(PaymentsNSPsEnum nsp)
        {
            var EndpointsKeys = Configuration.APIClientTestingEndpoint ? EndpointsNSP_Testing : EndpointsNSPKeys;
            if (HARDCODED_TESTING_SINGLE_NSP is not null)
                return EndpointsKeys[(PaymentsNSPsEnum)HARDCODED_TESTING_SINGLE_NSP];
            else if (!EndpointsKeys.ContainsKey(nsp))
                return null;
            else
                return EndpointsKeys[nsp];
        }

        /// <summary>
        /// Each group pairs an APIAuthentication entry (token calls) with an API entry (v2.1 or v1
        /// base) under one key. The keys are the values GetFromNSP returns, so that lookup decides
        /// which URL pair an NSP uses in each stage. The static maps are initialized before any
        /// instance exists, so indexing them in this initializer is valid.
        /// </summary>
        public override PosProviderDeploymentInfo Endpoints { get; } = new PosProviderDeploymentInfo(
                new EndpointInfo[]
                {
                        // Sandbox
                        new EndpointInfo("https://uat.mreceipts.com/api/",ServiceKindEnum.APIAuthentication,StageEnum.Testing,null),
                        new EndpointInfo("https://uat.mreceipts.com/api/v2.1/",ServiceKindEnum.API,StageEnum.Testing,null),

                        // ePay
                        new EndpointInfo("https://webecr-test.epayworldwide.com/",ServiceKindEnum.APIAuthentication,StageEnum.Testing,EndpointsNSP_Testing[PaymentsNSPsEnum.Epay]),
                        new EndpointInfo("https://webecr-test.epayworldwide.com/",ServiceKindEnum.API,StageEnum.Testing,EndpointsNSP_Testing[PaymentsNSPsEnum.Epay]),

                        // Nexi FintechIQ
                        new EndpointInfo("https://ecr-sandbox.prd.api-fintechiq.com/v1/",ServiceKindEnum.APIAuthentication,StageEnum.Testing,EndpointsNSP_Testing[PaymentsNSPsEnum.NexiFintechIQ]),
                        new EndpointInfo("https://ecr-sandbox.prd.api-fintechiq.com/v1/",ServiceKindEnum.API,StageEnum.Testing,EndpointsNSP_Testing[PaymentsNSPsEnum.NexiFintechIQ]),

                    // Production
                    new ProductionAPIAuth("https://www.mreceipts.com/api/","www"),
                    new ProductionAPI("https://www.mreceipts.com/api/v2.1/","www"),

                    new ProductionAPIAuth("https://wl.mreceipts.com/api/","wl"),
                    new ProductionAPI("https://wl.mreceipts.com/api/v2.1/","wl"),
                    
                    new ProductionAPIAuth("https://nexi.mreceipts.com/api/",EndpointsNSPKeys[PaymentsNSPsEnum.NexiGreece]),
                    new ProductionAPI("https://nexi.mreceipts.com/api/v2.1/",EndpointsNSPKeys[PaymentsNSPsEnum.NexiGreece]),

                    new ProductionAPIAuth("https://ecr.prd.api-fintechiq.com/v1/", EndpointsNSPKeys[PaymentsNSPsEnum.NexiFintechIQ]),
                    new ProductionAPI("https://ecr.prd.api-fintechiq.com/v1/", EndpointsNSPKeys[PaymentsNSPsEnum.NexiFintechIQ]),

                    new ProductionAPIAuth("https://gbl.mreceipts.com/api/","gbl"),
                    new ProductionAPI("https://gbl.mreceipts.com/api/v2.1/","gbl"),

                    new ProductionAPIAuth("https://gbl.mreceipts.com/api/","gbl"),
                    new ProductionAPI("https://gbl.mreceipts.com/api/v2.1/","gbl"),

                    // ePay
                    new ProductionAPIAuth("https://webecr.epayworldwide.com:11007/",EndpointsNSPKeys[PaymentsNSPsEnum.Epay]),
                    new ProductionAPI("https://webecr.epayworldwide.com:11007/",EndpointsNSPKeys[PaymentsNSPsEnum.Epay])
                }
            );

        /// <summary>
        /// Starts as DefaultPaymentNSP. The main constructor overwrites it with the supplied NSP;
        /// the parameterless constructor keeps the default and creates no ApiService.
        /// </summary>
        public override PaymentsNSPsEnum ProviderNSP { get; } = DefaultPaymentNSP;



        public WebECRPaymentsProvider(IPosContext posContext, string name, PaymentsNSPsEnum? nsp = null)
        {
            ProviderNSP = nsp ?? DefaultPaymentNSP;

            // name is the endpoint key that WebECRTransactionManager obtains from GetFromNSP, and
            // posContext.APIStage selects testing or production.
            this.ApiService = new WebECRApiService(posContext, Endpoints, posContext.APIStage, name);
        }

        public WebECRPaymentsProvider()
        {
        }




        /// <summary>
        ///  
        /// if demo
        ///     test login
        ///      
        ///      
        /// else 
        ///     prod login 
        /// 
        /// </summary>
        /// <param name="credsAuth">The credentials authentication</param>
        /// <returns></returns>
        public override async Task<PosResult<T>> Login<T>(T credsAuth)
        {
            PosResult<T> r = new();

            PaymentsNSPsEnum? paymentsnsp = null;
            // Only PaymentsProviderCredentials carry an NSP; any other credentials object leaves
            // paymentsnsp null.
            if (credsAuth is PaymentsProviderCredentials paycreds)
                paymentsnsp = paycreds.Provider;

            // The stage follows the global testing switch, not the stage stored in the incoming
            // credentials.
            var isProld = !Configuration.APIClientTestingEndpoint;

            (string username, string password) creds = GetCredentials(paymentsnsp);
            var stage = isProld ? StageEnum.Production : StageEnum.Testing;
            string[] friendlyname = { paymentsnsp?.ToString(), creds.username };
            // The caller's credentials are replaced by authentication-kind credentials built from
            // GetCredentials, so only the NSP is taken from the original object. The friendly name
            // joins the NSP name and the username with "_".
            credsAuth = new PaymentsProviderCredentials(paymentsnsp.Value,
                friendlyname.ToText("_"),
                creds.username,
                creds.password,
                stage,
                ServiceKindEnum.APIAuthentication) as T;
            PosContext context = new((AppCredentials)credsAuth);

            // A fresh manager builds its own WebECRPaymentsProvider and ApiService. The token
            // request below goes through that service, not through this instance's ApiService.
            WebECRTransactionManager manager = new WebECRTransactionManager(context, null, paymentsnsp);
            manager.SetCredentials(credsAuth, null);


            var apiclient = manager.PaymentsProvider.ApiService;

            if (apiclient.EndpointAccountAPI == null)
                ApiService.EnsureEndPoints(paymentsnsp ?? manager.PaymentProviderNSP);

            // A manager that already has active credentials is reported as an internal error, and
            // no token is requested.
            if (manager.HasActiveCredentials)
            {
                r.AddError($"Manager for {paymentsnsp.ToString()} has already active credentials", null, null, null, 0, null, null,
                    MessageVisibility.Internal);
                return r;
            }



            var res_token = await apiclient.GetTokenAsync(manager.PaymentProviderNSP);

            // On failure the errors are already in r; they are logged together with this
            // provider's NSP.
            if (r.Check(res_token).HasErrors)
            {
                Log.WriteResult(r, $"{ProviderNSP} Login, after GetTokenAsync");
                return r;
            }

            // The token is converted to a credentials token and wrapped as API-kind credentials,
            // keeping the name, user id and stage of the authentication credentials.
            // SetCredentials stores them on this provider. A response of any other type returns r
            // with no object.
            if (res_token.Object is WebECRTokenResponse tokenResponse)
            {
                ProviderCredentials cred = new(
                    credsAuth.Name,
                    credsAuth.UserId,
                    tokenResponse.As().ToCredentialsToken(),
                    credsAuth.Stage,
                    ServiceKindEnum.API);




                Log.WriteLine("");
                SetCredentials(cred);

                r.Object = cred as T;
            }




            return r;
        }





      /// <summary>
      /// Reads the override NSP from the file at WebECRApiService.webecr_hardcoded, or creates that
      /// file as a template when it does not exist. Every exception is logged and swallowed, so the
      /// caller continues with no override.
      /// </summary>
      public static void HandleHardCodedDevices()
        {
 



            try
            {

                var fileHardcoded = WebECRApiService.webecr_hardcoded;
                if(fileHardcoded is not null)
                {

                    if (File.Exists(fileHardcoded))
                    {
                        var lines = File.ReadLines(fileHardcoded);
                        string line; 
                        // Only the first line for which StartsWithComments() is not null is tried.
                        // If Enum.TryParse rejects that line, no other line is tried and the
                        // override stays unset. TryParse also accepts a numeric value string.
                        if (lines is not null && lines.ToList().Count > 0 &&
                            (line = lines.FirstOrDefault(x => x.StartsWithComments() is not null)) is not null)
                        {
                            PaymentsNSPsEnum parsed;
                            if (Enum.TryParse<PaymentsNSPsEnum>(line, out parsed))
                            {
                                HARDCODED_TESTING_SINGLE_NSP = parsed;
                                Log.WriteLine($"Hardcoded nsp `{parsed.ToString()}` enabled from" +
                                    $"file {fileHardcoded}");
                            }
                        }

                    }
                    else
                    {
                        // The template is a header line followed by one "# Name" line per NSP, for
                        // example "# Cardlink". While the "# " prefix is kept, a line is not a
                        // valid enum name.
                        string lines = new string[] {
                             "## Hardcoded NSP (uncomment one line to enable):",
                                 new PaymentsNSPsEnum[]
                            {
                                PaymentsNSPsEnum.MellonTechnologies,
                                PaymentsNSPsEnum.Cardlink,
                                PaymentsNSPsEnum.NexiGreece,
                                PaymentsNSPsEnum.NexiFintechIQ,
                                PaymentsNSPsEnum.PBT,
                                PaymentsNSPsEnum.JCC,
                                PaymentsNSPsEnum.AtticaBank,
                                PaymentsNSPsEnum.PancretanBank,
                                PaymentsNSPsEnum.MyPOSTechnologies,
                                PaymentsNSPsEnum.ToraDirect,
                                PaymentsNSPsEnum.Epay
                            }
                            .Select(x => $"# {x}").ToTextLines()
                                                }.ToTextLines();
                        File.WriteAllText(WebECRApiService.webecr_hardcoded, lines);
                    }
             }
            }catch(Exception ex)
            {
                Log.Exc(ex);

            }
        }
        #region Credentials

        //WebECR (MELLON)
        static string username_prod = "YOUR_WEBECR_USERNAME_PROD";
        static string password_prod = "YOUR_WEBECR_PASSWORD_PROD";
        static string username_test = "YOUR_WEBECR_USERNAME_TEST";
        static string password_test = "YOUR_WEBECR_PASSWORD_TEST";

        //NBG ePay
        static string epay_username_prod = "YOUR_EPAY_USERNAME_PROD";
        static string epay_password_prod = "YOUR_EPAY_PASSWORD_PROD";
        static string epay_username_test = "YOUR_EPAY_USERNAME_TEST";
        static string epay_password_test = "YOUR_EPAY_PASSWORD_TEST";

        // Nexi FintechIQ
        static string nexifintechiq_username_test = "YOUR_NEXIFINTECHIQ_USERNAME_TEST";
        static string nexifintechiq_password_test = "YOUR_NEXIFINTECHIQ_PASSWORD_TEST";
        static string nexifintechiq_username_prod = "YOUR_NEXIFINTECHIQ_USERNAME_PROD";
        static string nexifintechiq_password_prod = "YOUR_NEXIFINTECHIQ_PASSWORD_PROD";



        /// <summary>
        /// Epay and NexiFintechIQ have their own credential pairs; every other NSP, and a null NSP,
        /// uses the WebECR pair. The prod or test pair follows
        /// Configuration.APIClientTestingEndpoint; for example, Epay in testing gives
        /// (epay_username_test, epay_password_test).
        /// </summary>
        internal static (string username, string password) GetCredentials(PaymentsNSPsEnum? nsp)
        {
            var isProld = !Configuration.APIClientTestingEndpoint;

            if (nsp == PaymentsNSPsEnum.Epay)
                return isProld ? (epay_username_prod, epay_password_prod) : (epay_username_test, epay_password_test);
            else if (nsp == PaymentsNSPsEnum.NexiFintechIQ)
                return isProld ? (nexifintechiq_username_prod, nexifintechiq_password_prod) : (nexifintechiq_username_test, nexifintechiq_password_test);
            else
                return isProld ? (username_prod, password_prod) : (username_test, password_test);
        } 
        #endregion
    }
    #endregion

}

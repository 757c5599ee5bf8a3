/*
 * Drives test and tooling flows against the Parochos invoicing service. It builds an API client
 * for a stage, logs in to get a JWT, loads invoices from files or text, turns them into myDATA
 * book documents or provider documents, and runs a four-step synchronous card payment. The
 * constructor publishes a token-less client through Configuration.APIClient, and LoginToProvider
 * replaces it with a token-bearing one, so authenticated calls must come after a successful login.
 * The static helpers read and write shared state in Configuration and ObjectLists, so calling
 * PrepareInvoiceDocs before PrepareInvoiceORM or ExecuteSynchronousPayment matters. Test paths
 * give invoices a numeric code from DateUtils.Converter.FindIncreasedNumber and today's date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API.mydata;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.Tests;
using tornevo.External.API.Parochos;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ProviderService;
using Newtonsoft.Json;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.ORM;
using tornevo.Core.WebRequests;
using System.Security;
using tornevo.Core.ORM.Model.Logging;
using O = System.Object;
using System.ComponentModel.Design;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.External.Parochos;
using tornevo.Core.API.InvoiceCalculations;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.PersistentData;

namespace tornevo.Core.API.Utils
{
	/// <summary>
	/// Holds one invoicing client per instance and exposes static helpers that work on shared
	/// configuration instead of instance state.
	/// </summary>
	public class ERPHelper
	{
		/// <summary>
		/// Replaced on every GetApiClient call, so a reference taken before login keeps pointing at
		/// the earlier, token-less client.
		/// </summary>
		public ParochosInvoicingClient _apiClient;

		private StageEnum Stage { get; set; }
		/// <summary>
		/// Shared console from the test base, used to run and log each payment step.
		/// </summary>
		private static AnsiConsoleOut Out => Tests.TestBase.Out;
		/// <summary>
		/// Default settings for Deserialize when the caller passes none; dates are written in the
		/// given pattern with no time zone part.
		/// </summary>
		protected JsonSettings jSettings = JsonUtils.GetSettings(false, new JsonResolverSettings(false, false, true, "yyyy-MM-ddTHH:mm:ss", false, false));
		/// <summary>
		/// Stage is assigned before GetApiClient because the endpoint lookup depends on it; the
		/// empty token gives an unauthenticated client until LoginToProvider runs.
		/// </summary>
		public ERPHelper(StageEnum stage)
		{
			Stage = stage;
			GetApiClient("");
			Configuration.APIClient = _apiClient;
		}

		public bool logrequests { get; private set; }
		public Tlk.API.Licensing.EndpointInfo APIEndpoint { get; private set; }

		/// <summary>
		/// A null argument falls back to the instance settings, so callers only pass settings to
		/// override them.
		/// </summary>
		protected Result<K> Deserialize<K>(string json, JsonSettings jSettings = null)
		{
			return JsonUtils.Deserialize<K>(json, jSettings ?? this.jSettings);
		}

		/// <summary>
		/// Looks up the stage's API endpoint through ParochosDeploymentInfo, builds a new client
		/// for that URL with the given token, and attaches JWT credentials carrying the same token.
		/// </summary>
		private void GetApiClient(string TokenId)
		{
			Tlk.API.Licensing.EndpointInfo info = null;
			if (APIEndpoint == null)
			{
				info = ParochosDeploymentInfo.GetEndpoint(ServiceKindEnum.API, Stage);
			}

			_apiClient = new ParochosInvoicingClient(info.Url, TokenId, false);
			_apiClient.EndpointInfo = info;

			Tlk.API.Licensing.AppCredentials creds = new();
			creds.SetToken(TokenId, null, AuthorizationTypes.JWT);
			_apiClient.SetCredentials(creds);
		}
		/// <summary>
		/// Logs in with the subscription key and password taken from the stored secret, saves the
		/// returned JWT in credsStore, and rebuilds the shared client with that token.
		/// </summary>
		public async Task<Result<ProviderCredentials>> LoginToProvider(ParochosCredentials credsAuth, global::Tlk.API.Licensing.AppCredentialsStore credsStore)
		{
			Result<ProviderCredentials> result = new();
			string secret = credsAuth.GetSecretKey();
			if (string.IsNullOrEmpty(secret))
			{
				result.AddError("Secret key not found");
				return result;
			}

			Log.WriteLine("Provider secret loaded", true);

			// The secret must hold exactly two space-separated parts, key then password; for
			// example "k1 p1" gives key "k1" and password "p1", while "k1" or "k1 p1 x" is
			// rejected.
			string[] secretPair = secret.Split(' ');
			if (secretPair.Length != 2)
			{
				result.AddError("Invalid secret key format");
				return result;
			}
			string key = secretPair[0];
			string password = secretPair.Length > 1 ? secretPair[1] : "";

			LoginRequest loginRequest = new()
			{
				subscriptionKey = key,
				Email = credsAuth.UserId,
				password = password,
			};
			// Only the email is logged; the key and password are masked.
			Log.WriteLine(new string[] { loginRequest.Email, "***", "***" }.ToText(" / "), true);
			ParochosResult<tornevo.External.API.Parochos.LoginResponse> res_exec = await _apiClient.Login(loginRequest);
			result.Merge(res_exec);
			tornevo.External.API.Parochos.LoginResponse loginResponse = res_exec.Object;
			// Success needs both a finished result and a response object; otherwise the errors
			// gathered from the login call are shown.
			if (result.Finished && loginResponse != null)
			{
				// The new credentials keep the user id but no secret, only the returned token and
				// its expiry.
				ParochosCredentials creds = new ParochosCredentials(credsAuth.UserId, "");
				creds.SetToken(loginResponse.Jwt, loginResponse.JwtExpiration, AuthorizationTypes.JWT);
				result.Object = creds;

				credsStore.Add(creds, true, true);

				// The base URL returned by login becomes the API endpoint of the current client
				// before that client is rebuilt.
				string baseurl = loginResponse.Url1;
				Tlk.API.Licensing.EndpointInfo endpoint = ParochosDeploymentInfo.SetEndpoint(baseurl, ServiceKindEnum.API);
				_apiClient.SetEndPointInfo(endpoint);

				// Recreate the integration api client with the proper token
				GetApiClient(creds.Token.Token);
				// Republished so static helpers that read Configuration.APIClient use the
				// authenticated client.
				Configuration.APIClient = _apiClient;
			}
			else
				result.CheckAndShow(false);

			return result;
		}

		/// <summary>
		/// Reads a file and builds an InvoiceDoc, either straight from Parochos JSON or by
		/// converting an ERP invoice; for any other source type it returns a result with no object
		/// and no error.
		/// </summary>
		public async Task<Result<InvoiceDoc>> PrepareInvoiceSource(string filename, string ownerafm, bool TestEnabled, PublishTypeEnum? PublishType, InvoiceDataSourceType InvoiceSourceType)
		{
			Result<InvoiceDoc> result = new();

			string InvoiceData = File.ReadAllText(filename);

            long updInvoiceAA = 0;
            DateTime? updInvoiceDate = null;
            // In test mode the code is the digits of an increasing value, for example "A12-34"
            // becomes 1234. If parsing fails the code stays 0, and the aa check below then leaves
            // the file's number unchanged.
            if (TestEnabled)
            {
                string updateUniqueId = DateUtils.Converter.FindIncreasedNumber();
                updateUniqueId = TextUtils.RemoveNonNumericCharacters(updateUniqueId);
                long.TryParse(updateUniqueId, out updInvoiceAA);
                updInvoiceDate = Configuration.Now.Date;
            }
            InvoiceDoc invoice;
            if (InvoiceSourceType == InvoiceDataSourceType.Parochos)
            {
				// TESTING WITH DIRECT PAROCHOS DATA
				invoice = Deserialize<InvoiceDoc>(InvoiceData).Object;
				// The caller's publish type always overrides whatever the file contains.
				invoice.invoice.publishType = PublishType;
				if (updInvoiceAA > 0) 
					invoice.invoice.invoiceHeader.aa = updInvoiceAA;
                // Both the date and its string form are set so they cannot disagree.
                if (updInvoiceDate.HasValue)
                {
                    invoice.invoice.invoiceHeader.issueDate = updInvoiceDate.Value;
                    invoice.invoice.invoiceHeader.issueDateStr = updInvoiceDate.Value.ToDefaultString();
                }
                result.Object = invoice;
            }
            else if (InvoiceSourceType == InvoiceDataSourceType.ERP)
            {
				// ERP files use JsonUtils' default settings, not this instance's jSettings.
				Result<ProviderService.Invoice> res_invorm = Deserialize<ProviderService.Invoice>(InvoiceData, JsonUtils.GetSettings());
				ProviderService.Invoice invorm = res_invorm.Object;
				if (invorm == null)
				{
					result.AddError("Invoice source data cannot be used to create object of type " + InvoiceSourceType.ToString());
					return result;
                }

                if (updInvoiceAA > 0)
					invorm.InternalCode = updInvoiceAA.ToString();
                if (updInvoiceDate.HasValue)
                    invorm.Date = updInvoiceDate.Value;
				// The file's owner is discarded in favour of a fixed party with code 1.
				invorm.Owner = new ()
				{
					Code = 1, Visible = true, VatNumber = "000000000"
                };
                invorm.Customer.LoadCountry();

				Result res_invoiceprep = ProviderService.ProviderInvoiceUtils.Prepare(invorm, default, InvoiceCalculationsUse.ApplyIfNoError);

                // Query logging is on only around the conversion, so its database queries are
                // logged and later ones are not.
                Configuration.SetLogQueries(true);
                // PublishType must have a value here; a null causes Value to throw.
                Result<InvoiceSource> res_invsource = await InvoiceConverter.CreateInvoiceSource(PublishType.Value, invorm);
                Configuration.SetLogQueries(false);
                result.Merge(res_invsource);

                invoice = new()
				{
					invoice = res_invsource.Object
				};
				invoice.invoice.publishType = PublishType;
				result.Object = invoice;
            }

			return result;
		}

		/// <summary>
		/// Always returns the same transmission type, whatever the invoice.
		/// </summary>
		protected TransmissionType GetTransmissionType()
		{
			return TransmissionType.TransmitToTaxAuthorities;
		}

		/// <summary>
		/// Shared generator used to make random postal codes for test customers.
		/// </summary>
		static Random rnd = Crypto.random;

		/// <summary>
		/// Restore invoice from file
		/// </summary>
		public static ProviderService.Invoice GetInputInvoiceFromFile(string inputfile = null, bool updatedate = true, string invoice_aa = null, string mark = null)
		{
			// Without a path, reads input.json from the application's temp directory.
			inputfile = inputfile ?? Path.Combine(Configuration.app_temp_dir, "input.json");
			// Waits on the async read synchronously, blocking the calling thread.
			string contents = File.ReadAllTextAsync(inputfile).GetAwaiter().GetResult();

			return GetInputInvoiceFromFileContents(contents, updatedate, invoice_aa, mark);
		}

		/// <summary>
		/// Canonicalizes the text, throws if that reports errors, deserializes JSON or XML, then
		/// applies optional overrides; returns null when canonicalization does not finish with a
		/// body.
		/// </summary>
		public static ProviderService.Invoice GetInputInvoiceFromFileContents(string contents = null, bool updatedate = true, string invoice_aa = null, string mark = null)
		{
			Result<MessageTransformation> trans = TextUtils.CanonicalizeText(contents, true, null);
            if (trans.HasErrors)
				throw new Exception("Error parsing invoice content: " + trans.ErrorsToString);
			MessageTransformation body;
			if (trans.Finished && (body = trans.Object) != null)
            {
				ProviderService.Invoice invorm = null;
				if (body.Format == TextFormatEnum.JSON)
					invorm = JsonConvert.DeserializeObject<ProviderService.Invoice>(body.Message);
				else if (body.Format == TextFormatEnum.XML)
					invorm = XML.Deserialize<ProviderService.Invoice>(body.Message);

				if (updatedate)
				{
					// The date becomes the current configured time converted to local time,
					// replacing the date in the content.
					invorm.Date = Configuration.Now.ToLocalTime();
				}
				if (invoice_aa != null)
					invorm.InvoiceNumber = invoice_aa;
                // The same mark is copied to every payment line.
                if (mark != null)
					invorm.PaymentLines.ForEach(x => x.InvoiceMARK = mark);
				return invorm;
			}
			return null;
		}


		/// <summary>
		/// Builds a test customer from random sample person details, then sets the given VAT
		/// number, a Greek country and tax office, and a random postal code.
		/// </summary>
		public static async Task<ProviderService.Party> CreateCustomer(string afm)
		{
			
			Result<Party> r_dummy = await GetSamplePersonDetails<Party>();
			Party p = r_dummy.Object;
			p.VatNumber = afm;
			// Next(99999) yields 0 to 99998 with no zero padding, so 512 becomes "512".
			p.PostalCode = rnd.Next(99999).ToString();
			p.CountryISO3166_2 = CountryType.GR;
			p.CountryCode = 1;
            p.TaxAuthorityText = "DOY Athinwn";
			p.BranchId = 0;
			p.Email = "test.customer@mail.example";

			// Only the first element, the filled-in customer, is returned.
			Party[] p_ar = { p, new Party() { RetailCustomer = true, Email = "test.customer@mail.example" } };
			return p_ar[0];
		}

		/// <summary>
		/// Fetches random person data over HTTP with caching disabled and maps the named form
		/// fields of the JSON reply onto a new T.
		/// </summary>
		public static async Task<Result<T>> GetSamplePersonDetails<T>() where T : Individual, new()
		{
			Result<T> r = new();
			string url = "http://www.sampledata.example/dummydata/getdummydata.php";
			RequestDetails req = new RequestDetails(url, HttpMethods.GET);
			var cachecontrol = req.Header.GetCacheControl();
			cachecontrol.NoCache = true;
			cachecontrol.NoStore = true;
			var res = await GenericWebRequest.Execute(req);
			r.Merge(res);
			// The object is set only when the request finished and the body parsed into a
			// dictionary.
			if (r.Finished)
			{
				Dict<string> d = JsonConvert.DeserializeObject<Dict<string>>(res.Object);
				if (r.Finished && d != null)
				{
					r.Object = new()
					{
						FirstName = d["cust_firstnameTextEdit"],
						LastName = d["cust_lastnameTextEdit"],
						Address = d["cust_addressTextEdit"],
						Area = d["cust_areaTextEdit"],
						Phone1 = d["cust_phone1TextEdit"],
						Name = d["cust_nameTextEdit"]
					};
				}
			}
			return r;
		}

		/// <summary>
		/// Loads the invoice from text when invoicecontents is given, keeping its date; otherwise
		/// it loads from the file and sets the date to now. It then clears ObjectLists before
		/// preparing.
		/// </summary>
		public static Result<(ProviderService.Invoice, AadeBookInvoiceType)> PrepareInvoiceDocs(string invoiceFilename, string invoicecontents, bool makeUniqueForTest, InvoiceStatus? status)
		{
			Result<(ProviderService.Invoice, AadeBookInvoiceType)> res = new();

			ProviderService.Invoice invorm = null;

			if (invoicecontents != null)
				invorm = GetInputInvoiceFromFileContents(invoicecontents, false);
			else
				invorm = GetInputInvoiceFromFile(invoiceFilename, true);

			ObjectLists.ResetItems(); 
			
			return PrepareInvoiceDocs(invorm, makeUniqueForTest, status);

		}

		/// <summary>
		/// Optionally makes the invoice unique, sets the configured owner, runs myDATA preparation
		/// and invoice calculations, then builds the book invoice document for the Parochos
		/// provider.
		/// </summary>
		public static Result<(ProviderService.Invoice, AadeBookInvoiceType)> PrepareInvoiceDocs(ProviderService.Invoice invorm, bool makeUniqueForTest, InvoiceStatus? status)
		{
			Result<(ProviderService.Invoice, AadeBookInvoiceType)> res = new();
			if (invorm == null)
				res.AddError("Invoice data not found");
			else
			{
                if (makeUniqueForTest)
				{
                     long updInvoiceAA = 0;
					 string updateUniqueId = DateUtils.Converter.FindIncreasedNumber();
					 updateUniqueId = TextUtils.RemoveNonNumericCharacters(updateUniqueId);
					 long.TryParse(updateUniqueId, out updInvoiceAA);
					 invorm.InternalCode = updInvoiceAA.ToString();
					 invorm.Date = Configuration.Now.Date;
				}

                // Owner ends up null if options is missing or OwnerBase is not an Individual.
                invorm.Owner = Configuration.options?.OwnerBase as Individual;
				// PrepareForMydata runs before Prepare, and the country is loaded before Prepare
				// so calculations see the customer's country.
				invorm.PrepareForMydata();

				invorm.Customer.LoadCountry();
				// Stops early on preparation errors, before any document is built or voucher
				// extras are changed.
				if (res.Check(ProviderService.ProviderInvoiceUtils.Prepare(invorm, status, InvoiceCalculationsUse.ApplyIfNoError)).HasErrors)
					return res;

				InvoiceHeaderConfig headerConfig = new(false);
				InvoiceRowConfig rowConfig = new(true, 300);
				Result<AadeBookInvoiceType> res_invdoc = res.Check(API.Invoices.CreateAadeBookInvoiceType(invorm, headerConfig, rowConfig, MyDATAProviders.Provider_ParochosGR));
				if (res_invdoc.Finished)
					res.Object = (invorm, res_invdoc.Object);	
				// Voucher type extras for the invoice's voucher type are registered after the
				// build, whether or not the build succeeded, and replace what SetVoucherTypeExtras
				// held before.
				int vc = invorm.VoucherType;
				ObjectLists.SetVoucherTypeExtras(new() {
					new ()
					{
						Code = 1000,
						VoucherTypeCode = vc,
						TransmissionChannelValue = TransmissionChannelEnum.Provider.ToString(),
					}
				});
			}
			return res;
		}

        /// <summary>
        /// Null when the shared client is not a ProviderInvoicingClient.
        /// </summary>
        private static ProviderInvoicingClient APIClient => (Configuration.APIClient as ProviderInvoicingClient);

        /// <summary>
        /// Converts a book document back into an invoice, marks it as at the final flow step, and
        /// builds a provider document for archiving, carrying its myDATA mark and QR URL;
        /// exceptions become result errors.
        /// </summary>
        public static async Task<Result<IO.Swagger.Model.Invoice>> PrepareInvoiceORM(PublishTypeEnum publishType, AadeBookInvoiceType invdoc)
		{
			Result<IO.Swagger.Model.Invoice> res = new();
			if (invdoc == null)
				res.AddError("Invoice document data not found");
            else
			{
                Result<ProviderService.Invoice> resInvoiceORM = await ProviderInvoiceConverter.CreateInvoiceORM(invdoc, true);
                if (res.Check(resInvoiceORM).HasErrors)
                    return res;

                ProviderService.Invoice invorm = resInvoiceORM.Object;
                invorm.FlowStep = Configuration2.data.FinalStep;
				try
				{
					var resCreateProviderDoc = IO.Swagger.Model.Utils.CreateProviderDocument(invorm, invorm.Owner, NotifySendMethod.Archive, API.TransmissionTypes.RecreateDocs, InvRequestKind.myDATA_RequestDocsFormOthers, false);
					resCreateProviderDoc.InvoiceMark = invorm.MarkmyData;
					// The downloading URL is preferred and the QR code URL is used only when it is
					// null.
					resCreateProviderDoc.QrUrl = invdoc.downloadingInvoiceUrl ?? invdoc.qrCodeUrl;
					res.Object = resCreateProviderDoc;
				}
				catch (Exception x)
				{
					res.AddException("Error creating IO.Swagger.Model.Invoice", x);
					return res;
				}
			}
			return res;
		}

        /// <summary>
        /// Same as the static overload for ORM invoices, except there is no myDATA preparation or
        /// calculation step, and Configuration.options must not be null.
        /// </summary>
        public Result<(ORM.Model.Invoice, AadeBookInvoiceType)> PrepareInvoiceDocs(ORM.Model.Invoice invorm, bool createunique)
        {
            Result<(ORM.Model.Invoice, AadeBookInvoiceType)> res = new();
            if (invorm == null)
                res.AddError("Invoice data not found");
            else
            {
                if (createunique)
                {
                    long updInvoiceAA = 0;
                    string updateUniqueId = DateUtils.Converter.FindIncreasedNumber();
                    updateUniqueId = TextUtils.RemoveNonNumericCharacters(updateUniqueId);
                    long.TryParse(updateUniqueId, out updInvoiceAA);
                    invorm.InternalCode = updInvoiceAA.ToString();
                    invorm.Date = Configuration.Now.Date;
                }
                invorm.Owner = Configuration.options.OwnerBase as Individual;

                InvoiceHeaderConfig headerConfig = new(false);
                InvoiceRowConfig rowConfig = new(true, 300);

                Result<AadeBookInvoiceType> res_invdoc = res.Check(API.Invoices.CreateAadeBookInvoiceType(invorm, headerConfig, rowConfig, MyDATAProviders.Provider_ParochosGR));
                if (res_invdoc.Finished)
                    res.Object = (invorm, res_invdoc.Object);
                int vc = invorm.VoucherType;
                ObjectLists.SetVoucherTypeExtras(new()
                {
                    new()
                    {
                        Code = 1000,
                        VoucherTypeCode = vc,
                        TransmissionChannelValue = TransmissionChannelEnum.Provider.ToString(),
                    }
                });
            }
            return res;
        }


        /// <summary>
        /// Runs the synchronous card payment in four logged steps: validate the POS manager,
        /// request a payment signature, process the POS payment, and finalize. It then copies the
        /// signed payment data onto the invoice's card payments.
        /// </summary>
        public async Task<ParochosResultResponse> ExecuteSynchronousPayment(ProviderService.Invoice invorm, AadeBookInvoiceType invdoc, IPOSTerminal posTerminal, bool saveInvoice)
        {

            ParochosResultResponse res = new();

            Result<IPosTransactionManagerCore> res_val = await Out.RunOne(async () => await API.Invoices.step0_ValidatePOSManager(posTerminal), "Synchronous Payment Step 0 - Validate Payment Manager");
            // Check runs only when HasValue reports errors, so an empty validation result stops
            // the flow.
            if (res_val.HasValue().HasErrors && res.Check(res_val).HasErrors)
                return res;

            IPosTransactionManager posManager = res_val.Object as IPosTransactionManager;

            Out.LogInfo($"Synchronous Payment Step 1 - Request Payment Signature: Staring");
            string externalSystemId = invorm.GetExternalSystemId();
            // The orchestrator carries the register prefix and the invoice's external id; step 1
            // fills it and steps 2 and 3 use what it returns.
            var orchestrator = new SynchronousPaymentOrchestrator<InvoiceSource>(
                cashRegisterId: CashRegisterPrefix,
                invoiceRef: externalSystemId,
                invoicingProviderClient: APIClient,
                paymentProviderManager: posManager,
                pOSTerminal: posTerminal as POSTerminal,
                saveData: saveInvoice
            );
            Result<SynchronousPaymentOrchestrator<InvoiceSource>> res_step_1 = await Out.RunOne(async () => await API.Invoices.step1_RequestPaymentSignature(invorm, invdoc, posManager, posTerminal as POSTerminal, TransmissionTypes.IssueInvoice, orchestrator), "Synchronous Payment Step 1 - Request Payment Signature");
            if (res.Check(res_step_1).HasErrors)
                return res;
            var orcherstration = res_step_1.Object;
            Out.LogInfo($"Synchronous Payment Step 1 - Request Payment Signature: Done");
            Out.LogInfo(orcherstration.Describe());


            PosResult<InvoiceSource> res_step_2 = await Out.RunOne(async () => await API.Invoices.step2_ProcessPOSPayment(invorm, orcherstration, posTerminal as POSTerminal), "Synchronous Payment Step 2 - Process POS Payment");
            if (res.Check(res_step_2).HasErrors)
                return res;

            Out.LogInfo($"Synchronous Payment Step 3 - Finalize Transaction: Starting");
            ISignProviderResponse res_step_3 = await Out.RunOne(() => API.Invoices.step3_FinalizeTransaction(orcherstration), "Synchronous Payment Step 3 - Finalize Transaction");
            ParochosResultResponse res_step_3_parochos = res_step_3 as ParochosResultResponse;
            // Only a ParochosResultResponse can stop the flow here; any other response type goes
            // on to update the payments.
            if (res_step_3_parochos != null && res.CheckValue(res_step_3_parochos).HasErrors)
                return res;
            Out.LogInfo($"Synchronous Payment Step 3 - Finalize Transaction: Done");

            // Card POS payments are paired in order with signed payment methods, and Zip stops at
            // the shorter list; for example, 2 card payments and 3 signed methods update 2
            // payments.
            foreach (var (source, signed) in invorm.Payments.Where(x => x.IsCardPOSMethod).Zip(orcherstration.InvoiceInput.paymentMethods, (item1, item2) => (item1, item2)))
            {
                source.Voided = invorm?.IsCancel == true;
                source.TipAmount = signed.tipAmount.GetValueOrDefault();
                source.TransactionId = signed.transactionId;
                source.TerminalId = signed.terminalId;
                source.ProviderSignature = signed.signature;
                source.Amount = signed.amount;
				// Every updated payment gets the same bank id, the application label from step 1's
				// session response.
				source.PaymentPOSNumBankId = res_step_1.Object.SessionResponse.ApplicationLabel;
			}
			Out.LogInfo($"Synchronous Payment Step 3 - Invoice's payment records updated");

			return res;
		}

		/// <summary>
		/// Passed as the cash register id to every synchronous payment orchestrator.
		/// </summary>
		public static readonly string CashRegisterPrefix = "R01";
	}
}

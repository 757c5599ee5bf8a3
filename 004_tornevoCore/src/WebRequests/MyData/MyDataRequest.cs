/*
 * Sends requests to the myDATA web service and turns its XML answers into typed results. Each
 * public call builds a query or a document and then goes through MakeRequest. MakeRequest loads
 * stored credentials when none are passed, CreateRequestBody adds the two auth headers and joins
 * the base URL with the resource path, and ExecuteRequest sends the request, deserializes the
 * answer and turns each error of every non-success response row into a result item. Credentials
 * come from the provider service itself, from a JSON settings file when a single-file connection
 * is configured, or from database options otherwise. The base URL is cached in a static field that
 * the file and database loaders also overwrite, so loading settings changes the endpoint used by
 * later requests.
 */
using Alneria.WebRequests;
namespace tornevo.Core.WebRequests.MyData;

using System.Net;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using Newtonsoft.Json;
using Tlk.API.Licensing;
using Tlk.WebRequests;
using static ORM.Model.OptItems;

using AppCredentials = Tlk.API.Licensing.AppCredentials;
using tornevo.Core.PersistentData;

public static class MyDataRequest
{
	/// <summary>
	/// Using myDATA version
	/// </summary>
	public static string ApiVersion = AadeBookInvoiceType._SchemaVersion;
	/// <summary>
	/// Within this class it only appears in the key built by GetSchemaVersion.
	/// </summary>
	public static SerializationType SerializationType = SerializationType.XML;
	/// <summary>
	/// Folder of schema files that ValidateXSD combines with a file name; it is fixed from the
	/// startup directory when the class is first used.
	/// </summary>
	private static string mydataxsd = Path.Combine(Configuration.startup_dir, "xsd");
	public static readonly string Key_UserId = "userid";
	public static readonly string Key_SecretKey = "secretkey";
	public static readonly string Key_Url = "mydataurl";
	public static string myDATACredentialsFilename = "mydata_account.json";
	public static string NonProductionLabel = "Testing myDATA!!";
	/// <summary>
	/// Cache behind myDATA_BaseUrl. Null means not yet resolved; any non-null value, including one
	/// assigned by the settings loaders, is returned without reading settings again.
	/// </summary>
	private static string _myDATA_BaseUrl { get; set; }

	public static StageEnum? StageKind { get; set; }

	public static string myDATA_BaseUrl
	{
		get
		{
			// Resolved once: the first read computes a URL, and later reads return the cached one
			// until the setter assigns another.
			if (_myDATA_BaseUrl == null)
			{
				// An explicit StageKind wins; otherwise the testing-endpoint option picks Testing.
				// With neither, the stage stays null, which the fallback below treats as
				// development.
				var stage = StageKind ?? (Configuration.APIClientTestingEndpoint ? StageEnum.Testing : null);
				string url = null;
				// A non-empty base URL stored with the settings takes precedence over both default
				// addresses.
				var r_settings = GetmyDATASettings(StageKind);
				if (r_settings.Finished && r_settings.Object is { } mydatasettings && mydatasettings.BaseUrl is { } _url && _url.IsNotEmpty())
				{
					url = _url;
				}

				if (url.IsNotEmpty())
					_myDATA_BaseUrl = url;
				else
				{
					// With no stored URL the defaults follow the configured provider, and only an
					// explicit Production stage selects the production address; for example, a
					// null stage gives the development host.
					var (prod, dev) = GetDefaultUrls(null);
					if (stage == StageEnum.Production) _myDATA_BaseUrl = prod;
					else _myDATA_BaseUrl = dev;
				}

				return _myDATA_BaseUrl;
			}
			else
				return _myDATA_BaseUrl;
		}
		set => _myDATA_BaseUrl = value;
	}

	/// <summary>
	/// Classifies a URL as production or testing by comparing it with the provider's two default
	/// addresses. Without an explicit URL it reads the cached base URL, which may trigger settings
	/// loading.
	/// </summary>
	private static StageEnum GetUrlService(MyDATAProviders myDATAProviders, string baseurl = null)
	{
		var url = baseurl ?? myDATA_BaseUrl;
		var (prod, dev) = GetDefaultUrls(myDATAProviders);
		return AppCredentials.GetUrlService(url, dev, prod);
	}

	private static (string, string) GetDefaultUrls(MyDATAProviders? myDATAProviders)
	{
		// A null argument falls back to the globally configured provider; any provider other than
		// the three handled here throws.
		var useprovider = myDATAProviders ?? Invoices._UseMyDATAProvider;
		if (useprovider == MyDATAProviders.Provider_IAPR)
			return ("https://mydatapi.aade.gr/myDATA", "https://mydataapidev.aade.gr");
		else if (useprovider == MyDATAProviders.Provider_Service)
			return ("https://mydatapi.aade.gr/myDataProvider", "https://mydataapidev.aade.gr/myDataProvider");
		else if (useprovider == MyDATAProviders.Provider_ParochosGR)
			return (WebRequests.Parochos.ParochosCredentials.Url_Prod_Default, WebRequests.Parochos.ParochosCredentials.Url_Dev_Portal);
		else throw new Exception("Error in GetDefaultUrls");
	}

	/// <summary>
	/// Production counts as production; every other stage is treated as testing.
	/// </summary>
	internal static bool IsNonProduction(MyDATAProviders useprovider) =>
		GetUrlService(useprovider) != StageEnum.Production;

	/// <summary>
	/// Types other than the two listed use ApiVersion.
	/// </summary>
	internal static string GetSchemaVersion<T>()
	{
		var t = typeof(T);
		var versionString = ApiVersion;
		if (t == typeof(ResponseType))
			versionString = ResponseType._SchemaVersion;
		else if (t == typeof(AadeBookInvoiceType))
			versionString = AadeBookInvoiceType._SchemaVersion;
		// The key joins schema version and serializer, e.g. version "1.0.9" with XML
		// gives "1.0.9:XML".
		return versionString + ":" + SerializationType;
	}

	/// <summary>
	/// The mark goes out as a query parameter with an empty object as the body; credentials come
	/// from stored settings.
	/// </summary>
	public static async Task<MyDataResult<ResponseDoc>> CancelInvoice(string mark)
	{
		var query = new Dict() { { "mark", mark } };
		return await MakeRequest<object, ResponseDoc>(HttpMethods.POST, "CancelInvoice",
			InvRequestKind.myDATA_CancelInvoice, query, new(), null);
	}

	public static async Task<MyDataResult<RequestedDoc>> RequestTransmittedDocs(string previousMark,
		DateTime? from = null, DateTime? to = null, string maxMark = null, bool useIARPEndpoint = false)
	{
		// The mark is always sent. Dates go out as day/month/year text and are added only when
		// given.
		var query = new Dict() { { "mark", previousMark } };
		if (from is not null)
			query.Add("dateFrom", from?.ToString("dd/MM/yyyy"));
		if (to is not null)
			query.Add("dateTo", to?.ToString("dd/MM/yyyy"));
		if (maxMark is not null)
			query.Add("maxMark", maxMark);

		// When the IAPR endpoint is requested, the provider path segment is removed from the base
		// URL, so a base ending in /myDataProvider becomes the plain service root. Otherwise the
		// URL is used unchanged.
		Func<string, string> changeBaseUrl = useIARPEndpoint ? (string url) => url.Replace("/myDataProvider", "") : null;

		return await MakeRequest<object, RequestedDoc>(HttpMethods.GET, "RequestTransmittedDocs",
			InvRequestKind.myDATA_RequestTrasmittedDocs, query, null, null, changeBaseUrl);
	}

	public static async Task<MyDataResult<RequestedDoc>> RequestDocsFromOthers(string mark, DateTime? from = null,
		DateTime? to = null)
	{
		var query = new Dict() { { "mark", mark } };
		if (from is not null)
			query.Add("dateFrom", from?.ToString("dd/MM/yyyy"));
		if (to is not null)
			query.Add("dateTo", to?.ToString("dd/MM/yyyy"));

		return await MakeRequest<object, RequestedDoc>(HttpMethods.GET, "RequestDocs",
			InvRequestKind.myDATA_RequestDocsFormOthers, query, null);
	}

	/// <summary>
	/// Callers can pass another account's credentials and a different request kind; null
	/// credentials fall back to stored settings.
	/// </summary>
	public static async Task<MyDataResult<ResponseDoc>> SendPayments(PaymentMethodsDoc obj,
		InvRequestKind requestKind = InvRequestKind.myDATAProvider_SendPayments, MyDataCredentials creds = null)
	{
		return await MakeRequest<PaymentMethodsDoc, ResponseDoc>(HttpMethods.POST, "SendPaymentsMethod",
			requestKind, null, obj, creds);
	}

	public static async Task<MyDataResult<ResponseDoc>> SendInvoices(InvoicesDoc obj,
		InvRequestKind requestKind = InvRequestKind.myDATA_SendInvoices, MyDataCredentials creds = null)
	{
		var resource_path = "SendInvoices";
		return await MakeRequest<InvoicesDoc, ResponseDoc>(HttpMethods.POST, resource_path, requestKind, null, obj,
			creds);
	}

	public static async Task<MyDataResult<ResponseDoc>> SendIncomeClassification(IncomeClassificationsDoc obj)
	{
		return await MakeRequest<IncomeClassificationsDoc, ResponseDoc>(HttpMethods.POST, "SendIncomeClassification",
			InvRequestKind.myDATA_SendIncomeClassification, null, obj, null);
	}

	/// <summary>
	/// Probes the connection by requesting documents from others with the given credentials,
	/// starting from max_mark, or 0 when it is null.
	/// </summary>
	public static async Task<MyDataResult<RequestedDoc>> TestServiceStatus(MyDataCredentials c, string max_mark)
	{
		var query = new Dict() { { "mark", max_mark ?? "0" } };
		var r = await MakeRequest<object, RequestedDoc>(HttpMethods.GET, "RequestDocs",
			InvRequestKind.myDATA_RequestDocsFormOthers, query, null, c);
		if (r.Finished && r.Object is { } ro)
		{
			// Finds the highest mark among the returned invoices; when none come back, the given
			// max_mark (or 0) is kept. The value goes back to the caller in the Tag of an extra
			// Information item; for example, marks 5 and 9 give Tag 9.
			var max_mark2 = r.Object.invoicesDoc?.invoice?.Max(x => x.mark);
			var resultItem =
				new HttpResponseResultItem("", "", HttpStatusCode.OK, "", r.TimeStamp)
				{
					Kind = ResultItemKindEnum.Information,
					Tag = max_mark2?.ToString() ?? max_mark ?? "0"
				};
			r.Items.Add(resultItem);
		}

		return r;
	}

	/// <summary>
	/// Uses XML Serializer
	/// </summary>
	private static async Task<MyDataResult<K>> MakeRequest<T, K>(HttpMethods method, string resourcepath,
		InvRequestKind requestkind, Dict query, T dataobj, MyDataCredentials cred = null,
		Func<string, string> changeBaseUrl = null) where K : class
	{
		// The result carries the request kind from the start, so errors returned early are tagged
		// with it too.
		var result = new MyDataResult<K>(requestkind);
		if (cred is null)
		{
			var r_creds = GetmyDATACredentials();
			// Missing or unreadable stored credentials end the call here, before any HTTP request,
			// with their errors in the result.
			if (result.Check(r_creds).HasErrors)
				return result;
			cred = r_creds.Object;
		}

		RequestDetails<T> req = CreateRequestBody(method, resourcepath, query, dataobj, cred, changeBaseUrl);
		var res = await ExecuteRequest<T, K>(req, requestkind);
		result.MergeItemsOrObject(res);
		// A batch with rejected documents keeps the answer too: every response row, accepted or
		// not, is saved by the caller (Invoices.SaveMyDataResult).
		result.Object ??= res.Object;
		result.Merge(res);
		// The request is logged only when query logging is enabled.
		if (Configuration.LogQueries) result.LogRequest(req);
		return result;
	}

	public static Result<MyDataCredentials> GetmyDATACredentials()
	{
		var result = new Result<MyDataCredentials>();
		var r_creds = GetmyDATASettings();
		var creds = r_creds.Object;
		var key = creds?.UserId;
		result.UserId = key;
		// The user id is copied before the check, so even a failing result reports which account
		// was tried.
		if (!r_creds.Finished)
		{
			result.MergeItems(r_creds);
			return result;
		}

		var url = creds?.BaseUrl;
		var apikey = creds?.SecretKey;

		// Builds a new credentials object from the user id, secret key and base URL of the loaded
		// settings.
		result.Object = new(key, apikey, url);
		return result;
	}

	public static RequestDetails<T> CreateRequestBody<T>(HttpMethods method, string resourcepath, Dict query, T dataobj,
		MyDataCredentials cred, Func<string, string> changeBaseUrl = null)
	{
		// Every request declares XML content and carries the account's user id and subscription
		// key as headers.
		RequestHeader requestHeader = new RequestHeader(MediaTypes.ApplicationXml);
		requestHeader.Add("aade-user-id", cred.UserId);
		requestHeader.Add("Ocp-Apim-Subscription-Key", cred.SecretKey);

		// The URL transform, when given, applies only to the credentials' base URL, before the
		// resource path is appended.
		var baseurl = changeBaseUrl is not null ? changeBaseUrl(cred.BaseUrl) : cred.BaseUrl;
		var finalurl = baseurl + "/" + resourcepath;
		// A resource path equal to the simulation handler's fake URI replaces the whole URL, so
		// simulated requests skip the base URL.
		if (resourcepath == SimulationHttpMessageHandler.FakeUri.ToString()) finalurl = resourcepath;

		return new RequestDetails<T>(finalurl, method, query, null, requestHeader, dataobj);
	}

	public static string GetInvoiceShortPreview(AadeBookInvoiceType inv, int? vouchertype)
	{
		// Returns empty text when either the invoice or the voucher type is missing;
		// ExecuteRequest calls this with a null type.
		if (inv is null || vouchertype is null) return "";
		var vt = ObjectLists.GetVoucherType(vouchertype.Value);
		return vt.GetInvoiceShortPreview(inv.invoiceHeader.issueDate, inv.invoiceHeader.series, inv.invoiceHeader.aa, false);
	}

	/// <summary>
	/// Keeps only the items that are errors carrying HTTP exception details and are also
	/// HttpResponseResultItem; all others drop out.
	/// </summary>
	public static IEnumerable<HttpResponseResultItem> GetTechnicalErrors(this IEnumerable<ResultItem> resultItems)
		=> resultItems.Select(x => GetTechnicalError(x) as HttpResponseResultItem).Where(x => x != null);

	/// <summary>
	/// Only an unfinished result yields an item: the first such technical error, or null if it has
	/// none.
	/// </summary>
	public static HttpResponseResultItem GetTechnicalError(Result result)
		=> !result.Finished ? result.Items.GetTechnicalErrors().FirstOrDefault() : null;

	public static MyDataErrorResultItem TransformToMyDATAError(this ResultItem resultItem, ObstructionCauseEnum transmissionFailure)
	{
		// Non-error items and items without HTTP exception details give null, so callers can fall
		// back to the original item, as ExecuteRequest does.
		var ri = GetTechnicalError(resultItem) as HttpResponseResultItem;
		return ri != null ? MyDataErrorResultItem.GetTechnicanError(ri, transmissionFailure) : null;
	}
	public static MyDataErrorResultItem IsTransmissionError(this ResultItem resultItem)
	{
		var myErr = resultItem as MyDataErrorResultItem;
		// Gives null both when the item is not a myDATA error and when its failure cause is None.
		return (myErr?.TransmissionFailure) != ObstructionCauseEnum.None ? myErr : null;
	}

	public static IHttpExceptionItem GetTechnicalError(this ResultItem resultItem)
	{
		var ri = resultItem as IHttpExceptionItem;
		return ri is not null && resultItem.IsError ? ri : null;
	}

	public static string GetTechnicalErrorMessage(HttpResponseResultItem ri)
	{
		string s = "";
		Log.WriteLine(ri.Message ?? "");
		Log.WriteLine(ri.Message2 ?? "");
		Log.WriteLine((ri.Object as string) ?? "");
		// The raw message parts go only to the log. The returned text pairs a localized message
		// with the item's HTML rendering: a dedicated message for 401, otherwise the general one
		// with the numeric status, so a 500 gives the general message followed by (500).
		var json = ri.ToHtmlString();
		if (ri.StatusCode.Value == HttpStatusCode.Unauthorized)
			s = Resource1.MyData_TechnicalError_401 + json;
		else
			s = $"{Resource1.MyData_TechnicalError} ({(int)ri.StatusCode.Value}) " + json;

		return s;
	}

	public static async Task<MyDataResult<K>> ExecuteRequest<T, K>(RequestDetails<T> req, InvRequestKind kind)
		where K : class
	{
		// Starts with no request kind; the kind is filled in only after the HTTP call returns.
		var myresult = new MyDataResult<K>(null, req.GetUrl);
		var responseText = (string)null;
		var statusCode = -1;
		var requestsource = "mydata " + req.Method + " " + req.GetUrl;
		var serializationResult = new HttpResponseResult();
		try
		{
			var res = await GenericWebRequest.Execute(req, true);
			serializationResult = res;
			responseText = res.Object;
			statusCode = (int)res.StatusCode;
			myresult.TimeStamp = res.RequestTimestamp;
			myresult.BaseUrl = req.Url ?? req.GetUrl;
			myresult.RequestKind = kind;
			if (Configuration.LogQueries) myresult.LogResponse(responseText);

			myresult.MergeItems(serializationResult);
			// When the forced-failure test switch is on and the call is unfinished, each error
			// item becomes a transmission error of the failure kind chosen for this request's
			// provider. The response body is then not parsed.
			if (Invoices.ForceTransmissionFailure == ObstructionCauseEnum.Force_Failure && !myresult.Finished)
			{
				Configuration.ConsoleOut.LogInfo("Forced transmission failure", "mydata");
				var transmissionFaiure = Invoices.GetFailureByProvider(MyDataUtils.GetProvider(kind));
				myresult.Items = new(myresult.Items.Select(x =>
				{
					x.Source = requestsource;
					return x.TransformToMyDATAError(transmissionFaiure) ?? x;
				}));
				return myresult;
			}
		}
		catch (Exception e)
		{
			// The exception is recorded on the local HTTP result, and execution continues to
			// deserialization with whatever response text was read.
			serializationResult.AddException(e);
		}

		var responseObject = default(K);
		if (responseText is not null) Configuration.ConsoleOut.LogInfo(responseText, "mydata response:");
		// A body that does not deserialize into K returns the result with its HTTP items and no
		// object.
		if (!XML.TryDeserialize<K>(responseText, ref responseObject))
			return myresult;

		myresult.Object = responseObject;

		if (responseObject is ResponseDoc r)
		{
			// Each rejected row adds one item per error it lists; accepted rows add nothing.
			foreach (var reserror in r.response.Where(x => x.statusCode != ResponseTypeStatusCodeEnum.Success.ToString()))
			{
				var er_byindex = reserror.errors.Select(er =>
				{
					var inv = "";
					if (req.DataObject is InvoicesDoc reqobj)
					{
						// Response indexes are 1-based positions in the sent batch, so row index 3
						// maps to invoice[2] of the request document.
						inv += GetInvoiceShortPreview(reqobj.invoice[reserror.index - 1], null);
					}

					return new MyDataResultItem(inv, kind, reserror, er);
				});
				foreach (var item in er_byindex)
					myresult.Items.Add(item);
			}

			Log.WriteResult(myresult, null);
			myresult.Object = responseObject;
		}

		return myresult;
	}

	/// <summary>
	/// Uses the service credentials for the service provider, otherwise reads them from file or database
	/// </summary>
	public static Result<MyDataCredentials> GetmyDATASettings(StageEnum? stageKind = null)
	{
		// For the service provider, the service's own stage, when set, is copied into the shared
		// StageKind before its credentials are built.
		if (Invoices._UseMyDATAProvider == MyDATAProviders.Provider_Service)
		{
			if (MyDataServiceCredentials.StageKind.HasValue)
				StageKind = MyDataServiceCredentials.StageKind.Value;
			return new(new MyDataServiceCredentials(StageKind));
		}

		// A configured single-file connection reads the JSON settings file; otherwise settings
		// come from database options.
		if (Configuration.conn_singlefile is not null)
			return GetmyDATASettingsFromFile();
		else
			return GetmyDATASettingsFromDb();
	}

	private static Result<MyDataCredentials> GetmyDATASettingsFromDb()
	{
		var result = new Result<MyDataCredentials>();

		var r_credentials = GetmyDATACredentialsFromDb();
		if (!r_credentials.Finished || r_credentials.Object is null)
		{
			result.MergeItems(r_credentials);
			return result;
		}

		result.Object = r_credentials.Object;
		var url = Configuration.options.GetItem(MyData_Creds_Url);
		var creds = r_credentials.Object;
		Log.WriteLine("Configuration.APIClientTestingEndpoint: " + Configuration.APIClientTestingEndpoint);
		// The stored URL option is rewritten and saved when it differs from the one the testing
		// switch selects, and the shared cache is updated either way. For example, with the switch
		// on and the option holding the production address, it becomes the development URL.
		var selected = Configuration.APIClientTestingEndpoint ? creds.Url_Dev : creds.GetByUrlService(StageEnum.Production);
		if (url?.Value != selected)
		{
			creds.BaseUrl = selected;
			myDATA_BaseUrl = creds.BaseUrl;
			url.SetValue(myDATA_BaseUrl);
			url.SaveChanges(false, false, false);
		}
		else myDATA_BaseUrl = url.Value;

		return result;
	}

	public static Result<MyDataCredentials> GetmyDATACredentialsFromDb()
	{
		var result = new Result<MyDataCredentials>();

		var key = Configuration.options.GetItemValue(MyData_Creds_UserId);
		var apikey = Configuration.options.GetItemValue(MyData_Creds_ApiKey);
		var url = Configuration.options.GetItemValue(MyData_Creds_Url);
		// A blank or whitespace user id or key adds an error and leaves the object unset; the URL
		// may be empty.
		if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(apikey))
			result.AddError("mydata credentials missing");

		if (result.Finished)
		{
			var d = new MyDataCredentials(key, apikey, url);
			result.Object = d;
		}

		return result;
	}

	private static Result<MyDataCredentials> GetmyDATASettingsFromFile()
	{
		var result = new Result<MyDataCredentials>();
		var r_credentials = GetmyDATACredentialsFromFile();
		if (!r_credentials.Finished || r_credentials.Object is not { } creds)
		{
			result.MergeItems(r_credentials);
			return result;
		}

		result.Object = r_credentials.Object;
		// A URL already in the settings file becomes the cached base URL as it is. Otherwise
		// production is assumed, and the file is rewritten with all three keys.
		var r_url = CommonAPI.GetValue(myDATACredentialsFilename, Key_Url);
		if (r_url.Finished) myDATA_BaseUrl = r_url.Object;
		else
		{
			creds.BaseUrl ??= creds.Url_Prod;
			myDATA_BaseUrl = creds.BaseUrl;
			var settings = new Dict
			{
				[Key_UserId] = creds.UserId,
				[Key_SecretKey] = creds.SecretKey,
				[Key_Url] = creds.BaseUrl,
			};
			CommonAPI.WriteJsonSettings(settings, myDATACredentialsFilename);
		}

		return result;
	}

	public static Result<MyDataCredentials> GetmyDATACredentialsFromFile()
	{
		var result = new Result<MyDataCredentials>();
		// Read errors are passed on; a finished read without an object gives a result with no
		// object and no merged items.
		var r_key = CommonAPI_core.ReadCredentials(Key_UserId, Key_SecretKey, Key_Url, myDATACredentialsFilename);
		if (!r_key.Finished)
			result.MergeItems(r_key);
		else if (r_key.Object is { } creds)
		{
			var d = new MyDataCredentials(creds.UserId, creds.SecretKey, creds.BaseUrl);
			result.Object = d;
		}

		return result;
	}

	public static Result<string> GetValue(string filename, string key)
	{
		var result = new Result<string>();
		var r = CommonAPI.ReadJsonSettings(filename, [key]);
		// Only a string value under the key counts; a missing key or a non-string value returns
		// the read's items instead.
		if (r.Finished && r.Object is { } x && x.ContainsKey(key) && x[key] is string)
			result.Object = (x[key] as string);
		else
			result.MergeItems(r);

		return result;
	}

	public static Result ValidateXSD<T>(T invoicedoc, string xsdfilename, string xmlnamespace)
	{
		// Before validation, the serialized XML is also appended to a monthly log file under the
		// app data folder.
		var xml_data = XML.SerializeObject(invoicedoc);
		var xsd_filepath = Path.Combine(mydataxsd, xsdfilename);
		Log.WriteLine(xml_data, Path.Combine(Configuration.app_data_dir, Log.GetMonthlyFilename("mydata")));
		var validateXML = XML.ValidateAgainstXSD(xmlnamespace, xsd_filepath, xml_data);
		return validateXML;
	}
}

/*
 * Calls the delivery note web service over HTTP and reports every outcome as a Result instead of
 * throwing. Each public operation rejects a null request and checks the configuration, then hands
 * off to a private async method that sends the call. Three operations POST an XML body:
 * CommonPreRequest builds it with the injected serializer, and CommonPostRequest with
 * ParseResponse reads back a DDNResponseDoc. The group QR code call builds its XML by hand, and
 * the QR details and status lookups send GET requests with a query string. Every send first
 * rewrites two default headers on the HttpClient taken from the configuration, so those headers
 * are state shared by all calls.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model.External.AADE.DDN;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
	/// <summary>
	/// Holds no per-call state apart from the HttpClient headers, which every private send rewrites
	/// before use.
	/// </summary>
	public class AADEDigitalDeliveryNoteAPI : IAADEDigitalDeliveryNoteAPI
	{
		/// <summary>
		/// Supplies the credentials, the base endpoint, the logging switch and, through
		/// Configuration, the HttpClient.
		/// </summary>
		private readonly DeliveryNoteConfiguration _configuration;
		/// <summary>
		/// Used both to build query parameters and XML bodies and to read the XML replies.
		/// </summary>
		private readonly IApiSerializer _xmlSerializer;

		/// <summary>
		/// Resolved again on each access instead of being cached in a field.
		/// </summary>
		private HttpClient _httpClient => Configuration.HttpClient;

		/// <summary>
		/// Header names passed to HttpLogger so that their values are masked in logged requests and
		/// responses.
		/// </summary>
		private readonly string[] _keysSensitive = [
			"ocp-apim-subscription-key"
		];

		public AADEDigitalDeliveryNoteAPI(DeliveryNoteConfiguration configuration, IApiSerializer xmlSerializer = null)
		{
			_configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
			// When no serializer is injected, the one from EnhancedSerializerFactory is used.
			_xmlSerializer = xmlSerializer ?? EnhancedSerializerFactory.CreateAADEXmlSerializer();
		}

		/// <summary>
		/// Outer layer shared by all six public operations: a null request or an incomplete
		/// configuration returns errors before any header is set or request is sent.
		/// </summary>
		public async Task<Result<DDNResponseDoc<RegisterTransferResponse>>> RegisterTransfer(RegisterTransferRequest request)
		{
			var r = new Result<DDNResponseDoc<RegisterTransferResponse>>();
			try
			{
				// Input validation
				if (request == null)
				{
					r.AddError("Request cannot be null");
					return r;
				}

				// ValidateConfiguration gathers every missing setting, so one result can list
				// several errors at once.
				Result configVal = ValidateConfiguration();
				if (configVal.HasErrors)
				{
					r.Merge(configVal);
					return r;
				}

				var httpResult = await RegisterTransferAsync(request);
				// The inner result, with its value and its messages, is folded into r, so callers
				// see HTTP, parse and service errors in the same place.
				r.CheckValue(httpResult, true);
			}
			catch (Exception ex)
			{
				// Only exceptions thrown outside the inner method's own catch reach this point,
				// for example from ValidateConfiguration.
				r.AddException("Failed to call RegisterTransfer", ex);
			}

			return r;
		}

		public async Task<Result<DDNResponseDoc<ConfirmDeliveryOutcomeResponse>>> ConfirmDeliveryOutcome(ConfirmDeliveryOutcomeRequest request)
		{
			var r = new Result<DDNResponseDoc<ConfirmDeliveryOutcomeResponse>>();
			try
			{
				if (request == null)
				{
					r.AddError("Request cannot be null");
					return r;
				}

				Result configVal = ValidateConfiguration();
				if (configVal.HasErrors)
				{
					r.Merge(configVal);
					return r;
				}

				var httpResult = await ConfirmDeliveryOutcomeAsync(request);
				r.CheckValue(httpResult, true);
			}
			catch (Exception ex)
			{
				r.AddException("Failed to call ConfirmDeliveryOutcome", ex);
			}

			return r;
		}

		public async Task<Result<DDNResponseDoc<RejectDeliveryNoteResponse>>> RejectDeliveryNote(RejectDeliveryNoteRequest request)
		{
			var r = new Result<DDNResponseDoc<RejectDeliveryNoteResponse>>();
			try
			{
				if (request == null)
				{
					r.AddError("Request cannot be null");
					return r;
				}

				Result configVal = ValidateConfiguration();
				if (configVal.HasErrors)
				{
					r.Merge(configVal);
					return r;
				}

				var httpResult = await RejectDeliveryNoteAsync(request);
				r.CheckValue(httpResult, true);
			}
			catch (Exception ex)
			{
				r.AddException("Failed to call RejectDeliveryNote", ex);
			}

			return r;
		}

		public async Task<Result<RequestGroupQRDetailsAadeResponse>> RequestGroupQRDetails(RequestGroupQRDetailsRequest request)
		{
			var r = new Result<RequestGroupQRDetailsAadeResponse>();
			try
			{
				if (request == null)
				{
					r.AddError("Request cannot be null");
					return r;
				}

				Result configVal = ValidateConfiguration();
				if (configVal.HasErrors)
				{
					r.Merge(configVal);
					return r;
				}

				var httpResult = await RequestGroupQRDetailsAsync(request);
				r.CheckValue(httpResult, true);
			}
			catch (Exception ex)
			{
				r.AddException("Failed to call RequestGroupQRDetails", ex);
			}

			return r;
		}
		public async Task<Result<GenerateGroupQRCodeAadeResponse>> GenerateGroupQRCode(GenerateGroupQRCodeRequest request)
		{
			var r = new Result<GenerateGroupQRCodeAadeResponse>();
			try
			{
				if (request == null)
				{
					r.AddError("Request cannot be null");
					return r;
				}

				Result configVal = ValidateConfiguration();
				if (configVal.HasErrors)
				{
					r.Merge(configVal);
					return r;
				}

				var httpResult = await GenerateGroupQRCodeAsync(request);
				r.CheckValue(httpResult, true);
			}
			catch (Exception ex)
			{
				r.AddException("Failed to call GenerateGroupQRCode", ex);
			}

			return r;
		}

		public async Task<Result<DeliveryNoteStatusResponse>> GetDeliveryNoteStatus(GetDeliveryNoteStatusRequest request)
		{
			var r = new Result<DeliveryNoteStatusResponse>();
			try
			{
				if (request == null)
				{
					r.AddError("Request cannot be null");
					return r;
				}

				Result configVal = ValidateConfiguration();
				if (configVal.HasErrors)
				{
					r.Merge(configVal);
					return r;
				}

				var httpResult = await GetDeliveryNoteStatusAsync(request);
				r.CheckValue(httpResult, true);
			}
			catch (Exception ex)
			{
				r.AddException("Failed to call GetDeliveryNoteStatus", ex);
			}

			return r;
		}

		#region Private Methods *************************************************

		private async Task<Result<DDNResponseDoc<RegisterTransferResponse>>> RegisterTransferAsync(RegisterTransferRequest request)
		{
			var r = new Result<DDNResponseDoc<RegisterTransferResponse>>();
			try
			{
				// CommonPreRequest sets the headers, the URL and the XML body. If it reports
				// errors, no HTTP call is made and r carries those errors.
				if (r.Check(CommonPreRequest(nameof(RegisterTransfer), request, out var endpoint, out var content)).HasErrors)
					return r;

				// Make request
				HttpResponseMessage response = await _httpClient.PostAsync(endpoint, content);
				// The body is read before the status is checked so that a failed reply's text can
				// be added to the error.
				string responseContent = await response.Content.ReadAsStringAsync();

				r.CheckValue(CommonPostRequest<RegisterTransferResponse>(response, responseContent), true);

			}
			catch (Exception ex)
			{
				// Network failures and timeouts get fixed labels here instead of surfacing as raw
				// exceptions.
				HandleException(r, ex);
			}

			return r;
		}

		private async Task<Result<DDNResponseDoc<ConfirmDeliveryOutcomeResponse>>> ConfirmDeliveryOutcomeAsync(ConfirmDeliveryOutcomeRequest request)
		{
			var r = new Result<DDNResponseDoc<ConfirmDeliveryOutcomeResponse>>();
			try
			{
				if (r.Check(CommonPreRequest(nameof(ConfirmDeliveryOutcome), request, out var endpoint, out var content)).HasErrors)
					return r;

				// Make request
				HttpResponseMessage response = await _httpClient.PostAsync(endpoint, content);
				string responseContent = await response.Content.ReadAsStringAsync();

				r.CheckValue(CommonPostRequest<ConfirmDeliveryOutcomeResponse>(response, responseContent), true);

			}
			catch (Exception ex)
			{
				HandleException(r, ex);
			}

			return r;
		}

		private async Task<Result<DDNResponseDoc<RejectDeliveryNoteResponse>>> RejectDeliveryNoteAsync(RejectDeliveryNoteRequest request)
		{
			var r = new Result<DDNResponseDoc<RejectDeliveryNoteResponse>>();
			try
			{
				if (r.Check(CommonPreRequest(nameof(RejectDeliveryNote), request, out var endpoint, out var content)).HasErrors)
					return r;

				// Make request
				HttpResponseMessage response = await _httpClient.PostAsync(endpoint, content);
				string responseContent = await response.Content.ReadAsStringAsync();

				r.CheckValue(CommonPostRequest<RejectDeliveryNoteResponse>(response, responseContent), true);

			}
			catch (Exception ex)
			{
				HandleException(r, ex);
			}

			return r;
		}

		private async Task<Result<RequestGroupQRDetailsAadeResponse>> RequestGroupQRDetailsAsync(RequestGroupQRDetailsRequest request)
		{
			var r = new Result<RequestGroupQRDetailsAadeResponse>();
			try
			{
				// The headers are set before the request is logged, so the logged headers match
				// what is sent.
				ConfigureHttpClient(_httpClient);

				// The URL is built as base, slash, path, question mark, query. For example, base
				// B, path P and query q=1 give B/P?q=1, and the question mark is added even when
				// the query is empty.
				string endpoint = $"{_configuration.GetAADEEndpoint()}/{request.GetEndpointPath()}?{request.GetQueryString()}";

				if (_configuration.EnableLogging)
					HttpLogger.LogRequest(HttpMethod.Get, _httpClient.DefaultRequestHeaders, nameof(RequestGroupQRDetails), endpoint, null, _keysSensitive);

				HttpResponseMessage response = await _httpClient.GetAsync(endpoint);
				string responseContent = await response.Content.ReadAsStringAsync();

				if (_configuration.EnableLogging)
					HttpLogger.LogResponse(response, _keysSensitive);

				// A non-success HTTP status skips parsing, and the result holds only the mapped
				// HTTP error.
				if (!response.IsSuccessStatusCode)
				{
					r.Merge(HandleHttpError(response, responseContent));
					return r;
				}

				r.CheckValue(ParseRequestGroupQRDetailsResponse(responseContent), true);

			}
			catch (Exception ex)
			{
				HandleException(r, ex);
			}

			return r;
		}

		private Result<RequestGroupQRDetailsAadeResponse> ParseRequestGroupQRDetailsResponse(string xml)
		{
			var r = new Result<RequestGroupQRDetailsAadeResponse>();
			try
			{
				var classAttributes = _xmlSerializer.GetClassAttributes(typeof(RequestGroupQRDetailsAadeResponse));
				r = _xmlSerializer.Deserialize<RequestGroupQRDetailsAadeResponse>(xml, classAttributes.Options);

				var statusCode = r.Object?.StatusCode;
				// A missing or empty status code counts as success. Any other value except the
				// exact, case-sensitive "Success" adds an error, so "Failed" yields "statusCode:
				// Failed".
				if (statusCode != null && statusCode != "Success" && !string.IsNullOrEmpty(statusCode))
					r.AddError($"statusCode: {statusCode}");
			}
			catch (Exception ex)
			{
				r.AddException("Failed to parse RequestGroupQRDetails response", ex);
			}
			return r;
		}

		private async Task<Result<GenerateGroupQRCodeAadeResponse>> GenerateGroupQRCodeAsync(GenerateGroupQRCodeRequest request)
		{
			var r = new Result<GenerateGroupQRCodeAadeResponse>();
			try
			{
				ConfigureHttpClient(_httpClient);

				// Build manual nested qrUrl list
				var qrUrlElements = request.QrUrls.Select(u => new System.Xml.Linq.XElement("qrUrl", u));

				var xmlDoc = new System.Xml.Linq.XDocument(
					new System.Xml.Linq.XElement("GenerateGroupQRCodeRequest",
						new System.Xml.Linq.XElement("qrUrls", qrUrlElements)
					)
				);

				// The XML is sent as a single line with no indentation.
				string xmlBody = xmlDoc.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
				// No query string is added for this POST; the data travels only in the body.
				string endpoint = _configuration.GetAADEEndpoint() + "/" + request.GetEndpointPath();
				var content = new StringContent(xmlBody, Encoding.UTF8, "application/xml");

				if (_configuration.EnableLogging)
					HttpLogger.LogRequest(HttpMethod.Post, _httpClient.DefaultRequestHeaders, nameof(GenerateGroupQRCode), endpoint, xmlBody, _keysSensitive);

				HttpResponseMessage response = await _httpClient.PostAsync(endpoint, content);
				string responseContent = await response.Content.ReadAsStringAsync();

				if (_configuration.EnableLogging)
					HttpLogger.LogResponse(response, _keysSensitive);

				if (!response.IsSuccessStatusCode)
				{
					r.Merge(HandleHttpError(response, responseContent));
					return r;
				}

				// The reply's own status code is checked in ParseGenerateGroupQRCodeResponse, not
				// here.
				r.CheckValue(ParseGenerateGroupQRCodeResponse(responseContent), true);

			}
			catch (Exception ex)
			{
				HandleException(r, ex);
			}

			return r;
		}

		private Result<GenerateGroupQRCodeAadeResponse> ParseGenerateGroupQRCodeResponse(string xml)
		{
			var r = new Result<GenerateGroupQRCodeAadeResponse>();
			try
			{
				var classAttributes = _xmlSerializer.GetClassAttributes(typeof(GenerateGroupQRCodeAadeResponse));
				r = _xmlSerializer.Deserialize<GenerateGroupQRCodeAadeResponse>(xml, classAttributes.Options);

				var statusCode = r.Object?.StatusCode;
				if (statusCode != null && statusCode != "Success" && !string.IsNullOrEmpty(statusCode))
					r.AddError($"statusCode: {statusCode}");
			}
			catch (Exception ex)
			{
				r.AddException("Failed to parse GenerateGroupQRCode response", ex);
			}
			return r;
		}


		private async Task<Result<DeliveryNoteStatusResponse>> GetDeliveryNoteStatusAsync(GetDeliveryNoteStatusRequest request)
		{
			var r = new Result<DeliveryNoteStatusResponse>();
			try
			{
				ConfigureHttpClient(_httpClient);

				string endpoint = $"{_configuration.GetAADEEndpoint()}/{request.GetEndpointPath()}?{request.GetQueryString()}";

				if (_configuration.EnableLogging)
					HttpLogger.LogRequest(HttpMethod.Get, _httpClient.DefaultRequestHeaders, nameof(GetDeliveryNoteStatus), endpoint, null, _keysSensitive);

				HttpResponseMessage response = await _httpClient.GetAsync(endpoint);
				string responseContent = await response.Content.ReadAsStringAsync();

				if (_configuration.EnableLogging)
					HttpLogger.LogResponse(response, _keysSensitive);

				if (!response.IsSuccessStatusCode)
				{
					r.Merge(HandleHttpError(response, responseContent));
					return r;
				}

				r.CheckValue(ParseStatusResponse(responseContent), true);

			}
			catch (Exception ex)
			{
				HandleException(r, ex);
			}

			return r;
		}

		/// <summary>
		/// Unlike the other parsers, this one does not look at a status code, so only
		/// deserialization failures become errors.
		/// </summary>
		private Result<DeliveryNoteStatusResponse> ParseStatusResponse(string xml)
		{
			var r = new Result<DeliveryNoteStatusResponse>();
			try
			{
				var classAttributes = _xmlSerializer.GetClassAttributes(typeof(DeliveryNoteStatusResponse));
				r = _xmlSerializer.Deserialize<DeliveryNoteStatusResponse>(xml, classAttributes.Options);
			}
			catch (Exception ex)
			{
				r.AddException("Failed to parse status response", ex);
			}
			return r;
		}

		/// <summary>
		/// The steps run in order: headers, query parameters, endpoint, XML body, then logging. If
		/// any step fails, endpoint and content can stay null, so callers must check HasErrors
		/// before using them.
		/// </summary>
		private Result CommonPreRequest(string name, IXmlApiRequest request, out string endpoint, out StringContent content)
		{
			Result r = new ();

			content = null;
			endpoint = null;

			try
			{
				ConfigureHttpClient(_httpClient);

				// Build URL
				var paramsResult = _xmlSerializer.BuildRequestParameters(request);
				if (r.Check(paramsResult).HasErrors) return r;

				endpoint = _configuration.GetAADEEndpoint() + "/" + request.GetEndpointPath();
				// A question mark and the parameters are appended only when the serializer returns
				// a non-empty string; otherwise the URL ends at the path.
				if (!string.IsNullOrEmpty(paramsResult.Object))
					endpoint += "?" + paramsResult.Object;

				// Create XML
				var xmlResult = CreateXml(request);
				if (r.Check(xmlResult).HasErrors) return r;

				content = new StringContent(xmlResult.Object, Encoding.UTF8, "application/xml");

				if (_configuration.EnableLogging)
					HttpLogger.LogRequest(HttpMethod.Post, _httpClient.DefaultRequestHeaders, name, endpoint, xmlResult.Object, _keysSensitive);

			}
			catch (Exception ex)
			{
				// Exceptions here are reported with user visibility instead of a fixed message.
				r.AddException(ex, MessageVisibility.User);
			}

			return r;
		}

		/// <summary>
		/// Runs after the body has been read: it logs the response, maps a non-success HTTP status
		/// to errors, and otherwise parses the reply into a DDNResponseDoc.
		/// </summary>
		private Result<DDNResponseDoc<T>> CommonPostRequest<T> (HttpResponseMessage response, string responseContent) where T : IAADEDeliveryNoteResponse
		{
			Result<DDNResponseDoc<T>> r = new ();

			if (_configuration.EnableLogging)
				HttpLogger.LogResponse(response, _keysSensitive);

			if (!response.IsSuccessStatusCode)
			{
				r.Merge(HandleHttpError(response, responseContent));
				return r;
			}

			r.CheckValue(ParseResponse<T>(responseContent), true);

			return r;
		}

		private Result<DDNResponseDoc<T>> ParseResponse<T>(string xml) where T : IAADEDeliveryNoteResponse
		{
			var r = new Result<DDNResponseDoc<T>>();
			try
			{
				var classAttributes = _xmlSerializer.GetClassAttributes(typeof(RegisterTransferRequest));
				r = _xmlSerializer.Deserialize<DDNResponseDoc<T>>(xml, classAttributes.Options);

				// Runs only when the reply has a status code other than Success.
				if (r.Object?.Response?.StatusCode is { } code && code != ResponseTypeStatusCodeEnum.Success)
				{
					// Each entry in Errors becomes a user-visible error item carrying its own
					// code. When Errors is null, a single generic error names the status code
					// instead.
					DDNResponseError[] errors = r.Object.Response.Errors;
					if (errors != null)
					{
						foreach (var e in errors)
							r.AddItem(new ResultItem(e.Message, MessageVisibility.User, code: e.Code.ToString(), kind: ResultItemKindEnum.Error));
					}
					else
					{
						r.AddError($"statusCode: {code}");
					}
				}
			}
			catch (Exception ex)
			{
				r.AddException("Failed to parse DDN response", ex);
			}
			return r;
		}

		/// <summary>
		/// Serializes the request under the root element name returned by GetDataElementName, using
		/// the options from the request type's class attributes.
		/// </summary>
		private Result<string> CreateXml(IXmlApiRequest request)
		{
			var r = new Result<string>();

			try
			{
				var classAttrs = _xmlSerializer.GetClassAttributes(request.GetType());
				// Without class attributes there are no serializer options, so the request type's
				// name is reported instead of serializing.
				if (classAttrs == null)
				{
					r.AddError($"No [APIClassAttributes] on {request.GetType().Name}");
					return r;
				}

				var serializeResult = _xmlSerializer.Serialize(request, request.GetDataElementName(), classAttrs.Options);
				if (r.Check(serializeResult).HasErrors)
					return r;

				r.Object = serializeResult.Object;
			}
			catch (Exception ex)
			{
				r.AddException("XML creation failed", ex);
			}

			return r;
		}

		/// <summary>
		/// Runs before every request so the shared client always carries the currently configured
		/// user id and subscription key.
		/// </summary>
		private void ConfigureHttpClient(HttpClient client)
		{
			SetHeader(client.DefaultRequestHeaders, "aade-user-id", _configuration.AADEUsername);
			SetHeader(client.DefaultRequestHeaders, "ocp-apim-subscription-key", _configuration.AADESubscriptionKey);
		}

		/// <summary>
		/// HttpHeaders.Add appends a value to an existing header name, so the old value is removed
		/// first. This leaves exactly one value per header across repeated calls.
		/// </summary>
		private static void SetHeader(System.Net.Http.Headers.HttpRequestHeaders headers, string key, string value)
		{
			if (headers.Contains(key))
				headers.Remove(key);
			headers.Add(key, value);
		}

		/// <summary>
		/// The checks are independent and all of them run. A relative value such as api/ddn fails
		/// the absolute-URI test even though it is not empty.
		/// </summary>
		private Result ValidateConfiguration()
		{
			var r = new Result();

			if (string.IsNullOrEmpty(_configuration.AADEUsername))
				r.AddError("AADE Username is required");

			if (string.IsNullOrEmpty(_configuration.AADESubscriptionKey))
				r.AddError("AADE Subscription Key is required");

			string endpoint = _configuration.GetAADEEndpoint();
			if (string.IsNullOrEmpty(endpoint))
			{
				r.AddError("AADE Endpoint is required");
			}
			else if (!Uri.TryCreate(endpoint, UriKind.Absolute, out _))
			{
				r.AddError($"Invalid AADE Endpoint URL: {endpoint}");
			}

			return r;
		}

		private Result HandleHttpError(HttpResponseMessage response, string content)
		{
			Result r = new ();

			// Six common statuses get fixed messages; any other status uses its number and reason
			// phrase, for example "HTTP 429 Too Many Requests".
			switch ((int)response.StatusCode)
			{
				case 401:
					r.AddError("Authentication failed – check AADE credentials");
					break;
				case 400:
					r.AddError("Bad request – check request data");
					break;
				case 403:
					r.AddError("Access forbidden");
					break;
				case 404:
					r.AddError("AADE endpoint not found");
					break;
				case 500:
					r.AddError("AADE internal server error");
					break;
				case 503:
					r.AddError("AADE service unavailable");
					break;
				default:
					r.AddError($"HTTP {(int)response.StatusCode} {response.ReasonPhrase}");
					break;
			}

			// The raw response body is added as a second error so the service's own explanation is
			// not lost.
			if (!string.IsNullOrEmpty(content))
				r.AddError($"Response: {content}");

			return r;
		}

		private void HandleException(Result r, Exception ex)
		{
			// HttpClient reports a timeout as TaskCanceledException, so that case gets the timeout
			// label. Exceptions other than these two embed their own message in the label.
			string code = ex is HttpRequestException ? "HTTP request failed"
						  : ex is TaskCanceledException ? "Request timed out"
						  : $"Unexpected error: {ex.Message}";

			r.AddException(ex, code);
		}

		#endregion
	}
}

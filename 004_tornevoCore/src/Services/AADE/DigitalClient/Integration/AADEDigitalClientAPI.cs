/*
 * Wraps the AADE digital client register calls (send, update, cancel, correlate and request
 * clients) over HTTP and reports every outcome through Result objects rather than exceptions. Each
 * public POST operation rejects a null request and checks the configuration first. A private Async
 * method then builds the endpoint and XML body in CommonPreRequest, posts it, and passes status
 * and body to CommonPostRequest. That method either maps HTTP failures through HandleHttpError or
 * deserializes a ResponseDoc and turns AADE error entries into result items. RequestClients
 * instead sends a GET with a query string and parses a plain response. Before each request the
 * user-id and subscription-key default headers are rewritten on the HttpClient taken from
 * Configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{
    public class AADEDigitalClientAPI : IAADEDigitalClientAPI
    {
        /// <summary>
        /// Required source of credentials, endpoint and the logging flag; the constructor throws
        /// ArgumentNullException when it is null.
        /// </summary>
        private readonly DigitalClientConfiguration _configuration;
        private readonly IApiSerializer _xmlSerializer;
        /// <summary>
        /// Read from Configuration.HttpClient on every access, so the default headers set by
        /// ConfigureHttpClient sit on that client and go out with every request it sends.
        /// </summary>
        private HttpClient _httpClient => Configuration.HttpClient;
        /// <summary>
        /// Header names handed to HttpLogger as sensitive when requests, and RequestClients
        /// responses, are logged.
        /// </summary>
        private readonly string[] KeysSensitive = new string[] { "ocp-apim-subscription-key" };

        public AADEDigitalClientAPI(DigitalClientConfiguration configuration, IApiSerializer xmlSerializer = null)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            // Without an injected serializer, the AADE XML serializer is used both to build query
            // parameters and XML bodies and to deserialize responses.
            _xmlSerializer = xmlSerializer ?? EnhancedSerializerFactory.CreateAADEXmlSerializer();
        }

        /// <summary>
        /// Stops before any network call on a null request or incomplete configuration; otherwise
        /// the outcome of UpdateClientAsync is checked into r, and any exception that escapes is
        /// recorded as a failed update instead of being thrown to the caller.
        /// </summary>
        public async Task<Result<ResponseDoc<AADEUpdateClientResponse>>> UpdateClient(AADEUpdateClientRequest request)
        {
            Result<ResponseDoc<AADEUpdateClientResponse>> r = new Result<ResponseDoc<AADEUpdateClientResponse>>();

            try
            {
                // INPUT VALIDATION
                if (request == null)
                {
                    r.AddError("Request cannot be null");
                    return r;
                }

                // All configuration problems come back together, so a missing username and a
                // missing key give two errors in one call.
                var configValidation = ValidateConfiguration();

                if (configValidation.HasErrors)
                {
                    r.Merge(configValidation);
                    return r;
                }

                var httpResult = await UpdateClientAsync(request);

                if (r.CheckValue(httpResult).HasErrors)
                    return r;
            }
            catch (Exception ex)
            {
                r.AddException("Failed to update client in AADE", ex);
            }

            return r;
        }

        /// <summary>
        /// Follows the same guard sequence as UpdateClient, then delegates to SendClientAsync.
        /// </summary>
        public async Task<Result<ResponseDoc<AADESendClientResponse>>> SendClient(AADESendClientRequest request)
        {
            Result<ResponseDoc<AADESendClientResponse>> r = new Result<ResponseDoc<AADESendClientResponse>>();

            try
            {
                // INPUT VALIDATION
                if (request == null)
                {
                    r.AddError("Request cannot be null");
                    return r;
                }

                var configValidation = ValidateConfiguration();

                if (configValidation.HasErrors)
                {
                    r.Merge(configValidation);
                    return r;
                }

                var httpResult = await SendClientAsync(request);

                if (r.CheckValue(httpResult).HasErrors)
                    return r;
            }
            catch (Exception ex)
            {
                r.AddException("Failed to send client to AADE", ex);
            }

            return r;
        }

        /// <summary>
        /// Unlike the other operations this one is synchronous: it blocks the calling thread on
        /// RequestClientsAsync through GetAwaiter().GetResult() and merges that outcome into its
        /// own result.
        /// </summary>
        public Result<AADERequestClientsResponse> RequestClients(AADERequestClientsRequest request)
        {
            var result = new Result<AADERequestClientsResponse>();

            try
            {
                // INPUT VALIDATION
                if (request == null)
                {
                    result.AddError("Request cannot be null");
                    return result;
                }

                var configValidation = ValidateConfiguration();

                if (configValidation.HasErrors)
                {
                    result.Merge(configValidation);
                    return result;
                }

                var httpResult = RequestClientsAsync(request).GetAwaiter().GetResult();
                result.Merge(httpResult);
            }
            catch (Exception ex)
            {
                // Both a readable message and the exception itself are kept.
                result.AddError($"Failed to request clients from AADE: {ex.Message}");
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Steps shared with the update, cancel and correlations paths: build the endpoint and
        /// content, POST them, then interpret status and body. Exceptions thrown while sending are
        /// classified by HandleException.
        /// </summary>
        private async Task<Result<ResponseDoc<AADESendClientResponse>>> SendClientAsync(AADESendClientRequest request)
        {
            Result<ResponseDoc<AADESendClientResponse>> r = new Result<ResponseDoc<AADESendClientResponse>>();

            try
            {
                // 1. BUILD REQUEST

                if (r.Check(CommonPreRequest("SendClient", request, out string endpoint, out var content)).HasErrors)
                    return r;

                // 2. SEND REQUEST
                var response = await _httpClient.PostAsync(endpoint, content);
                // The body is read before the status is examined, so a failed call can still
                // append the server's body text to its error messages.
                var responseContent = await response.Content.ReadAsStringAsync();

                // 3. PROCESS RESPONSE
                if (r.CheckValue(this.CommonPostRequest<AADESendClientResponse>(response, responseContent)).HasErrors)
                    return r;


            }
            catch (Exception ex)
            {
                HandleException(r, ex);
            }

            return r;
        }

        /// <summary>
        /// Same steps as SendClientAsync; only the operation name used for logging and the request
        /// type differ, and the request's GetEndpointPath decides the URL.
        /// </summary>
        private async Task<Result<ResponseDoc<AADEUpdateClientResponse>>> UpdateClientAsync(AADEUpdateClientRequest request)
        {
            Result<ResponseDoc<AADEUpdateClientResponse>> r = new Result<ResponseDoc<AADEUpdateClientResponse>>();

            try
            {
                // 1. BUILD REQUEST

                if (r.Check(CommonPreRequest("UpdateClient", request, out string endpoint, out var content)).HasErrors)
                    return r;

                // 2. SEND REQUEST
                var response = await _httpClient.PostAsync(endpoint, content);
                var responseContent = await response.Content.ReadAsStringAsync();

                // 3. PROCESS RESPONSE
                if (r.CheckValue(this.CommonPostRequest<AADEUpdateClientResponse>(response, responseContent)).HasErrors)
                    return r;


            }
            catch (Exception ex)
            {
                HandleException(r, ex);
            }

            return r;
        }

        /// <summary>
        /// Shared handling of a POST response: the response is logged when enabled, a non-success
        /// status becomes errors without any attempt to parse the body, and a success status is
        /// deserialized into ResponseDoc&lt;T&gt; by ParseClientResponse.
        /// </summary>
        private Result<ResponseDoc<T>> CommonPostRequest<T>(HttpResponseMessage response, string responseContent) where T : IAADEClientResponse
        {
            Result<ResponseDoc<T>> r = new Result<ResponseDoc<T>>();

            if (_configuration.EnableLogging)
                HttpLogger.LogResponse(response);

            if (!response.IsSuccessStatusCode)
            {
                var httpError = HandleHttpError(response, responseContent);
                r.Merge(httpError);
                return r;
            }
            else
            {
                var parseResult = ParseClientResponse<T>(responseContent);

                if (r.CheckValue(parseResult).HasErrors)
                    return r;
            }

            return r;
        }


        /// <summary>
        /// Prepares everything a POST needs: it refreshes the auth headers, serializes query
        /// parameters, composes the endpoint and produces the XML content. Both out values are set
        /// to null first, so every early return leaves them null.
        /// </summary>
        private Result CommonPreRequest(string name, IXmlApiRequest request, out string endpoint, out StringContent content)
        {
            var result = new Result();
            content = null;
            endpoint = null;

            try
            {
                ConfigureHttpClient(_httpClient);

                var parameters = _xmlSerializer.BuildRequestParameters(request, default(SerializationOptions));

                if (result.Check(parameters).HasErrors)
                    return result;

                // The endpoint is the configured base, a slash, and the request's own path; for
                // AADECancelClientRequest that is the base followed by "/DCL/CancelClient".
                endpoint = _configuration.GetAADEEndpoint() + "/" + request.GetEndpointPath();

                string urlString = parameters.Object;

                // A query string is appended only when the serializer produced non-empty
                // parameters; otherwise the endpoint carries no '?'.
                if (urlString != null && !string.IsNullOrEmpty(urlString))
                    endpoint += "?" + urlString;

                var xml = CreateAADECompliantXml(request);

                if (result.Check(xml).HasErrors)
                    return result;

                // The body is sent as UTF-8 with media type application/xml.
                content = new StringContent(xml.Object, Encoding.UTF8, "application/xml");

                if (_configuration.EnableLogging)
                {
                    // The request is logged before it is sent, with the subscription-key header
                    // named as sensitive.
                    HttpLogger.LogRequest(HttpMethod.Post, _httpClient.DefaultRequestHeaders, name, endpoint, xml.Object, KeysSensitive);
                }

            }
            catch (Exception ex)
            {
                // An exception here shows up as HasErrors, so the calling Async method returns
                // without posting.
                result.AddException(ex);
            }
            return result;
        }
        /// <summary>
        /// Labels the recorded exception by type: HttpRequestException becomes "HTTP request
        /// failed", TaskCanceledException becomes "Request timed out", and anything else becomes
        /// "Unexpected error: " followed by its message.
        /// </summary>
        private void HandleException(Result r, Exception ex)
        {
            string msgContext = null;

            if (ex is HttpRequestException)
                msgContext = "HTTP request failed";
            else if (ex is TaskCanceledException)
                msgContext = "Request timed out";
            else if (ex is Exception)
                msgContext = "Unexpected error: " + ex.Message;

            r.AddException(ex, msgContext);
        }

        /// <summary>
        /// GET path for listing clients. It does not go through CommonPreRequest and
        /// CommonPostRequest but repeats their header setup, logging and status check itself, and
        /// parses into AADERequestClientsResponse rather than a ResponseDoc.
        /// </summary>
        private async Task<Result<AADERequestClientsResponse>> RequestClientsAsync(AADERequestClientsRequest request)
        {
            var result = new Result<AADERequestClientsResponse>();

            try
            {
                ConfigureHttpClient(_httpClient);

                string baseUrl = $"{_configuration.GetAADEEndpoint()}/DCL/RequestClients";
                // The query string is built by hand from the request fields instead of by the
                // serializer.
                string url = BuildRequestClientsUrl(baseUrl, request);

                if (_configuration.EnableLogging)
                {
                    HttpLogger.LogRequest(System.Net.Http.HttpMethod.Get, _httpClient.DefaultRequestHeaders, "RequestClients", url, "", KeysSensitive);
                }

                var response = await _httpClient.GetAsync(url);
                var responseContent = await response.Content.ReadAsStringAsync();

                if (_configuration.EnableLogging)
                {
                    HttpLogger.LogResponse(response, KeysSensitive);
                }

                // For a non-success status the body is never parsed; it only feeds the error text.
                if (!response.IsSuccessStatusCode)
                {
                    var httpError = HandleHttpError(response, responseContent);
                    result.Merge(httpError);
                    return result;
                }

                var parseResult = ParseRequestClientsResponse(responseContent);
                result.Merge(parseResult);
            }
            catch (HttpRequestException httpEx)
            {
                result.AddError($"HTTP request failed: {httpEx.Message}");
                result.AddException(httpEx);
            }
            catch (TaskCanceledException timeoutEx)
            {
                result.AddError($"Request timed out: {timeoutEx.Message}");
                result.AddException(timeoutEx);
            }
            catch (Exception ex)
            {
                result.AddError($"Unexpected error: {ex.Message}");
                result.AddException(ex);
            }

            return result;
        }

        #region Configuration and Validation Methods

        /// <summary>
        /// Runs before every request, so configuration values read at that moment are the ones
        /// sent.
        /// </summary>
        private void ConfigureHttpClient(HttpClient httpClient)
        {
            var headers = httpClient.DefaultRequestHeaders;
            SetHeaderValues(headers, "aade-user-id", _configuration.AADEUsername);
            SetHeaderValues(headers, "ocp-apim-subscription-key", _configuration.AADESubscriptionKey);
        }

        private void SetHeaderValues(HttpRequestHeaders headers, string key, string value)
        {
            // Any existing value is removed first, because HttpHeaders.Add would otherwise add a
            // second value under the same name on repeated calls.
            if (headers.Contains(key))
                headers.Remove(key);

            _httpClient.DefaultRequestHeaders.Add(key, value);
        }

        /// <summary>
        /// Checks username, subscription key and endpoint independently and collects every failure
        /// instead of stopping at the first.
        /// </summary>
        private Result ValidateConfiguration()
        {
            var result = new Result();

            if (string.IsNullOrEmpty(_configuration.AADEUsername))
            {
                result.AddError("AADE Username is required in configuration");
            }

            if (string.IsNullOrEmpty(_configuration.AADESubscriptionKey))
            {
                result.AddError("AADE Subscription Key is required in configuration");
            }

            // Validate other AADE URLs
            var baseUrl = _configuration.GetAADEEndpoint();

            if (string.IsNullOrEmpty(baseUrl))
            {
                result.AddError("AADE Endpoint is required in configuration");
            }
            else if (!Uri.TryCreate(baseUrl, UriKind.Absolute, out _))
            {
                result.AddError($"Invalid AADE Endpoint URL: {baseUrl}");
            }

            return result;
        }
        /// <summary>
        /// Turns a non-success response into one status message, plus the body when there is one.
        /// </summary>
        private Result HandleHttpError(HttpResponseMessage response, string content)
        {
            var result = new Result();

            int statusCode = (int)response.StatusCode;
            string reasonPhrase = response.ReasonPhrase;

            switch (statusCode)
            {
                case 401:
                    result.AddError("Authentication failed - check AADE credentials");
                    break;
                case 400:
                    result.AddError("Bad request - check request data");
                    break;
                case 403:
                    result.AddError("Access forbidden - insufficient permissions");
                    break;
                case 404:
                    result.AddError("AADE service endpoint not found");
                    break;
                case 500:
                    result.AddError("AADE internal server error");
                    break;
                case 503:
                    result.AddError("AADE service temporarily unavailable");
                    break;
                // Codes without their own case fall back to the code and reason phrase, e.g.
                // status 502 with reason "Bad Gateway" gives "HTTP 502 Bad Gateway".
                default:
                    result.AddError($"HTTP {statusCode} {reasonPhrase}");
                    break;
            }

            // The raw body is added as a separate error so the server's own explanation is kept.
            if (!string.IsNullOrEmpty(content))
            {
                result.AddError("Response content: " + content);
            }

            return result;
        }

        /// <summary>
        /// Deserializes a ResponseDoc&lt;T&gt; and turns a non-success AADE status into errors. Any
        /// exception, including one raised while reading the status from the result, is recorded as
        /// a parse failure.
        /// </summary>
        private Result<ResponseDoc<T>> ParseClientResponse<T>(string xmlContent) where T : IAADEClientResponse
        {
            Result<ResponseDoc<T>> r = new Result<ResponseDoc<T>>();
            try
            {
                var res = _xmlSerializer.GetClassAttributes(typeof(AADERequestClientsResponse), true);
                r = _xmlSerializer.Deserialize<ResponseDoc<T>>(xmlContent, res.Options);

                var code = r.Object.Response.StatusCode;

                // A missing status code is not treated as failure; only a present value other than
                // Success triggers error reporting.
                if (code.HasValue && code != ResponseTypeStatusCodeEnum.Success)
                {
                    AADEClientResponseError[] errors = r.Object.Response.Errors;

                    // When AADE sends error entries, each becomes its own result item; without
                    // entries only the status code itself is reported.
                    if (errors != null)
                    {
                        foreach (var item in CreateResultItems(errors))
                            r.AddItem(item);
                    }
                    else
                        r.AddError("StatusCode returned " + code.ToString());

                }

            }
            catch (Exception ex)
            {
                r.AddException("Failed to parse SendClient response", ex);
            }

            return r;
        }

        /// <summary>
        /// Maps each AADE error to a ResultItem carrying its message, with its code converted to
        /// text. The projection is lazy and runs when the caller enumerates it, and it requires a
        /// non-null array.
        /// </summary>
        public static IEnumerable<ResultItem> CreateResultItems(AADEClientResponseError[] errors)
        {
            return errors.Select(x => new ResultItem(x.Message, code: x.Code.ToString()));
        }

        /// <summary>
        /// Deserialization errors are merged under a leading "Failed to parse RequestClients
        /// response" message; on success only the parsed object is copied across.
        /// </summary>
        private Result<AADERequestClientsResponse> ParseRequestClientsResponse(string xmlContent)
        {
            var result = new Result<AADERequestClientsResponse>();

            try
            {
                var res = _xmlSerializer.GetClassAttributes(typeof(AADERequestClientsResponse), true);
                var parseResult = _xmlSerializer.Deserialize<AADERequestClientsResponse>(xmlContent, res.Options);

                if (parseResult.HasErrors)
                {
                    result.AddError("Failed to parse RequestClients response");
                    result.Merge(parseResult);
                }
                else
                {
                    result.Object = parseResult.Object;
                }
            }
            catch (Exception ex)
            {
                result.AddError($"Failed to parse RequestClients response: {ex.Message}");
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// DCLID is always present; the other parameters are added only when set, and only the
        /// string values are escaped. For example, DclId 5 and MaxDclId 10 with no VAT number or
        /// token give the base followed by "?DCLID=5&amp;maxdclid=10".
        /// </summary>
        private string BuildRequestClientsUrl(string baseUrl, AADERequestClientsRequest request)
        {
            var url = $"{baseUrl}?DCLID={request.DclId}";

            if (request.MaxDclId.HasValue)
                url += $"&maxdclid={request.MaxDclId.Value}";

            if (!string.IsNullOrEmpty(request.EntityVatNumber))
                url += $"&entityVatNumber={Uri.EscapeDataString(request.EntityVatNumber)}";

            if (!string.IsNullOrEmpty(request.ContinuationToken))
                url += $"&continuationToken={Uri.EscapeDataString(request.ContinuationToken)}";

            return url;
        }

        #endregion

        #region XML Processing Methods

        /// <summary>
        /// Produces the XML body string through XmlDocumentCreator, using the request's namespace,
        /// root and element settings together with the shared serializer.
        /// </summary>
        private Result<string> CreateAADECompliantXml(IXmlApiRequest request)
        {
            Result<string> r = new Result<string>();

            try
            {
                if (request == null)
                {
                    r.AddError("Request cannot be null");
                    return r;
                }

                var xmlDocument = XmlDocumentCreator.CreateXmlDocument(_xmlSerializer, request);

                if (r.Check(xmlDocument).HasErrors)
                    return r;

                r.Object = xmlDocument.Object;

            }
            catch (Exception ex)
            {
                r.AddException("XML creation failed", ex);
            }

            return r;
        }
        #endregion


        #region Client Cancel Methods


        /// <summary>
        /// Same guard sequence as the other POST operations, delegating to CancelClientAsync.
        /// </summary>
        public async Task<Result<ResponseDoc<AADECancelClientResponse>>> CancelClient(AADECancelClientRequest request)
        {
            Result<ResponseDoc<AADECancelClientResponse>> r = new Result<ResponseDoc<AADECancelClientResponse>>();

            try
            {
                // INPUT VALIDATION
                if (request == null)
                {
                    r.AddError("Request cannot be null");
                    return r;
                }

                var configValidation = ValidateConfiguration();
                if (configValidation.HasErrors)
                {
                    r.Merge(configValidation);
                    return r;
                }

                var httpResult = await CancelClientAsync(request);

                if (r.CheckValue(httpResult).HasErrors)
                    return r;
            }
            catch (Exception ex)
            {
                r.AddException($"Failed to cancel client record with AADE", ex);
            }

            return r;
        }

        /// <summary>
        /// Posts the cancel document through the shared pre- and post-request helpers under the
        /// name "CancelClient".
        /// </summary>
        private async Task<Result<ResponseDoc<AADECancelClientResponse>>> CancelClientAsync(AADECancelClientRequest request)
        {
            Result<ResponseDoc<AADECancelClientResponse>> r = new Result<ResponseDoc<AADECancelClientResponse>>();

            try
            {

                if (r.Check(CommonPreRequest("CancelClient", request, out string endpoint, out var content)).HasErrors)
                    return r;

                var response = await _httpClient.PostAsync(endpoint, content);
                var responseContent = await response.Content.ReadAsStringAsync();

                if (r.CheckValue(this.CommonPostRequest<AADECancelClientResponse>(response, responseContent)).HasErrors)
                    return r;
            }
            catch (Exception ex)
            {
                HandleException(r, ex);
            }

            return r;
        }
        #endregion

        #region Client Correlations Methods

        /// <summary>
        /// Same guard sequence as the other POST operations, delegating to ClientCorrelationsAsync.
        /// </summary>
        public async Task<Result<ResponseDoc<AADEClientCorrelationsResponse>>> ClientCorrelations(AADEClientCorrelationsRequest request)
        {
            Result<ResponseDoc<AADEClientCorrelationsResponse>> r = new Result<ResponseDoc<AADEClientCorrelationsResponse>>();

            try
            {
                // INPUT VALIDATION
                if (request == null)
                {
                    r.AddError("Request cannot be null");
                    return r;
                }

                var configValidation = ValidateConfiguration();
                if (configValidation.HasErrors)
                {
                    r.Merge(configValidation);
                    return r;
                }

                var httpResult = await ClientCorrelationsAsync(request);

                if (r.CheckValue(httpResult).HasErrors)
                    return r;


            }
            catch (Exception ex)
            {
                r.AddException($"Failed to correlate client records with AADE", ex);
            }

            return r;
        }

        /// <summary>
        /// Posts the correlations document through the shared helpers under the name
        /// "ClientCorrelations".
        /// </summary>
        private async Task<Result<ResponseDoc<AADEClientCorrelationsResponse>>> ClientCorrelationsAsync(AADEClientCorrelationsRequest request)
        {
            Result<ResponseDoc<AADEClientCorrelationsResponse>> r = new Result<ResponseDoc<AADEClientCorrelationsResponse>>();

            try
            {

                if (r.Check(CommonPreRequest("ClientCorrelations", request, out string endpoint, out var content)).HasErrors)
                    return r;


                var response = await _httpClient.PostAsync(endpoint, content);
                var responseContent = await response.Content.ReadAsStringAsync();

                if (r.CheckValue(this.CommonPostRequest<AADEClientCorrelationsResponse>(response, responseContent)).HasErrors)
                    return r;
            }
            catch (Exception ex)
            {
                HandleException(r, ex);
            }

            return r;
        }



        #endregion


    }
    #region Client Cancel Classes

    /// <summary>
    /// Cancel request whose XML shape is defined by the IXmlApiRequest members below and whose
    /// fields are serialized under the names given in the property attributes.
    /// </summary>
    [APIClassAttributes("aade_dcl_cancel", "DigitalClientCancel", APISchemaKind.EDocument, true)]
    public class AADECancelClientRequest : IXmlApiRequest
    {
        [ModelPropertyAPI("dclId", DataProvision.Number, 10)]
        public long DclId { get; set; }

        [ModelPropertyAPI("entityVatNumber", DataProvision.VATNumber, 20)]
        public string EntityVatNumber { get; set; }

        public AADECancelClientRequest()
        {

        }

        /// <summary>
        /// The VAT number is optional and stays null when omitted.
        /// </summary>
        public AADECancelClientRequest(long dclId, string entityVatNumber = null)
        {
            DclId = dclId;
            EntityVatNumber = entityVatNumber;
        }

        // IXmlApiRequest implementation
        public string GetXmlNamespace() => "http://www.aade.gr/myDATA/dcrcnl/v1.0";
        /// <summary>
        /// Prefix used for the cancel document's namespace when the XML is written.
        /// </summary>
        public string GetNamespacePrefix() => "dcrcnl";
        public string GetSchemaLocation() => "http://www.aade.gr/myDATA/dcrcnl/v1.0 cancelClient-v1.0.xsd";

        /// <summary>
        /// The root element and the data element inside it name the cancel document's structure.
        /// </summary>
        public string GetRootElementName() => "CancelClientDoc";
        public string GetDataElementName() => "cancelClient";

        /// <summary>
        /// The cancel document adds no extra elements beyond the serialized properties.
        /// </summary>
        public XElement[] CreateCustomElements(XNamespace ns) => new XElement[0];
        /// <summary>
        /// Joined to the configured base URL in CommonPreRequest.
        /// </summary>
        public string GetEndpointPath() => "DCL/CancelClient";
    }
    #endregion
}

/*
 * RequestDetails<T> collects what an HTTP call needs, including URL, method, query parameters, a
 * body object, authorization and headers, and turns it into an HttpRequestMessage. GetPostContent
 * serializes the body according to the content type (JSON, XML, raw PDF bytes or form-urlencoded)
 * and caches the resulting HttpContent in a private field. CreateRequestMessage reads that field,
 * so GetPostContent must run first or the message goes out without a body. Query parameters go
 * into the URL for GET, HEAD and DELETE, and for POST when a data object is the body. Credential
 * headers are merged into the shared header collection, and LogRequest prints a readable dump with
 * Authorization masked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using DevExpress.Utils;
using DevExpress.Data;
using System.Diagnostics.CodeAnalysis;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.WebRequests
{
    public class RequestDetails<T> : IRequestDetails
    {
        /// <summary>
        /// Used by JSON body serialization and by GetHttpRequestDetails; only derived classes can
        /// set it.
        /// </summary>
        public JsonSettings Jsonsettings { get; protected set; }
        public JsonSettings JsonsettingsSensitive { get; protected set; }

        public RequestDetails()
        {
            // Parameterless constructor for default initialization
        }

        public RequestDetails(string url, HttpMethods method, Dict parameters, RequestAuthorization cred
            , RequestHeader requestHeader
            , T dataobj)
        {
            Url = url;
            Method = method;
            Parameters = parameters;
            Cred = cred;
            DataObject = dataobj;
            // With no header supplied, the request defaults to a JSON content type.
            Header = requestHeader ?? new RequestHeader(MediaTypes.ApplicationJson);
        }

        public string CreateParametersForUrl()
        {
            // Each key and value is URI-escaped, e.g. {a:"x y", b:1} gives "a=x%20y&b=1". Null
            // Parameters gives null, which adds no query. An empty dictionary gives "", which
            // still adds a bare "?".
            return Parameters == null ? null : String.Join("&", Parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value.ToString())));
        }

        public TimeSpan? Timeout { get; set; }


        /// <summary>
        /// A body exists only for POST. DataObject takes precedence, and Parameters become the body
        /// when DataObject is null; every other method yields null.
        /// </summary>
        protected object GetPostData => Method == HttpMethods.POST
            ? DataObject != null ? (object)DataObject //object is T which could be a dictionary itself
            : Parameters
            : null;

        /// <returns>
        /// --Item1-- - json/xml to be required by remote api.
        /// --Item2-- - json/xml dedicated for logging and safely exposure to log file. This version of 
        /// data hides the actual cridential fields by '****'
        /// </returns>
        protected virtual (string content, string contentMasked) SerializePostContentToJson(bool useForSensitive, JsonSettings setting = null)
        {
            // Falls back to the instance settings. Both may be null, in which case both passes
            // below serialize identically.
            setting = setting ?? Jsonsettings;
            // Remembers the caller's flag so the shared settings object can be restored after the
            // second pass.
            var unmaskSensitive = setting?.UseForSensitive ?? false; //if initial true - serialization is intended to be used for sensitive
            string json = null;
            string jsonSensitive = null;
            if (GetPostData != null)
            {
                json = GetPostData.JSONApi(setting).Content;

                // The second pass runs with UseForSensitive forced true when requested. This
                // mutates the shared settings object, and the next lines restore it.
                if (useForSensitive && setting != null) setting.UseForSensitive = true;
                jsonSensitive = GetPostData.JSONApi(setting).Content;
                if (setting != null) setting.UseForSensitive = unmaskSensitive;
            }
            // A missing body becomes "" so StringContent gets a non-null string; the second item
            // stays null in that case.
            return (json ?? "", jsonSensitive);
        }

        protected virtual IDictionary<string, string> GetPostContentToFormData(bool removeNullValues = false)
        {
            // Null when there is no POST data, which GetPostContent turns into an
            // InvalidOperationException.
            var data = GetPostData?.ToDictionary(removeNullValues, true);
            return data;
        }

        protected virtual (string content, string contentSensitive) SerializePostContentToXML() 
        {
            string xml = "";
            string xmlSensitive = null;
            // A typed body serializes as T. Otherwise the runtime object, usually the Parameters
            // dictionary, is serialized as object. The second item is always null for XML.
            if (GetPostData is T post)
            {
                xml = XML.SerializeObject<T>(post);
            }
            else if (GetPostData is { })
                xml = XML.SerializeObject<object>(GetPostData);

            return (xml, xmlSensitive);
        }

        /// <summary>
        /// Item1 - json/xml to be required by remote api.
        /// Item2 - json/xml dedicated for logging and safely exposure to log file. This version of 
        /// data hides the actual cridential fields by '****'
        /// </summary>
        public (string content, string contentMasked)? PostContentTextPair { get; set; }
        public string PostContentText => PostContentTextPair?.Item1;
        public string PostContentTextMasked => PostContentTextPair?.Item2;

        public HttpContent GetPostContent(Encoding enc = null, MediaTypes? contenttype = null)
        {

            // Only POST and PUT get content. For PUT, GetPostData is null, so a JSON body
            // serializes to "".
            if (Method != HttpMethods.POST && Method != HttpMethods.PUT)
                return null;

            // An explicit content type wins over the one in the header.
            contenttype ??= Header.ContentType;
            string mediatype = RequestHeader.GetMediaTypeValue(contenttype.Value);

            // Once the text pair is set, later calls skip serialization and return the earlier
            // Content even if a different content type is asked for. The PDF and form branches set
            // no text, so they rebuild on every call.
            if (PostContentText == null)
                if (IsJson(contenttype.Value))
                {
                    PostContentTextPair = SerializePostContentToJson(true);
                    // With enc null, StringContent uses UTF-8; the media type string comes from
                    // the enum's attribute.
                    Content = new StringContent(PostContentText, enc, mediatype);
                }
                else if (IsXml(contenttype.Value))
                {
                    PostContentTextPair = SerializePostContentToXML();
                    var xmlBytes = Encoding.UTF8.GetBytes(PostContentText);
                    // No content-type header is set on the XML byte content here.
                    Content = new ByteArrayContent(xmlBytes);
                }
                else if (contenttype.Value == MediaTypes.ApplicationPdf && typeof(T) == typeof(byte[])
                        && DataObject is byte[] pdfBtes)
                {
                    Content = new ByteArrayContent(pdfBtes);
                    // Only the PDF branch copies the request header's content headers onto the
                    // content.
                    Header.AddToContentHeaders(Content.Headers);
                }
                else if (contenttype.Value == MediaTypes.ApplicationFormUrlEncoded)
                {
                    // The argument false keeps null-valued entries, whose handling is left to
                    // ToDictionary.
                    IDictionary<string, string> dict = GetPostContentToFormData(false);
                    if (dict != null)
                        Content = new FormUrlEncodedContent(dict.ToList());
                    else
                        throw new InvalidOperationException("Data required for FormUrlEncoded content.");

                }
                else
                    throw new Exception("Unsupported content type");

            return Content;
        }

        /// <summary>
        /// Cached by GetPostContent and attached by CreateRequestMessage.
        /// </summary>
        private HttpContent Content = null;

        /// <summary>
        /// Depends on every MediaTypes member carrying a DataFormatAttribute whose FormatType is
        /// compared against lowercase "json" or "xml".
        /// </summary>
        public static bool IsJson(MediaTypes contenttype) => EnumUtils.GetEnumAttr<DataFormatAttribute, MediaTypes>(contenttype, false).FormatType == "json";
        public static bool IsXml(MediaTypes contenttype) => EnumUtils.GetEnumAttr<DataFormatAttribute, MediaTypes>(contenttype, false).FormatType == "xml";
        
        /// <param name="contentType">MediaTyoes item[full name like "application/json" OR it's alias like 'json'</param>
        /// <returns>MediatTypes item or the default item if the format has not been recognised </returns>
        static public MediaTypes GetMediaType(string contentType) => 
            EnumUtils.GetAllEnumAttrs<MediaTypes, DataFormatAttribute>().FirstOrDefault(x => x.Item2.ContentType == contentType || x.Item2.FormatType == contentType).Item1;


        string GetUrlParameters
        {
            get
            {
                // Example: a GET to "/items" with {q:"a"} gives "/items?q=a". A POST without
                // DataObject sends Parameters as the body, so nothing is added to the URL.
                var parameters = ((Method == HttpMethods.GET || Method == HttpMethods.HEAD ||
                        Method == HttpMethods.DELETE || (Method == HttpMethods.POST && DataObject != null))
                    ? CreateParametersForUrl() : null)
                    is string params_url ? "?" + params_url : "";

                return parameters;
            }
        }

        public string GetUrl
        {
            get
            {
                return Url + GetUrlParameters;
            }
        }

        public string Url { get; private set; }
        public HttpMethods Method { get; private set; }
        public Dict Parameters { get; private set; }
        public T DataObject { get; private set; }
        public RequestAuthorization Cred { get; private set; }
        public RequestHeader Header { get; private set; }

        public void UpdateCredentials(RequestAuthorization newCred)
        {
            if (newCred is null)
                return;

            Cred = newCred;
        }

        public virtual RequestDetails<T> GetNew(string url, HttpMethods? method = null, Dict parameters = null, RequestAuthorization cred = null, RequestHeader header = null)
        {
            // Starts from a copy of this request; each argument left null keeps the copied value.
            var req = this.Copy(false);
            if (url is not null) req.Url = url;
            if (method != null) req.Method = method.Value;
            if (parameters != null) req.Parameters = parameters;
            if (cred != null) req.Cred = cred;
            if (header != null) req.Header = header ?? new RequestHeader(MediaTypes.ApplicationJson);
            return req;
        }

        public HttpRequestMessage CreateRequestMessage()
        {
            // Any HttpMethods value not listed leaves method null, which the HttpRequestMessage
            // constructor rejects.
            HttpMethod method = null;
            if (Method == HttpMethods.GET)
                method = HttpMethod.Get;
            else
            if (Method == HttpMethods.POST)
                method = HttpMethod.Post;
            else
            if (Method == HttpMethods.HEAD)
                method = HttpMethod.Head;
            else
            if (Method == HttpMethods.PUT)
                method = HttpMethod.Put;
            else
            if (Method == HttpMethods.DELETE)
                method = HttpMethod.Delete;

            var reqmsg = new HttpRequestMessage(method, GetUrl);
            // Null unless GetPostContent ran earlier on this instance.
            reqmsg.Content = Content;
            var headersMsg = reqmsg.Headers;
            if (Timeout != null) reqmsg.SetTimeout(Timeout.Value);

            if (Header?.Accept is string form_accept)
                headersMsg.Accept.ParseAdd(form_accept);

            if (Header?.UserAgent is string user_agent)
                headersMsg.UserAgent.ParseAdd(user_agent);

            if (Cred is not null)
            {
                // Credential key/value headers go into the shared Header dictionary only when the
                // key is absent. An explicitly set header therefore wins, and repeated calls add
                // no duplicates, but the entries stay on this instance.
                headersMsg.Authorization = Cred.ToHeaderAuthorizationValue(reqmsg);
                var kvHeaders = Cred.ToHeaderValues();
                if (kvHeaders != null)
                {
                    foreach (var header in kvHeaders)
                    {
                        if (!Header.ContainsKey(header.Key))
                        {
                            Header.Add(header.Key, header.Value);
                        }
                    }
                }
            }

            if (Header?.CacheControl is not null)
                headersMsg.CacheControl = Header?.CacheControl;

            // Every remaining Header entry, including credential ones merged above, is added as a
            // request header.
            foreach (var kvp in Header)
                headersMsg.Add(kvp.Key, kvp.Value.ToDefaultString());

            return reqmsg;
        }

        public string GetHttpRequestDetails(HttpRequestMessage reqmsg)
        {
            // Sensitive values are shown in full, so this output is not masked.
            var info = new HttpPrintableRequestDetails(reqmsg, this, showSensitiveInfo: true);

            string json = info.JSON(predefined: Jsonsettings);
            json = JsonPrint.PrettyPrintJsonWithInnerJson(json);
            return json;
        }

        public string LogRequest()
        {
            // Building the message also merges credential headers into Header as a side effect.
            var httpRequestMsg = CreateRequestMessage();

            var details = new
            {
                Method = AnsiConsoleExt.AnsiColor(httpRequestMsg.Method.ToString(), ConsoleColor.Blue),
                httpRequestMsg.RequestUri,
                Headers = httpRequestMsg.Headers?.ToDictionary(
                    h => AnsiConsoleExt.AnsiColor(h.Key, ConsoleColor.Red),
                    h => string.Equals(h.Key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "****" : h.Value.First()),
                ContentHeader = httpRequestMsg.Content?.Headers?.ToDictionary(h => h.Key, h => h.Value.First()),
                Content = httpRequestMsg.Content != null ? AnsiConsoleFormat.SerializeContent(httpRequestMsg.Content) : null
            };

            var str = new StringBuilder();
            str.AppendLine($"{details.Method} {details.RequestUri}");

            if (details.Headers != null)
            {
                foreach (var header in details.Headers)
                    str.AppendLine($"{header.Key}: {header.Value}");
            }

            if (details.ContentHeader != null)
            {
                foreach (var header in details.ContentHeader)
                    str.AppendLine($"{header.Key}: {header.Value}");
            }

            return str.ToString();
        }

        public void AddHeaderKeyValue(string key, string value)
        {
            Header.Add(key, value);
        }

        /// <summary>
        /// The header name comes from the enum member's description attribute. A member without one
        /// is silently ignored.
        /// </summary>
        public void AddHeaderKeyValue<TEnum>(TEnum key, string value) where TEnum : struct, System.Enum
        {
            var headerkey = key.GetAttrDesc();
            if (headerkey is not null)
                AddHeaderKeyValue(headerkey, value);
        }
    }

    /// <summary>
    /// A result item that carries a plain message, with Message2 available for a secondary text.
    /// </summary>
    internal class TechnicalResultItem : ResultItem
    {
        public TechnicalResultItem(string message)
        {
            Message = message;
        }

        public string Message2 { get; set; }
    }
}

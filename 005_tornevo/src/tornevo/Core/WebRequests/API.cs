/*
 * Sends HTTP requests described by IRequestDetails and turns the responses into results.
 * GenericWebRequest.ExecuteAsync makes the call and records failures as items on an
 * HttpResponseResult. The Json extensions build on it: they parse the body into dictionaries and
 * wrap each one in an ORM object of type T, created with the supplied mapper. Both Json paths can
 * first cut the JSON out of a larger body with a regular expression whose first capture group
 * holds it. HttpPrintableRequestDetails makes a loggable copy of an outgoing request with
 * credential headers masked.
 */
using tornevo.Core.API;
using tornevo.Core.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using tornevo.Core.ORM.Model;
using System.Net.Http;
using System.Text.RegularExpressions;
using ApiUtils = tornevo.Core.API.Utils;

namespace tornevo.Core.WebRequests
{
    public static class Json
    {
        /// <summary>
        /// When the request did not finish, this returns early with the merged items. Otherwise the
        /// body is deserialized as a list, and each element dictionary is passed with mapper to T's
        /// (dictionary, mapper) constructor. Execute is called without alwaysgetcontent, so the
        /// body of a failed response is never read here.
        /// </summary>
        public static async Task<Result<IEnumerable<T>>> ORMListObject<T,K>(this IRequestDetails req, K mapper, string regex = null) where T : ORMObject<K>, new() where K: ORMapper
        {
            var result = new Result<IEnumerable<T>>();
            var res = await GenericWebRequest.Execute(req);

            result.MergeItems(res);
            if (!result.Finished)
                return result;

            string json;
            if (regex != null)
            {
                // The pattern needs a capturing group, because only group 1's text is treated as
                // JSON. For example, a body like "var x = {...};" can be unwrapped by a pattern
                // that captures the braces.
                json = Regex.Match(res.Object, regex).Groups[1].Value;
            }
            else
            {
                json = res.Object;
            }

            var __ = res.Object != null ? JsonHelper.DeserializeRecursive(json) as List<object> : null;

            var dict = __?.Cast<Dict>();
            // Select is deferred, so the T objects are built only when the caller enumerates
            // Object, and built anew on every enumeration. Activator.CreateInstance throws
            // MissingMethodException if T has no constructor taking these two arguments.
            var list = dict.Select(p => Activator.CreateInstance(typeof(T), new object[] { p, mapper }) as T) as IEnumerable<T>;

            result.Object = list;
            return result;
        }
        /// <summary>
        /// Synchronous single-object counterpart: it waits on ToDict and builds T from the
        /// dictionary and mapper only when the merged result is finished. On failure Object stays
        /// unset and the items carry the errors.
        /// </summary>
        public static Result<T> ORMObject<T, K>(this IRequestDetails req, K mapper, string regex = null) where T : ORMObject<K>, new() where K : ORMapper
        {
            var result = new Result<T>();
            var res = ToDict<T>(req, regex).GetAsyncResult();

            if (result.CheckAndMerge(res).Finished)
            {
                var obj = Activator.CreateInstance(typeof(T), new object[] { res.Object, mapper }) as T;
                result.Object = obj;
            }
            
            return result;
        }

        public static async Task<Result<Dict>> ToDict<T>(IRequestDetails req, string regex)
        {
            Result<Dict> result = new Result<Dict>();
            // alwaysgetcontent is true here, so the body of an error response is still read and
            // stored with the error item.
            var res = await GenericWebRequest.Execute(req, true);           

            result.MergeItems(res);
            if (!result.Finished)
                return result;

            string json;
            if (regex != null)
            {
                json = Regex.Match(res.Object, regex).Groups[1].Value;
            }
            else
            {
                json = res.Object;
            }

            // `as Dict` leaves Object null when the top level of the JSON is not an object, for
            // example an array.
            if (json != null)
                result.Object = JsonHelper.DeserializeRecursive(json) as Dict;
            return result;
        }
    }

    public static class GenericWebRequest
    {
        public async static Task<HttpResponseResult> Execute(IRequestDetails req, bool alwaysgetcontent = false, bool countDuration = false)
        {
            return await ExecuteAsync(req, alwaysgetcontent, countDuration);
        }

        /// <summary>
        /// Exceptions raised while building, sending or reading are caught and kept as items in
        /// result.Items. Non-success statuses add an HttpResponseResultItem. Every path inside the
        /// try returns through LogResponse.
        /// </summary>
        public async static Task<HttpResponseResult> ExecuteAsync(IRequestDetails req, bool alwaysgetcontent = false, bool countDuration = false)
        {
            var result = new HttpResponseResult();

            System.Diagnostics.Stopwatch stopwatch = null;
            if (countDuration)
            {
                stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
            }

            var headers = req.Header;

            // This changes the caller's header object, so the default user agent stays set on req
            // for later calls.
            if(headers.UserAgent == null)
                headers.SetDefaultUserAgent();

            {        
                // This is a process-wide setting, not one scoped to this request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                var client = Alneria.WebRequests.HttpClientWrapperFactory.Get();

                HttpResponseMessage httpResponse = null;           

                try
                {      
                    // build request.
                    result.RequestTimestamp = Configuration.Now;
                    var content = req.GetPostContent();

                    var request = req.CreateRequestMessage();

                    // The body is read as text, run through ModifyContentForDebugging and replaced
                    // by a new StringContent. The original Content-Type is copied back because
                    // StringContent sets its own text/plain type.
                    if (AppConfiguration.Current.RemoveWhitespacesAndNewlinesInStringContent)
                    {
                        string postContent = ModifyContentForDebugging(request.Content.ReadAsStringAsync().GetAwaiter().GetResult());

                        var contentType = request.Content.Headers.ContentType;
                        request.Content = new StringContent(postContent);
                        request.Content.Headers.ContentType = contentType;
                    }
                    bool printDebugInfoAlways = false;


                    {
                        // Logging errors are swallowed so a failing formatter cannot stop the
                        // request from being sent.
                        if (printDebugInfoAlways || Configuration.LogQueries)
                        {
                            try
                            {
                                ApiUtils.AnsiConsoleFormat.LogHttpRequest(req, request, false);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // execute request.
                    httpResponse = await client.SendAsync(request);

                    result.ResponseTimestamp = result.TimeStamp = Configuration.Now;
                    result.StatusCode = httpResponse.StatusCode;

                    result.IsSuccessStatusCode = httpResponse.IsSuccessStatusCode;

                    result.ResponseHeaders = httpResponse.Headers;

                    // For error responses Object stays null unless alwaysgetcontent is set.
                    if (alwaysgetcontent || httpResponse.IsSuccessStatusCode)
                    {
                        result.Object = GetTextContent(httpResponse);                     
                    }                   

                    if (httpResponse.IsSuccessStatusCode)
                    {
                        // The finally block still runs before the caller gets this value, so
                        // Duration is filled in and the response disposed; the body was already
                        // copied into result.Object.
                        return LogResponse(result, true);
                    }
                    else
                    {                       

                        if (!httpResponse.IsSuccessStatusCode)
                        {
                            // Error statuses do not throw. The status, the URL, any body read
                            // above and the response time are recorded, and control continues to
                            // the final LogResponse.
                            result.Items.Add(new HttpResponseResultItem(httpResponse, req.Url, result.Object, result.ResponseTimestamp));
                        }
                        
                    }
                    content = null;
                    request = null;
                                                                                
                }
                catch (HttpRequestException ex)
                {
                    // Handle any exceptions that occurred.
                    var item = new HttpResponseExceptionItem(
                        ex,
                        null,
                        httpResponse?.ReasonPhrase,
                        httpResponse?.StatusCode, // .NET Framework's HttpRequestException carries no status code
                        result.Object,
                        result.ResponseTimestamp
                    );

                    // If SendAsync itself threw, httpResponse is still null, so the reason and
                    // status passed here are null.
                    result.Items.Add(item);
                }
                catch (Exception ex)
                {
                    // Any other exception, such as the TaskCanceledException from an HttpClient
                    // timeout, is kept as a generic item instead of propagating.
                    var item = new ResultRequestExceptionItem(ex);

                    result.Items.Add(item);
                }
                finally
                {
                    // The measured time runs from before the header defaults to here, so it
                    // includes sending and reading the body.
                    if (countDuration)
                    {
                        stopwatch?.Stop();
                        result.Duration = stopwatch.Elapsed;
                    }

                    httpResponse?.Dispose();
                }
                return LogResponse(result, true);
            }
        }

        private static string ModifyContentForDebugging(string originalContent)
        {
            string modifiedContent = originalContent;

            return modifiedContent;
        }

        /// <summary>
        /// For the listed image media types the raw bytes are base64-encoded, so a 3-byte image
        /// becomes a 4-character string. Anything else is decoded as text. Both reads block on the
        /// async calls.
        /// </summary>
        static string GetTextContent(HttpResponseMessage response)
        {
            // Determine the media type or content type of the response.
            string mediaType = response.Content.Headers.ContentType?.MediaType;

            // Check whether the response content is an image based on its media type.
            if (mediaType != null && (mediaType == "image/jpeg" || mediaType == "image/png" || mediaType == "image/gif" ||
                                    mediaType == "image/bmp" || mediaType == "image/svg+xml" || mediaType == "image/webp"))
            {
                // Handle image response content.
                var imageBytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();

                // Convert the image content to a base64-encoded string:
                string base64Image = Convert.ToBase64String(imageBytes);

                return base64Image;
            }
            else
            {
                // Content is not an image, read as a string.
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
        
        /// <summary>
        /// Returns r unchanged so callers can log and return in one expression. Nothing is logged
        /// unless both enableLog and Configuration.LogQueries are true; in that case the ANSI
        /// console formatter is used.
        /// </summary>
        public static HttpResponseResult LogResponse(HttpResponseResult r, bool enableLog = false)
        {
            if (enableLog)
            {
                if (Configuration.LogQueries)
                {
                    if (Configuration.ConsoleOut.IsTerminal || enableLog)
                        ApiUtils.AnsiConsoleFormat.LogHttpResponse(r);
                    else
                        Log.WriteResult(r, null, true);
                }
            }
            return r;
        }
        
    }

    public class HttpPrintableRequestDetails
    {
        private readonly string[] sensitiveHeaders = { "Authorization", "Cookie" };

        private readonly bool enableSensitiveHeaders = false;

        /// <summary>
        /// Authorization and Cookie values are replaced by SensitiveReplacement unless
        /// showSensitiveInfo is true. Only the first value of each header is kept, so a header sent
        /// twice shows one entry.
        /// </summary>
        public HttpPrintableRequestDetails(HttpRequestMessage reqmsg, IRequestDetails req, bool prettyPrint = true, bool showSensitiveInfo = false)
        {
            var sensHead = enableSensitiveHeaders || showSensitiveInfo ? new string[] { } : sensitiveHeaders;

            Method = reqmsg.Method.ToString();
            RequestUri = reqmsg.RequestUri;

            Headers = reqmsg.Headers?.ToDictionary(h => h.Key, h => sensHead.Contains(h.Key) ? ApiUtils.Serialization.JsonUtils.SensitiveReplacement : h.Value.First());
            ContentHeader = reqmsg.Content?.Headers?.ToDictionary(h => h.Key, h => sensHead.Contains(h.Key) ? ApiUtils.Serialization.JsonUtils.SensitiveReplacement : h.Value.First());

            // Text already held by req takes precedence over serializing the message content
            // again, and only non-empty text is pretty-printed.
            var text = req.PostContentText ?? (reqmsg.Content != null ? ApiUtils.AnsiConsoleFormat.SerializeContent(reqmsg.Content).Text : null);
            Content = (ApiUtils.TextUtils.IsNotEmpty(text)) && prettyPrint ? ApiUtils.Serialization.JsonPrint.PrettyPrintJsonWithInnerJson(text, 10) : text;
        }

        [ModelAttributesAPI]
        public string Method { get; set; }

        [ModelAttributesAPI]
        public Uri RequestUri { get; set; }

        [ModelAttributesAPI]
        public Dictionary<string, string> Headers { get; set; }

        [ModelAttributesAPI]
        public Dictionary<string, string> ContentHeader { get; set; }

        [System.Text.Json.Serialization.JsonConverter(typeof(ApiUtils.Serialization.RawStringConverter))]
        [ModelProperty("Content")]
        public string Content { get; set; }
    }
}

/*
 * Sends one HTTP request described by a RequestDetails and returns the response body as text.
 * Execute builds either a query string or a JSON body from the parameters, sets the Accept header
 * and optional Basic credentials, then reads the whole response. ExecuteResult wraps Execute so
 * that any exception becomes an error message on a Result instead of propagating. The Json helpers
 * call ExecuteResult, while Execute stays public for callers that want exceptions.
 */
using tornevo.Core.API;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace tornevo.Core.WebRequests
{
    public static class GenericWebRequest
    {
        internal static Result<string> ExecuteResult(RequestDetails req)
        {
            var results = new Result<string>();
            try
            {
                var resp = Execute(req);
                results.Object = resp;
                return results;
            }catch(Exception e)
            {
                // Only the message is kept and the exception itself is dropped, although failures
                // from GetResponse were already logged inside Execute.
                results.AddError(e.Message);
                return results;
            }
        }
        public static string Execute(RequestDetails req)
        {
            var method = req.Method;
            var Params = req.Parameters;

            var url = req.Url;
            var header = req.Header;
            var cred = req.Cred;

            var postData = (string)null;////All params

            if (method == "POST" && Params != null)
                postData = JsonConvert.SerializeObject(Params);

            var getData = (string)null;////All params
            // GET parameters become a query string: {a:1, b:null} gives a=1&b=, and the URL gains
            // ?a=1&b=. Keys and values are concatenated as they are.
            if (method == "GET" && Params != null)
                getData = String.Join("&", Params.Select(p => p.Key + "=" + p.Value?.ToString()));
                        
            if (method == "GET")
            {
                if (getData != null)
                    url = url + "?" + getData;
            }

            // This static setting is process-wide, so it also affects later HttpWebRequest
            // connections made anywhere in the process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.ContentType = "application/json";

            httpWebRequest.Method = method;

            httpWebRequest.Accept = header?.Item1;
            httpWebRequest.KeepAlive = true;
            httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2;)"; // custom user agent


            // if it requires login
            if (cred != null)
            {
                var byteArray = Encoding.ASCII.GetBytes(cred.Value.Item1 + ":" + cred.Value.Item2);
                var base64data = Convert.ToBase64String(byteArray);

                httpWebRequest.Headers.Add(HttpRequestHeader.Authorization, "Basic " + base64data);
            }


            // The body is written before GetResponse is called. For a POST without parameters,
            // postData is null, nothing is written, and an empty body is sent.
            if (method == "POST")
            {

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    var x = postData;
                    streamWriter.Write(x);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }

            try
            {
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    return result;
                }
            }catch(Exception e)
            {
                Log.Exc(e);
                throw;
            }
        }

    }
}

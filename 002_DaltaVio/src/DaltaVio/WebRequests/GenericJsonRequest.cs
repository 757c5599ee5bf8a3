/*
 * Sends a JSON POST to a fixed web API and hands back the raw reply text. Execute serializes the
 * argument dictionary with JavaScriptSerializer, appends the method name to the base address and
 * passes both to ExecutePost. ExecutePost writes the body and reads the whole response as a
 * string. Nothing here catches errors, so a WebException from a non-success reply or a failed
 * connection reaches the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using tornevo.Core;

namespace DaltaVio.WebRequests
{
    internal static class GenericJsonRequest
    {
        
        internal static string Execute(string method, Dict arguments)
        {
            // Serialize our concrete class into a JSON String
            var stringPayload = (new JavaScriptSerializer()).Serialize(arguments);

            // Make the request
            var ret = ExecutePost(string.Format("https://api.service.example/prod/{0}", method), stringPayload);

            return ret;
        }

        private static string ExecutePost(string url, string postfields)
        {
            // Sets TLS 1.2 for the whole process, not only this request, before the connection is
            // created.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var httpWebRequest = (HttpWebRequest) WebRequest.Create(url);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = true;

            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                var json = postfields;

                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }

            var httpResponse = (HttpWebResponse) httpWebRequest.GetResponse();

            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                var result = streamReader.ReadToEnd();
                return result;
            }
        }
    }
}

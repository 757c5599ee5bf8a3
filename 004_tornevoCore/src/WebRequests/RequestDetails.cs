/*
 * Holds the URL, HTTP method, parameters, optional Basic credentials and optional Accept header
 * for one request, read by GenericWebRequest.Execute. Properties are set only by the constructor
 * or on copies made by GetNew.
 */
using tornevo.Core.API;

namespace tornevo.Core.WebRequests
{
    /// <summary>
    /// A class with all request details - mainly parameters towards the server
    /// </summary>
    public class RequestDetails
    {
        
        public RequestDetails(string url, string method, Dict parameters, (string,string)? cred = null, (string,string)? header = null)
        {
            Url = url;
            Method = method;
            Parameters = parameters;

            Cred = cred;
            Header = header;
        }
        public string Url { get; private set; }
        public string Method { get; private set; }
        public Dict Parameters { get; private set; }
        public (string,string)? Cred { get; private set; }
        public (string, string)? Header { get; private set; }

        /// <summary>
        /// Returns a variant built from Copy() of this instance, overriding only the arguments that
        /// are not null. For example, GetNew("u2") keeps the method, parameters, credentials and
        /// header, so passing null can never clear an existing field.
        /// </summary>
        internal RequestDetails GetNew(string url, string method = null, Dict parameters = null, (string, string)? cred = null, (string, string)? header = null)
        {
            var result = this.Copy();
            if (url != null)
                result.Url = url;

            if (method != null)
                result.Method = method;

            if (parameters != null)
                result.Parameters = parameters;

            if (cred.HasValue)
                result.Cred = cred;

            if (header.HasValue)
                result.Header = header;

            return result;
        }
    }
}

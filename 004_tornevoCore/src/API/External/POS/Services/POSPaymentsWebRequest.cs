using System.Collections.Generic;

namespace tornevo.Core.API.External.POS.Services {
    public class POSPaymentsWebRequest
    {
        public static void SetGzipEncoding(IDictionary<string, string> headers)
        {
            // Add throws if the headers already hold Content-Encoding, so call this once per
            // header set.
            headers.Add("Content-Encoding", "gzip");
        }
    }
}

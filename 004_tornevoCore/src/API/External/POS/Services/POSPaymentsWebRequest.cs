using System.Collections.Generic;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.API.External.POS.Services {
    public class POSPaymentsWebRequest
    {
        public static void SetGzipEncoding(IDictionary<string, string> headers)
        {
            // Add throws if the headers already hold Content-Encoding, so call this once per
            // header set.
            headers.Add("Content-Encoding", "gzip");
        }

        /// <summary>
        /// The JSON settings of the payment providers' requests and responses: field names come from
        /// the models' API attributes, null values are left out.
        /// </summary>
        public static JsonSettings GetJsonSettings(bool enableMaskForSensitive = true)
            => JsonUtils.GetSettings(enableMaskForSensitive, new JsonResolverSettings(),
                nullValueHandling: Newtonsoft.Json.NullValueHandling.Ignore);
    }
}

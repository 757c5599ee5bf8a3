using System.Collections.Generic;
using Newtonsoft.Json;

namespace tornevo.Core.WebRequests.Ecos
{
    /// <summary>
    /// The body of a rejected request (HTTP 400): the reasons and, for a document, what myDATA said.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.7.0 (NJsonSchema v10.6.7.0 (Newtonsoft.Json v12.0.0.0))")]
    public partial class BadRequestResponse : BaseResponse
    {
        [Newtonsoft.Json.JsonProperty("errors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> Errors { get; set; }

        [Newtonsoft.Json.JsonProperty("errorMessage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorMessage { get; set; }

        [Newtonsoft.Json.JsonProperty("signatureData", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SignatureData { get; set; }

        [Newtonsoft.Json.JsonProperty("myDataRequest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MyDataRequest { get; set; }

        [Newtonsoft.Json.JsonProperty("myDataResponse", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MyDataResponse { get; set; }

        [Newtonsoft.Json.JsonProperty("myDataErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Int32StringKeyValuePair> MyDataErrors { get; set; }
    }
}

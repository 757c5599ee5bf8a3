/*
 * Sends provider requests through GenericWebRequest and turns the JSON reply into a
 * ProviderResult, unwrapping an API Gateway proxy response when one is present.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Amazon.Lambda.APIGatewayEvents;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using InvoiceSummaryType = tornevo.Core.ORM.Model.myDATA.InvoiceSummaryType;

namespace tornevo.Core.WebRequests.Provider {

    public class ProviderWebRequest {
        public static async Task<ProviderResult<Tres>> Execute<Treq, Tres>(RequestDetails<Treq> req) where Tres : class {
            var r = new ProviderResult<Tres>();

            var resp_execute = await GenericWebRequest.ExecuteAsync(req);

            r.MergeItems(resp_execute);
            // Transport problems end the call here, while the result still holds the merged items.
            if (!r.Finished) return r;

            if (resp_execute.Object is not null) {
                var resp_apigateway = new InvoiceSummaryType();

                var res_apigateway = JsonConvert.DeserializeObject<APIGatewayProxyResponse>(resp_execute.Object);

                // Each deserializing branch replaces r, so items merged from the transport result
                // are not carried over.
                if (res_apigateway.Body is not null) r = JsonConvert.DeserializeObject<ProviderResult<Tres>>(res_apigateway.Body);
                else if (typeof(Tres) == typeof(ProviderAPIInvoicesResult)) r = JsonConvert.DeserializeObject<ProviderResult<Tres>>(resp_execute.Object);
                else if (typeof(Tres) == typeof(ProviderResultResponse)) r = JsonConvert.DeserializeObject<ProviderResult<Tres>>(resp_execute.Object);
                else if (JsonConvert.DeserializeObject<ProviderResult<Tres>>(resp_execute.Object) is var provres && provres is not null) r = provres;
            }

            return r;
        }

        public static async Task<ProviderResult<ProviderResponseType>> ExecuteProviderResultResponse<Treq>(InvRequestKind requestkind, RequestDetails<Treq> req) {
            var r = new ProviderResult<ProviderResponseType>(requestkind);

            var resp_execute = await GenericWebRequest.Execute(req);

            r.MergeItems(resp_execute);

            // Unlike Execute, the body is parsed even after a failed merge, and the result built
            // with requestkind is replaced.
            if(resp_execute.Object is not null) r = JsonConvert.DeserializeObject<ProviderResult<ProviderResponseType>>(resp_execute.Object);

            return r;
        }

        public static void SetGzipEncoding(IDictionary<string, string> headers) {
            // Only labels the body as gzip; the caller does the compressing. A dictionary that
            // already holds Content-Encoding throws here.
            headers.Add("Content-Encoding", "gzip");
        }
    }
}

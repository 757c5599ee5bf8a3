/*
 * Sends Parochos requests through GenericWebRequest and turns the JSON reply into typed results.
 * It does not log responses. The body is read as a whole ParochosResult envelope rather than the
 * bare response type. ExecuteProviderResultResponse deserializes the whole reply into a
 * ProviderResult. SetGzipEncoding adds compression headers.
 */
using tornevo.Core.API;
using tornevo.External.API.Parochos;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.API.Utils;
using System;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections.Generic;

namespace tornevo.Core.WebRequests
{
    public class ParochosWebRequest
    {
        public static async Task<ParochosResult<Tres>> Execute<Treq, Tres>(RequestDetails<Treq> req, InvRequestKind? reqkind, bool logrequests = false) where Treq : CommonRequest where Tres : class
        {
            var r = new ParochosResult<Tres>(reqkind);
            var resp_execute = await GenericWebRequest.Execute(req, true, false);

            // Both the result state and the message items of the transport response are copied
            // before the Finished check, so a failure returns with both.
            r.Merge(resp_execute);
            r.MergeItems(resp_execute);

            if (!r.Finished)
                return r;
            var resp_text = resp_execute.Object;

            if (resp_text != null)
            {
                var settings = JsonUtils.GetSettings(false, new JsonResolverSettings()); // we don't need to convert all values (such as xml included data)
                // Reading the body as a complete ParochosResult envelope means status and messages
                // sent by the server are merged along with the payload.
                var res_des = JsonUtils.Deserialize<ParochosResult<Tres>, Tres>(resp_text, settings);

                r.Merge(res_des);
                r.MergeItems(res_des);
                if (res_des.Finished)
                    r.Object = res_des.Object;
            }

            return r;
        }

        public static async Task<ProviderResult<ProviderResponseType>> ExecuteProviderResultResponse<Treq>(InvRequestKind requestkind, RequestDetails<Treq> req) 
        {
            var r = new ProviderResult<ProviderResponseType>(requestkind, null, null);
            var resp_execute = await GenericWebRequest.Execute(req, true, false);
            
            r.MergeItems(resp_execute);

            var resp_text = resp_execute.Object;
            if (resp_text != null)
            {
                // Overwrites r, discarding the items merged from the transport call whenever a
                // body is present.
                r = Newtonsoft.Json.JsonConvert.DeserializeObject<ProviderResult<ProviderResponseType>>(resp_text);
            }
            return r;
        }

        public static void SetGzipEncoding(IDictionary<string, string> headers)
        {
            headers.Add("Content-Encoding", "gzip");
            headers.Add("Content-Transfer-Encoding", "base64");
        }
    }
}

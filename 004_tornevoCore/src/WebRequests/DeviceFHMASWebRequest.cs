/*
 * Sends device requests through GenericWebRequest and turns the returned JSON text into typed
 * results. Execute logs the raw response and stops early on transport failure. Otherwise it
 * deserializes the body into the response type and copies its messages and object into a
 * ParochosResult. ExecuteProviderResultResponse instead deserializes the whole body as a
 * ProviderResult.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model;
using tornevo.Core.SignBox;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using System;
using System.Text;
using System.Threading.Tasks;

namespace tornevo.Core.WebRequests
{
    public class DeviceFHMASWebRequest
    {
        public static async Task<ParochosResult<Tres>> Execute<Treq, Tres>(RequestDetails<Treq> req, InvRequestKind? reqkind, bool logrequests = false) where Treq : DeviceCommonRequest where Tres : DeviceCommonResponse
        {
            var resp_execute = await GenericWebRequest.Execute(req, true);
            var r = new ParochosResult<Tres>(reqkind);

            GenericWebRequest.LogResponse(resp_execute, logrequests);
            r.MergeItems(resp_execute);

            // Transport errors are already merged into r, so a failed call returns them without
            // trying to parse the body.
            if (!r.Finished)
                return r;

            var resp_text = resp_execute.Object;
            if (resp_text != null)
            {
                var utilsSettings = JsonUtils.GetSettings(false, new JsonResolverSettings());
                var res_des = JsonUtils.Deserialize<Tres>(resp_text, utilsSettings);

                r.Merge(res_des);

                // The object is copied only when deserialization finishes, so a parse failure
                // leaves r.Object unset while its messages are still merged.
                if (res_des.Finished)
                    r.Object = res_des.Object;
            }

            return r;
        }

        public static async Task<ProviderResult<ProviderResponseType>> ExecuteProviderResultResponse<Treq>(InvRequestKind requestkind, RequestDetails<Treq> req)
        {
            var r = new ProviderResult<ProviderResponseType>(requestkind, null, null);
            var resp_execute = await GenericWebRequest.Execute(req, true);

            r.MergeItems(resp_execute);

            var resp_text = resp_execute.Object;
            if (resp_text != null)
            {
                // Replaces r entirely, so items merged from the transport call are dropped
                // whenever a body comes back.
                r = Newtonsoft.Json.JsonConvert.DeserializeObject<ProviderResult<ProviderResponseType>>(resp_text);
            }
            return r;
        }

        public static void SetGzipEncoding(System.Collections.Generic.IDictionary<string, string> headers)
        {
            // Uses Add, so a headers collection that already holds either key makes a standard
            // dictionary throw.
            headers.Add("Content-Encoding", "gzip");
            headers.Add("Content-Transfer-Encoding", "base64");
        }
    }
}

using tornevo.Core.ORM.Model;
using static tornevo.Core.Configuration;
using System;
using System.Collections.Generic;
using static tornevo.Core.API.Utils.EnumUtils;
using System.Data;
using tornevo.Core.ORM;
using tornevo.Core.API.Utils;
using tornevo.Core.WebRequests;
using System.Threading.Tasks;
using System.Net;
using System.Linq;
using tornevo.Core.API.Authentication;
using System.Net.Http.Headers;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.API.Utils.Serialization;
using System.Data.Common;
using System.Net.NetworkInformation;
using IO.Swagger.Model;
using tornevo.Core.API.mydata;
using Tlk.API.Licensing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static tornevo.Core.API.Utils.Serialization.JsonUtils;
using Invoices = tornevo.Core.API.Invoices;
using Invoice = tornevo.Core.ORM.Model.Invoice;

namespace tornevo.Core.API
{
    // Login to a Square merchant account: called by nothing, and the Square client it names
    // (APPForms, CreateAuthCredentials, Water, V1SquareMerchant...) is not in the tree, so this part
    // stays out of the build (README).
    public partial class Invoices
    {
        public static async Task<Result<ProviderInvoicingClient>> LoginToAnyAPI()
        {
            var r = new Result<ProviderInvoicingClient>();

            var ids = Configuration2.data.GetExtAppIdClients(APPForms.AF_SQUAREAPI);

            // Only the first configured client is used. With none, the check fails and the method
            // returns at once.
            var login_id = ids.FirstOrDefault();

            if (!r.Check(login_id))
                return r;

            var auth = CreateAuthCredentials.GetSquareSecretAccessTokenBy(login_id);
            // These headers are built but never used, because both requests pass null headers.
            var headers = new SortedDictionary<string, string>
            {
                {"Content-Type", "application/json"},
                {"Square-Version", "2020-09-20"}
            };

            var squareUrl = Water.ApiUrlBuilder.GetSquareApiUrl(login_id.UserId, login_id.Baseurl);

            var request_login = new RequestDetailsAPI(squareUrl + @"/merchants/me", HttpMethods.POST, auth, headers: null);
            var request_squaretat = new RequestDetailsAPI(squareUrl + @"/merchants/tat", HttpMethods.POST, auth, headers: null);


            var rules_ts_squaretat = new ProviderValidatorRules();
            rules_ts_squaretat.AddRequiredFieldsEnd<V1SquareMerchant>(nameof(V1SquareMerchant.id), nameof(V1SquareMerchant.name), nameof(V1SquareMerchant.country), nameof(V1SquareMerchant.currency));

            var rules_ts_login = new ProviderValidatorRules();
            rules_ts_login.AddRequiredFieldsEnd<LoginSquareMerchant>(nameof(LoginSquareMerchant.legal_name), nameof(LoginSquareMerchant.country), nameof(LoginSquareMerchant.currency));

            var res_squaretat = await ProviderWebRequest.ExecuteProviderResultResponse(InvRequestKind.SquareGetSquaremerchantAsSquare, request_squaretat);
            // This reads res_squaretat.Object before checking Finished, so it relies on the
            // request result always carrying an object.
            var validity_squaretat = res_squaretat.Object.ValidateResponse<V1SquareMerchant>(rules_ts_squaretat);
            var validity_login = ValidResponse(request_login, typeof(LoginSquareMerchant), rules_ts_login, 0);

            // The merchant response is used first. If it finished but is invalid, only its message
            // is reported and the login response is not tried. The login response is a fallback
            // only when the merchant request did not finish.
            if (res_squaretat.Finished && validity_squaretat.Valid)
            {
                r.Object = new ProviderInvoicingClient(validity_squaretat.ValueObject);
                var res_sq = r.CheckAndMerge(res_squaretat);
                if (!res_sq.Finished)
                {
                    r.Finished = false;
                }
            }
            else if (res_squaretat.Finished && res_squaretat.Object.Content != null)
            {
                r.Finished = false;
                try
                {
                    var res_squaretat_obj = JsonConvert.DeserializeObject<JObject>(res_squaretat.Object.Content);
                    if (res_squaretat_obj != null)
                        if (res_squaretat_obj.ContainsKey("message"))
                            r.messages.Add((res_squaretat_obj.Value<string>("message")));
                }
                catch (Exception exc) { }
            }
            else if (validity_login.Valid && validity_login.ValueObject != null)
            {
                r.Object = new ProviderInvoicingClient(validity_login.ValueObject);
                var res_sq = r.CheckAndMerge(res_squaretat);
                if (!res_sq.Finished)
                {
                    r.Finished = false;
                }
            }
            else//merge messages (again)
            {
                r.Finished = false;
                r.CheckAndMerge(res_squaretat);
            }

            return r;
        }
    }
}

/*
 * Wraps the LimeLM licensing web API. Each public method builds a list of form fields that names
 * one API method and its arguments, then passes it to PostRequest. PostRequest adds the key and
 * the json format, URL-encodes the fields, posts them, decompresses and unwraps the reply, and
 * parses it into a Result<Dict>. The endpoint, key, product id and version id are set once by the
 * constructor and read by every call. The search and generate calls also pull the key list out of
 * the reply, and the typed variants pass it through LimeLMMapper to get ProductKey objects.
 */
namespace tornevo.Core.API.ProductKeys
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Web;
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.Model;
    using Log = tornevo.Core.Log;

    public class LimeLM
    {
        /// <summary>
        /// PostRequest refuses to send anything while this is null or whitespace, and adds an error
        /// instead.
        /// </summary>
        private string api_key = null;
        private string post_url = "https://wyday.com/limelm/api/rest/";

        /// <summary>
        /// Ids are stored as strings because PostRequest only encodes string or string[] values.
        /// </summary>
        private string product_id = "0";

        private string version_id = "0";

        /// <summary>
        /// When true, every request is routed through Configuration.Webproxy.
        /// </summary>
        private bool usewebroxy = true;
        private LimeLMMapper limelmmapper = null;

        /// <summary>
        /// A null post_url keeps the field's default endpoint. The numeric ids are converted to
        /// text once here, for example 42 becomes "42".
        /// </summary>
        public LimeLM(string api_key, int product_id, int version_id, string post_url = null, bool usewebroxy = true)
        {
            this.post_url = post_url ?? this.post_url;
            this.api_key = api_key;
            this.product_id = product_id.ToString();
            this.version_id = version_id.ToString();
            this.usewebroxy = usewebroxy;

            this.limelmmapper = new LimeLMMapper(null, null, 0, 0);
        }


        #region PublicMethods
        /// <summary>
        /// A null type is left out of the request, so only name, version and the required flag are
        /// sent.
        /// </summary>
        public Result<Dict> AddFeature(string name, bool required, string type)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.feature.add"),
                new KeyValuePair<string, object>("version_id", this.version_id),
                new KeyValuePair<string, object>("name", name),
                new KeyValuePair<string, object>("required", required ? "true" : "false")
            };

            if (type != null)
                post_data.Add(new KeyValuePair<string, object>("type", type));

            return this.PostRequest(post_data);
        }

        /// <summary>
        /// Maps the raw key dictionaries from AdvancedSearch_Dict into ProductKey objects. If the
        /// search did not finish, or the mapper returns null or an empty list, Object is left
        /// unset, so callers cannot tell "no keys" from a failed search by Object alone.
        /// </summary>
        public Result<ProductKey[]> AdvancedSearch(LimeLMRequest input, bool includeacts = false, bool includefeatures = true)
        {
            var result = new Result<ProductKey[]>();
            var r0 = this.AdvancedSearch_Dict(input, includeacts, includefeatures);
            if (r0.Finished)
            {
                Dict[] dicts = r0.Object;
                List<ProductKey> newlist = this.limelmmapper.ListProductKeys(dicts);
                if(newlist != null && newlist.Count>0)
                    result.Object = newlist.ToArray();
            }
            return result;
        }
        /// <summary>
        /// Filters keys by feature values. A non-empty AFM matches the "owner" feature exactly, and
        /// SecondaryOwnerAFM matches "secondary_owners" by wildcard.
        /// </summary>
        public Result<Dict[]> AdvancedSearch_Dict(LimeLMRequest input, bool includeacts = false, bool includefeatures = true)
        {
            List<ProductKeyFeatureRequest> features = new List<ProductKeyFeatureRequest>();
            if (!string.IsNullOrWhiteSpace(input.AFM))
            {
                features.Add(new ProductKeyFeatureRequest("owner", input.AFM, MatchKindEnum.Exact));
            }
            if (!string.IsNullOrWhiteSpace(input.SecondaryOwnerAFM))
            {
                features.Add(new ProductKeyFeatureRequest("secondary_owners", input.SecondaryOwnerAFM, MatchKindEnum.Wildcard));
            }

            // The three feature arrays are index-aligned, so entry i of each describes one filter.
            // MatchKind is lowercased, so Exact is sent as "exact". With no filters the arrays are
            // empty, and PostRequest then writes no feature fields at all. One flag requests both
            // activations and deactivations.
            var post_data = new List<KeyValuePair<string, object>>
             {
                 new KeyValuePair<string, object>("version_id", this.version_id),
                 new KeyValuePair<string, object>("product_id", this.product_id),
                 new KeyValuePair<string, object>("method", "limelm.pkey.advancedSearch"),
                 new KeyValuePair<string, object>("num", "10000"),
                 new KeyValuePair<string, object>("feature_name", features.Select(x => x.Name).ToArray()),
                 new KeyValuePair<string, object>("feature_value", features.Select(x => x.Value).ToArray()),
                 new KeyValuePair<string, object>("feature_match", features.Select(x=>x.MatchKind.ToString().ToLower()).ToArray()),
                 new KeyValuePair<string, object>("get_acts", includeacts ? "true" : "false"),
                 new KeyValuePair<string, object>("get_deacts", includeacts ? "true" : "false"),
                 new KeyValuePair<string, object>("get_features", includefeatures ? "true" : "false")
             };
            var r1 = this.PostRequest(post_data);
            Result<Dict[]> result = new Result<Dict[]>();
            result.MergeItems(r1);
            // This assumes the reply nests the keys as pkeys → pkey → list of objects. If either
            // level is missing, the cast yields null and the lookup throws, because it is outside
            // any try.
            if (result.Finished)
            {
                //resultItem is: pkeys
                Dict[] proKeys = ((r1.Object["pkeys"] as Dict)["pkey"] as List<object>).Cast<Dict>().ToArray();
                result.Object = proKeys;
            }
            return result;
        }
        /// <summary>
        /// Only the activation and deactivation flags change the request. Created and revoked
        /// entries are always requested, and the key list is read from the reply the same way as in
        /// AdvancedSearch_Dict.
        /// </summary>
        public Result<Dict[]> Activity_Dict(LimeLMRequest input, bool includeacts = false, bool activations = true, bool deactivations = true)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("version_id", this.version_id),
                new KeyValuePair<string, object>("product_id", this.product_id),
                new KeyValuePair<string, object>("method", "limelm.pkey.activity"),
                new KeyValuePair<string, object>("num", "7000"),
                new KeyValuePair<string, object>("created", "true"),
                new KeyValuePair<string, object>("revoked", "true"),
                new KeyValuePair<string, object>("activation", activations ? "true" : "false"),
                new KeyValuePair<string, object>("deactivation", deactivations ? "true" : "false")
            };
            var r1 = this.PostRequest(post_data);
            Result<Dict[]> result = new Result<Dict[]>();
            result.MergeItems(r1);
            if (result.Finished)
            {
                //resultItem is: pkeys
                Dict[] proKeys = ((r1.Object["pkeys"] as Dict)["pkey"] as List<object>).Cast<Dict>().ToArray();
                result.Object = proKeys;
            }
            return result;
        }
        public Result<Dict> DeleteFeature(string featureID)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.feature.delete"),
                new KeyValuePair<string, object>("feature_id", featureID)
            };

            return this.PostRequest(post_data);
        }

        /// <summary>
        /// Only the arguments that are not null are sent, so a call with just featureID sends the
        /// method and id alone.
        /// </summary>
        public Result<Dict> EditFeature(string featureID, string name, bool? required)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.feature.edit"),
                new KeyValuePair<string, object>("feature_id", featureID)
            };

            if (name != null)
                post_data.Add(new KeyValuePair<string, object>("name", name));

            if (required != null)
                post_data.Add(new KeyValuePair<string, object>("required", required.Value ? "true" : "false"));

            return this.PostRequest(post_data);
        }

        public Result<Dict> FindPKey(string email)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.pkey.find"),
                new KeyValuePair<string, object>("version_id", this.version_id),
                new KeyValuePair<string, object>("email", email)
            };

            return this.PostRequest(post_data);
        }



        // https://www.wyday.com/limelm/help/api/limelm.pkey.generate/
        public Result<ProductKey[]> GeneratePKeys(int num_keys, int num_acts, string email, string[] feature_names, string[] feature_values)
        {
            if (num_keys < 1)
                num_keys = 1;

            if (num_acts < 1)
                num_acts = 1;

            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.pkey.generate"),
                new KeyValuePair<string, object>("version_id", this.version_id),

                new KeyValuePair<string, object>("num_keys", num_keys.ToString()),
                new KeyValuePair<string, object>("num_acts", num_acts.ToString())
            };

            if (email != null)
                post_data.Add(new KeyValuePair<string, object>("email", email));

            if (feature_names != null)
            {
                post_data.Add(new KeyValuePair<string, object>("feature_name", feature_names));
                post_data.Add(new KeyValuePair<string, object>("feature_value", feature_values));
            }

            var r1 = this.PostRequest(post_data);
            Result<ProductKey[]> result = new Result<ProductKey[]>();
            result.MergeItems(r1);
            if(result.Finished)
            {
                //resultItem is: pkeys
                Dict[] resultItem = ((r1.Object["pkeys"] as Dict)["pkey"] as List<object>).Cast<Dict>().ToArray();
                var newlist = this.limelmmapper.ListProductKeys(resultItem);
                if (newlist != null && newlist.Count>0) result.Object = newlist.ToArray();
            }
            return result;
        }

        public Result<Dict> GetDetails(string pkey_id)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.pkey.getDetails"),
                new KeyValuePair<string, object>("pkey_id", pkey_id)
            };

            return this.PostRequest(post_data);
        }

        /// <summary>
        /// This uses the version_id argument, not the instance's version, so it can look up a key
        /// in another version.
        /// </summary>
        public Result<Dict> GetPKeyID(string version_id, string pkey)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.pkey.getID"),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("pkey", pkey)
            };

            return this.PostRequest(post_data);
        }

        /// <summary>
        /// The instance's version_id is sent alongside the activation id.
        /// </summary>
        public Result<Dict> Deactivate(string act_id)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.pkey.deactivate"),
                new KeyValuePair<string, object>("version_id", this.version_id),
                new KeyValuePair<string, object>("act_id", act_id)
            };

            return this.PostRequest(post_data);
        }

        /// <summary>
        /// The activation request XML is passed through as a single form field and URL-encoded like
        /// any other value.
        /// </summary>
        public Result<Dict> ManualActivation(string xml_act_request) {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.pkey.manualActivation"),
                new KeyValuePair<string, object>("act_req_xml", xml_act_request)
            };

            return this.PostRequest(post_data);
        }


        /// <summary>
        /// Zero num_acts means the field is not sent, so the count cannot be set to 0 through this
        /// method. A null email or feature_names is also omitted. feature_values is sent only with
        /// feature_names and must be non-null then.
        /// </summary>
        public Result<Dict> SetDetails(string pkey_id, int num_acts, string email, string[] feature_names, string[] feature_values)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.pkey.setDetails"),
                new KeyValuePair<string, object>("pkey_id", pkey_id)
            };

            if (num_acts != 0)
                post_data.Add(new KeyValuePair<string, object>("num_acts", num_acts.ToString()));

            if (email != null)
                post_data.Add(new KeyValuePair<string, object>("email", email));

            if (feature_names != null)
            {
                post_data.Add(new KeyValuePair<string, object>("feature_name", feature_names));
                post_data.Add(new KeyValuePair<string, object>("feature_value", feature_values));
            }

            return this.PostRequest(post_data);
        }

        /// <summary>
        /// Uses the given version_id, not the instance's. max_uses is sent only for online
        /// extensions, and customer_id only when not null. expires is always added, so it must be
        /// non-null or PostRequest throws while encoding.
        /// </summary>
        public Result<Dict> GenerateTrialExtension(string version_id, bool is_online, uint length, string expires, string customer_id, uint max_uses)
        {
            var post_data = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.trialExtension.generate"),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("is_online", is_online ? "true" : "false"),
                new KeyValuePair<string, object>("length", length.ToString()),
                new KeyValuePair<string, object>("expires", expires),
            };

            if (is_online)
                post_data.Add(new KeyValuePair<string, object>("max_uses", max_uses.ToString()));

            if (customer_id != null)
                post_data.Add(new KeyValuePair<string, object>("customer_id", customer_id));

            return this.PostRequest(post_data);
        }

        public Result<Dict> TestEcho()
        {
            var post_data = new List<KeyValuePair<string, object>>
        {
            new KeyValuePair<string, object>("method", "limelm.test.echo"),
        };

            return this.PostRequest(post_data);
        }

        /// <summary>
        /// Completes, sends and parses one API call. It appends api_key and format to the caller's
        /// list, so each caller builds a fresh list. Every value must be a non-null string or
        /// string[]. A null value throws at GetType, before the try, so the caller sees the
        /// exception instead of an error in the Result.
        /// </summary>
        private Result<Dict> PostRequest(List<KeyValuePair<string, object>> postData)
        {
            Result<Dict> result = new Result<Dict>();
            if (string.IsNullOrWhiteSpace(this.api_key))
            {
                result.AddError("You must specify your LimeLM API key.");
                return result;
            }

            postData.Add(new KeyValuePair<string, object>("api_key", this.api_key));
            postData.Add(new KeyValuePair<string, object>("format", "json"));

            var post = "";
            // A string[] becomes repeated bracketed keys, for example feature_name = {"a","b"}
            // gives "feature_name[]=a&feature_name[]=b&". A plain string gives "key=value&".
            // Values are UTF-8 URL-encoded, and the trailing '&' is trimmed afterwards.
            foreach (var kvp in postData)
            {
                if (kvp.Value.GetType() == typeof(string[]))
                {
                    foreach (var val in (string[])kvp.Value)
                    {
                        post += kvp.Key + "[]=" + HttpUtility.UrlEncode(val, System.Text.Encoding.UTF8) + "&";
                    }
                }
                else
                    post += kvp.Key + "=" + HttpUtility.UrlEncode((string)kvp.Value, System.Text.Encoding.UTF8) + "&";
            }

            post = post.TrimEnd('&');

            var webRequest = (HttpWebRequest)WebRequest.Create(this.post_url);
            webRequest.Method = "POST";
            webRequest.ContentLength = post.Length;
            webRequest.ContentType = "application/x-www-form-urlencoded";
            // Compressed replies are allowed here and decoded below by checking ContentEncoding.
            webRequest.Headers.Add(System.Net.HttpRequestHeader.AcceptEncoding, "gzip,deflate");
            // This sets TLS 1.2 process-wide through ServicePointManager, replacing whatever
            // protocol set was configured, so it affects every later request in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            if (this.usewebroxy)
            {
                webRequest.Proxy = Configuration.Webproxy;
            }
            // Writing the body happens outside the try, so connection failures at GetRequestStream
            // propagate as exceptions instead of becoming Result errors.
            var stOut = new StreamWriter(webRequest.GetRequestStream());
            stOut.Write(post);
            stOut.Close();

            try
            {
                var webResponse = (HttpWebResponse)webRequest.GetResponse();
                var webresponsestream = webResponse.GetResponseStream();

                // gzip is checked before deflate. An encoding that matches neither is read as-is.
                if (webResponse.ContentEncoding.ToLower().Contains("gzip"))
                    webresponsestream = new GZipStream(webresponsestream, CompressionMode.Decompress);

                else if (  webResponse.ContentEncoding.ToLower().Contains("deflate"))
                    webresponsestream = new DeflateStream(webresponsestream, CompressionMode.Decompress);

                string responseText;
                using (var streamReader = new StreamReader(webresponsestream))
                {
                    responseText = streamReader.ReadToEnd();
                }

                // remove the "jsonLimeLMApi(" part
                responseText = responseText.Remove(0, "jsonLimeLMApi(".Length).TrimEnd(')');

                // If the text does not parse to a Dict, Object is null and the ContainsKey below
                // throws. The catch then turns that into an error.
                result.Object = JsonHelper.Deserialize(responseText) as Dict;

                // A reply without a "stat" key is treated as success. Any stat other than "ok"
                // adds an error using the service's message, or "LimeLM: ??" if there is none.
                if (result.Object.ContainsKey("stat") && result.Object["stat"] as string != "ok")
                {
                    if (result.Object.ContainsKey("message"))
                        result.AddError("LimeLM: " + result.Object["message"]?.ToString());

                    else
                        result.AddError("LimeLM: ??");

                    // The service's error code is copied onto the error just added, which is the
                    // first and only error on this fresh result.
                    if (result.Object.ContainsKey("code"))
                        result.GetFirstError.Code = result.Object["code"] as string;
                }

                return result;
            }
            catch (Exception exc)
            {
                // Errors while reading or parsing the reply, and HTTP error statuses thrown by
                // GetResponse, are returned as an error with the message and the exception's full
                // text instead of being rethrown.
                result.AddError("LimeLM: " + exc.Message, Log.Exc2String( exc));
                return result;
            }
        }
        #endregion
    }
}

/*
 * Wraps a LimeLM REST API: each public instance method builds a list of form fields naming one API
 * method and its arguments, then hands it to PostRequest. PostRequest appends the API key and the
 * json format, URL-encodes the fields, posts them, decompresses the reply and parses it into a
 * Dict carried by a Result. The search and generation methods then pull the "pkeys"/"pkey" list
 * out of that Dict, and LimeLMMapper turns the list into ProductKey objects. A static one-shot
 * flag, set by SaveResponseToFileOnce and shared by every instance, makes the next request write
 * its raw reply to a json file named after the API method. ReadResponseFromFile and GetAllFromFile
 * read such a file back through the same parsing step, so a saved advanced search can later be
 * replayed without the network.
 */
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;



namespace tornevo.Core.API.ProductKeys
{
    public class LimeLM
    {
        /// <summary>
        /// Maps enum members to the method names sent on the wire. Only these nine pkey methods go
        /// through GetMethodName; the feature, trial-extension and echo calls write their method
        /// string inline.
        /// </summary>
        private static Dict<LimeLMApiMethods, string> _ApiMethodNames = new Dict<LimeLMApiMethods, string> {
            { LimeLMApiMethods.pkey_advancedSearch, "limelm.pkey.advancedSearch"},
            { LimeLMApiMethods.pkey_activity, "limelm.pkey.activity"},
            { LimeLMApiMethods.pkey_find, "limelm.pkey.find"},
            { LimeLMApiMethods.pkey_setDetails, "limelm.pkey.setDetails"},
            { LimeLMApiMethods.pkey_manualActivation, "limelm.pkey.manualActivation"},
            { LimeLMApiMethods.pkey_deactivate, "limelm.pkey.deactivate"},
            { LimeLMApiMethods.pkey_getID, "limelm.pkey.getID"},
            { LimeLMApiMethods.pkey_getDetails, "limelm.pkey.getDetails"},
            { LimeLMApiMethods.pkey_generate, "limelm.pkey.generate"}
        };
        public static string GetMethodName(LimeLMApiMethods method)
        {
            return _ApiMethodNames[method];
        }

        /// <summary>
        /// Static, so one call to SaveResponseToFileOnce affects whichever LimeLM instance posts
        /// next, not just the instance that set it.
        /// </summary>
        private static bool SAVE_RESPONSE_ONCE { get; set; }
        /// <summary>
        /// The path depends only on the API method name, so each save for a method overwrites the
        /// last one, and ReadResponseFromFile can find it from the method name alone.
        /// </summary>
        private static string BuildJSonFullFilename(string apimethod, bool usetimestamp = false)
        {
            return FileSystem.BuildFilename(apimethod, null, FileExt.json,FileSeq.Without,false,false, Configuration.app_temp_dir, "limelm");
        }
        

        public static void SaveResponseToFileOnce()
        {
            LimeLM.SAVE_RESPONSE_ONCE = true;
        }

        /// <summary>
        /// Returns a path only while the flag is set and a method name and path exist. With
        /// disable_after true, the flag is cleared as soon as a path is handed out, before anything
        /// is written, so only the first request after SaveResponseToFileOnce gets saved.
        /// </summary>
        private static string GetSaveReponseToFile(string apimethod, bool disable_after)
        {
            string fn;
            if (SAVE_RESPONSE_ONCE && apimethod != null && (fn = BuildJSonFullFilename(apimethod)) != null)
            {
                if (disable_after)
                    SAVE_RESPONSE_ONCE = false;
                return fn;
            }
            return null;
        }


        private string api_key = null;
        private string post_url = "https://wyday.com/limelm/api/rest/";
        private string product_id = "0";
        private string version_id = "0";
        private bool usewebroxy = true;
        /// <summary>
        /// Built once per instance and used by AdvancedSearch and GeneratePKeys. GetAllFromFile is
        /// static, so it creates its own mapper with the parameterless constructor.
        /// </summary>
        private LimeLMMapper limelmmapper = null;

        /// <summary>
        /// The ids are kept as strings because every posted value must be a string or string[].
        /// </summary>
        /// <summary>The product's LimeLM ids, the ones ProductKeys.GetAll gives LimeLMMapper.</summary>
        public const int DefaultProductId = 316;
        public const int DefaultVersionId = 376;

        /// <summary>
        /// Uses the default product and version ids, the default endpoint and the web proxy.
        /// </summary>
        public LimeLM(string api_key) : this(api_key, DefaultProductId, DefaultVersionId) { }

        /// <summary>
        /// A null post_url keeps the endpoint given in the field initializer. The ids are turned
        /// into strings here, so the "0" defaults on the fields are always replaced.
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

        /// <summary>
        /// The flag is sent as the text "true" or "false". A null type is simply left out of the
        /// request.
        /// </summary>
        public Result<Dict> AddFeature(string name, bool required, string type)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>> 
            {
                new KeyValuePair<string, object>("method", "limelm.feature.add"),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("name", name),
                new KeyValuePair<string, object>("required", required ? "true" : "false")
            };



            if (type != null)
                postData.Add(new KeyValuePair<string, object>("type", type));

            return PostRequest(postData);
        }

        /// <summary>
        /// Maps the raw key Dicts from AdvancedSearch_Dict into ProductKey objects. If the mapping
        /// yields no keys, result.Object stays null rather than becoming an empty array. Errors
        /// from the search or the mapping are merged into the returned result.
        /// </summary>
        public Result<ProductKey[]> AdvancedSearch(LimeLMRequest input, bool includeacts = false, bool includefeatures = true)
        {
            Result<ProductKey[]> result = new Result<ProductKey[]>();

            Result<Dict[]> resdict = this.AdvancedSearch_Dict(input, includeacts, includefeatures);
            // Stops early when the merged search result is not finished, so mapping runs only on a
            // finished search.
            if (!result.CheckAndMerge(resdict).Finished)
                return result;

            if (resdict.Finished)
            {
                Dict[] pkeys = resdict.Object;

                var pkeylist = this.limelmmapper.ListProductKeys(pkeys);
                List<ProductKey> lpkeys = null;
                if (result.CheckAndMerge(pkeylist).Finished)
                {
                    lpkeys = pkeylist.Object;

                    if (lpkeys != null && lpkeys.Any())
                        result.Object = lpkeys.ToArray();
                }
            }

            return result;
        }

        /// <summary>
        /// Filters are sent as three parallel arrays, where index i of feature_name, feature_value
        /// and feature_match together form one filter. AFM must match "owner" exactly, and
        /// SecondaryOwnerAFM is a wildcard match on "secondary_owners". With neither set, the
        /// arrays are empty and PostRequest writes no fields for them, so only version and product
        /// narrow the search. num asks for up to 10000 keys in one call. Both get_acts and
        /// get_deacts follow includeacts.
        /// </summary>
        public Result<Dict[]> AdvancedSearch_Dict(LimeLMRequest input, bool includeacts = false, bool includefeatures = true)
        {
            List<ProductKeyFeatureRequest> kvpairs = new List<ProductKeyFeatureRequest>();

            if (!string.IsNullOrWhiteSpace(input.AFM))
            {
                kvpairs.Add(new ProductKeyFeatureRequest("owner", input.AFM, MatchKindEnum.Exact));
            }
            if (!string.IsNullOrWhiteSpace(input.SecondaryOwnerAFM))
            {
                kvpairs.Add(new ProductKeyFeatureRequest("secondary_owners", input.SecondaryOwnerAFM, MatchKindEnum.Wildcard));

            }
            
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>> 
            {
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("product_id", product_id),
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_advancedSearch)),
                new KeyValuePair<string, object>("num", "10000"),
                new KeyValuePair<string, object>("feature_name", kvpairs.Select(x=> x.Name).ToArray()),
                new KeyValuePair<string, object>("feature_value", kvpairs.Select(x=> x.Value).ToArray()),
                new KeyValuePair<string, object>("feature_match", kvpairs.Select(x=> x.MatchKind.ToString().ToLower()).ToArray()),
                new KeyValuePair<string, object>("get_acts", includeacts ? "true" :"false"),
                new KeyValuePair<string, object>("get_deacts", includeacts ?"true":"false"),
                new KeyValuePair<string, object>("get_features", includefeatures ? "true" :"false")
            };

            Result<Dict> res = this.PostRequest(postData);

            Result<Dict[]> result = new Result<Dict[]>();
            result.MergeItems(res);

            if (result.Finished)
                result.Object = LimeLM.GetPkeyArray(res.Object);


            return result;
        }

        /// <summary>
        /// Expects the reply shape {pkeys: {pkey: [ ... ]}}, with each list element a Dict. If
        /// either level is missing or has another type, the as-casts yield null and the indexing
        /// throws instead of returning an empty array.
        /// </summary>
        private static Dict[] GetPkeyArray(Dict dict_json)
        {
            return (((dict_json)["pkeys"] as Dict)["pkey"] as List<object>).Cast<Dict>().ToArray();
        }

        /// <summary>
        /// Works only after an earlier run saved an advanced-search reply through
        /// SaveResponseToFileOnce. Read or parse errors come back in the result, but mapping runs
        /// outside that check.
        /// </summary>
        public static Result<ProductKey[]> GetAllFromFile()
        {

            Result<ProductKey[]> result = new Result<ProductKey[]>();


            Configuration.Out.ShowInfo("Read records from file!");
            Result<Dict> fileres = LimeLM.ReadResponseFromFile(LimeLM.GetMethodName(LimeLMApiMethods.pkey_advancedSearch));
            if (!result.CheckAndMerge(fileres).Finished)
                return result;

            Dict[] pkeysarr = LimeLM.GetPkeyArray(fileres.Object);

            LimeLMMapper lmmap = new LimeLMMapper();
            var pkeyset = lmmap.ListProductKeys(pkeysarr);

            result.Object = pkeyset.Object.ToArray();

            return result;
        }

        /// <summary>
        /// gets all pkeys data in the specified time period.
        /// </summary>
        public Result<Dict[]> Activity_Dict(LimeLMRequest input, DateTime? date_since = null, bool includeacts = false, bool activations = true, bool deactivations = true)
        {
            // With no date given, the window starts 360 days before Configuration.Now. Only the
            // yyyy-MM-dd part is sent, so the time of day is dropped.
            date_since = date_since ?? (Configuration.Now.Subtract(TimeSpan.FromDays(360)));

            // num caps the reply at 7000 keys. created and revoked keys are always requested here.
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("product_id", product_id),
                new KeyValuePair<string, object>("start", date_since.Value.ToString("yyyy-MM-dd")),
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_activity)),
                new KeyValuePair<string, object>("num", "7000"),
                new KeyValuePair<string, object>("created", "true"),
                new KeyValuePair<string, object>("revoked", "true"),
                new KeyValuePair<string, object>("activation", activations ? "true" : "false"),
                new KeyValuePair<string, object>("deactivation", activations ? "true" : "false")
            }; 

            Result<Dict> res = this.PostRequest(postData);


            Result<Dict[]> result = new Result<Dict[]>();
            result.MergeItems(res);
            if (result.Finished)
            {
                // Same extraction as GetPkeyArray, written inline.
                Dict[] pkeys = ((((res.Object)["pkeys"] as Dict)["pkey"] as List<object>)).Cast<Dict>().ToArray();
                result.Object = pkeys;
            }

            return result;
        }

        public Result<Dict> DeleteFeature(string featureID)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.feature.delete"),
                new KeyValuePair<string, object>("feature_id", featureID)
            };

            return PostRequest(postData);
        }

        /// <summary>
        /// A null name or a null required is left out of the request, so only the fields given are
        /// sent to the server.
        /// </summary>
        public Result<Dict> EditFeature(string featureID, string name, bool? required)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.feature.edit"),
                new KeyValuePair<string, object>("feature_id", featureID)
            };

            if (name != null)
                postData.Add(new KeyValuePair<string, object>("name", name));

            if (required != null)
                postData.Add(new KeyValuePair<string, object>("required", required.Value ? "true" : "false"));

            return PostRequest(postData);
        }
        public Result<Dict> FindPKey(string email)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_find)),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("email", email),
            };

            return PostRequest(postData);
        }

        /// <summary>
        /// Counts below 1 are raised to 1; for example, num_keys 0 and num_acts -3 are both sent as
        /// "1". feature_values is added only alongside feature_names and is paired with it by
        /// index. The generated keys come back in the same pkeys/pkey shape and are mapped like
        /// AdvancedSearch, with result.Object left null when nothing maps.
        /// </summary>
        public Result<ProductKey[]> GeneratePKeys(int num_keys, int num_acts, string email, string[] feature_names, string[] feature_values)
        {
            Result<ProductKey[]> result = new Result<ProductKey[]>();
            if (num_keys < 1) num_keys = 1;
            if (num_acts < 1) num_acts = 1;

            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_generate)),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("num_keys", num_keys.ToString()),
                new KeyValuePair<string, object>("num_acts", num_acts.ToString())
            };

            if (email != null)
                postData.Add(new KeyValuePair<string, object>("email", email));

            if (feature_names != null)
            {
                postData.Add(new KeyValuePair<string, object>("feature_name", feature_names));
                postData.Add(new KeyValuePair<string, object>("feature_value", feature_values));
            }


            Result<Dict> fileres = this.PostRequest(postData);

            result.MergeItems(fileres);
            if (result.Finished)
            {
                Dict[] pkeys = ((((fileres.Object)["pkeys"] as Dict)["pkey"] as List<object>)).Cast<Dict>().ToArray();
                var pkeyset = this.limelmmapper.ListProductKeys(pkeys);

                List<ProductKey> lpkeys = null;
                if (result.CheckAndMerge(pkeyset).Finished)
                {
                    lpkeys = pkeyset.Object;

                    if (lpkeys != null && lpkeys.Any())
                        result.Object = lpkeys.ToArray();
                }
            }

            return result;
        }

        /// <summary>
        /// Sends only the key id and the method; unlike most calls, no version_id is added.
        /// </summary>
        public Result<Dict> GetDetails(string pkey_id)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_getDetails)),
                new KeyValuePair<string, object>("pkey_id", pkey_id)
            };

            return PostRequest(postData);
        }

        /// <summary>
        /// The version_id parameter hides the instance field, so the id sent is the caller's, not
        /// the one given to the constructor.
        /// </summary>
        public Result<Dict> GetPKeyID(string version_id, string pkey)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_getID)),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("pkey", pkey)
            };

            return PostRequest(postData);
        }

        public Result<Dict> Deactivate(string act_id)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_deactivate)),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("act_id", act_id)
            };

            return PostRequest(postData);
        }

        public Result<Dict> ManualActivation(string xml_act_request)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_manualActivation)),
                new KeyValuePair<string, object>("act_req_xml", xml_act_request)
            };

            return PostRequest(postData);
        }

        /// <summary>
        /// num_acts 0 means the activation count is not sent; any other value, including a negative
        /// one, is sent as given. A null email or null feature_names likewise leaves those fields
        /// out.
        /// </summary>
        public Result<Dict> SetDetails(string pkey_id, int num_acts, string email, string[] feature_names, string[] feature_values)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", GetMethodName(LimeLMApiMethods.pkey_setDetails)),
                new KeyValuePair<string, object>("pkey_id", pkey_id),
            };

            if (num_acts != 0)
                postData.Add(new KeyValuePair<string, object>("num_acts", num_acts.ToString()));

            if (email != null)
                postData.Add(new KeyValuePair<string, object>("email", email));

            if (feature_names != null)
            {
                postData.Add(new KeyValuePair<string, object>("feature_name", feature_names));
                postData.Add(new KeyValuePair<string, object>("feature_value", feature_values));
            }

            return PostRequest(postData);
        }

        /// <summary>
        /// Uses the version_id parameter rather than the instance field. max_uses is sent only for
        /// online extensions, and customer_id only when it is not null.
        /// </summary>
        public Result<Dict> GenerateTrialExtension(string version_id, bool is_online, uint length, string expires, string customer_id, uint max_uses)
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.trialExtension.generate"),
                new KeyValuePair<string, object>("version_id", version_id),
                new KeyValuePair<string, object>("is_online", is_online ? "true": "false"),
                new KeyValuePair<string, object>("length", length.ToString()),
                new KeyValuePair<string, object>("expires", expires)
            };

            if (is_online)
                postData.Add(new KeyValuePair<string, object>("max_uses", max_uses.ToString()));

            if (customer_id != null)
                postData.Add(new KeyValuePair<string, object>("customer_id", customer_id));

            return PostRequest(postData);
        }

        public Result<Dict> TestEcho()
        {
            List<KeyValuePair<string, object>> postData = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("method", "limelm.test.echo")
            };

            return PostRequest(postData);
        }

        /// <summary>
        /// An explicit fullfilename wins over the path built from apimethod. A missing file is
        /// reported through res.Check and returns early. Any exception while reading or parsing
        /// becomes an error on the result instead of propagating.
        /// </summary>
        public static Result<Dict> ReadResponseFromFile(string apimethod, string fullfilename = null)
        {
            Result<Dict> res = new Result<Dict>();
            try
            {
                FileInfo dbresponse_file = new FileInfo(fullfilename ?? LimeLM.BuildJSonFullFilename(apimethod));

                if (!res.Check(dbresponse_file.CheckIfExists(false)))
                    return res;

                string post_response = File.ReadAllText(dbresponse_file.FullName);
                LimeLM.ProcessCommonPostRequest(res, post_response);

            }
            catch (Exception exc)
            {
                res.AddError("LimeLM: " + exc.Message, Log.Exc2String(exc));
            }

            return res;
        }

        /// <summary>
        /// An empty or whitespace API key returns an error without touching the network. The
        /// api_key and format fields are appended to the caller's list itself, which is why every
        /// public method builds a new list.
        /// </summary>
        private Result<Dict> PostRequest(List<KeyValuePair<string, object>> postData)
        {
            Result<Dict> res = new Result<Dict>();

            if (string.IsNullOrWhiteSpace(api_key))
            {
                res.AddError("You must specify your LimeLM API key.");
                return res; 
            }
            
            postData.Add(new KeyValuePair<string, object>("api_key", api_key));
            postData.Add(new KeyValuePair<string, object>("format", "json"));




            // The method name is captured for naming the optional save file; calls with inline
            // method strings still provide it here.
            string apimethod = postData.FirstOrDefault(x => x.Key == "method").Value as string;

            //build post
            string post = "";
            // string[] values become repeated bracketed keys. For example, feature_name
            // {"owner","secondary_owners"} gives
            // feature_name[]=owner&feature_name[]=secondary_owners. Every other value is cast to
            // string, and the trailing '&' is trimmed afterwards.
            foreach (var item in postData)
            {
                if (item.Value.GetType() == typeof(string[]))
                {
                    foreach (string val in ((string[])item.Value))
                    {
                        post += item.Key + "[]=" + HttpUtility.UrlEncode(val, System.Text.Encoding.UTF8) + "&";
                    }
                }
                else
                    post += item.Key + "=" + HttpUtility.UrlEncode((string)item.Value, System.Text.Encoding.UTF8) + "&";
            }
            post = post.TrimEnd('&');

            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(post_url);

            httpRequest.Method = "POST";
            // UrlEncode output is plain ASCII, and StreamWriter writes UTF-8, so the character
            // count equals the byte count of the body.
            httpRequest.ContentLength = post.Length;
            httpRequest.ContentType = "application/x-www-form-urlencoded";
            // Asks for compressed replies; the ContentEncoding check below chooses the matching
            // decompressor.
            httpRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");

            // This is a process-wide setting, applied before the request stream is opened, and it
            // affects every other ServicePointManager connection in the process.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            if (usewebroxy)
                httpRequest.Proxy = Configuration.Webproxy;

            // Opening and writing the request body happens before the try block, so failures at
            // this stage surface as exceptions rather than as Result errors.
            using (StreamWriter requestWriter = new StreamWriter(httpRequest.GetRequestStream()))
                requestWriter.Write(post);

            try
            {
                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                Stream responseStream = httpResponse.GetResponseStream();

                // gzip is tested before deflate, and a reply with neither is read as-is.
                if (httpResponse.ContentEncoding.ToLower().Contains("gzip"))
                    responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
                else if (httpResponse.ContentEncoding.ToLower().Contains("deflate"))
                    responseStream = new DeflateStream(responseStream, CompressionMode.Decompress);

                string post_response;
                using (StreamReader responseReader = new StreamReader(responseStream))
                    post_response = responseReader.ReadToEnd();


                //SAVE response to file!
                string tosavetofile = GetSaveReponseToFile(apimethod,true);
                // The raw reply text is saved before parsing, so ReadResponseFromFile later gets
                // exactly the same input. Nothing is written if the directory cannot be ensured.
                if (tosavetofile != null && FileSystem.EnsureCreateDirPath(tosavetofile))
                    File.WriteAllText(tosavetofile, post_response);

                LimeLM.ProcessCommonPostRequest(res, post_response);

                return res;
            }
            catch (Exception e)
            {
                // GetResponse throws a WebException for non-success HTTP statuses, so those
                // failures arrive here as errors together with the exception text.
                res.AddError("LimeLM: " + e.Message, Log.Exc2String(e));
                return res;
            }

        }

        /// <summary>
        /// Strips the JSONP wrapper by position: "jsonLimeLMApi({\"stat\":\"ok\"})" becomes
        /// "{\"stat\":\"ok\"}". The prefix is removed by length without being checked. A reply
        /// whose stat is anything but "ok" adds an error, using message when present or "??"
        /// otherwise. A reply with no stat adds no error.
        /// </summary>
        private static void ProcessCommonPostRequest(Result<Dict> res, string post_response)
        {

            post_response = post_response.Remove(0, "jsonLimeLMApi(".Length).TrimEnd(')');

            res.Object = JsonHelper.DeserializeRecursive(post_response) as Dict;
            if (res.Object.ContainsKey("stat") && res.Object["stat"] as string != "ok")
            {
                if (res.Object.ContainsKey("message"))
                    res.AddError("LimeLM: " + res.Object["message"]);
                else
                    res.AddError("LimeLM: " + "??");

                // The server's code is attached to the first error on the result. That is the one
                // just added, unless res already held errors.
                if (res.Object.ContainsKey("code"))
                    res.GetFirstError.Code = res.Object["code"] as string;

            }
        }
    }
}

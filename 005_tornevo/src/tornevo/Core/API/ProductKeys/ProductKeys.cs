/*
 * Validates LimeLM product-key requests and runs each key's lifecycle (search, create, edit,
 * deactivate) through a LimeLM client, setting up AWS IAM users and group memberships for the key
 * owner along the way. Create and edit both start with an AdvancedSearch. Creation goes ahead only
 * when that search reports "not found", unless the owner is a listed demo owner. Editing goes
 * ahead only when exactly one key matches, and it sends all changes in one SetDetails call as
 * parallel name/value arrays. The request object inside the Provider is trimmed and rewritten in
 * place, and each step continues only while the previous Result is Finished.
 */
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.API.Utils.Reflection;
using Amazon.IdentityManagement.Model;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using tornevo.Core.Utils.Markdown;

namespace tornevo.Core.API.ProductKeys
{
    public class ProductKeys : APIClass
    {
        /// <summary>
        /// Checks that Lastname, AFM, Email, Payment, Expires and Mods are present, collecting one
        /// error per missing field before it returns.
        /// </summary>
        public static Result ValidateCreate(Provider<LimeLMRequest> pr, bool checkonly = false)
        {
            Result result = new ();
            result.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(pr.Object.Lastname)));
            result.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(pr.Object.AFM)));
            result.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(pr.Object.Email)));
            result.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(pr.Object.Payment)));
            result.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(pr.Object.Expires)));
            result.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(pr.Object.Mods)));
            // The AFM format check runs only after every required field is present, so an empty
            // AFM reports just the missing-field error.
            if (!result.Finished) return (result);
            if (!result.Check(CustomersCore.ValidateGreekAFM(pr.Object.AFM, false))) return (result);
            return result;
        }

        /// <summary>
        /// The object's API-ready fields (codes included) as a Dict, and with prepareHtml an HTML
        /// table of them (field, value), else "".
        /// This tree's Provider has no OnlyApiReady helpers, so the fields are read through the API
        /// JSON resolver (JsonUtils.OnlyApiReady2); every API-ready field is listed.
        /// </summary>
        public static (Dict, string) PrepareHtmlResult<T>(Provider<T> provider, bool prepareHtml) where T : ORMObject, new()
        {
            var json = new Dict();
            if (JsonUtils.OnlyApiReady2(provider.Object, true, include_codes: true) is Newtonsoft.Json.Linq.JObject jo)
            {
                // Scalar JSON values are stored as their plain values. Objects and arrays are
                // stored as compact JSON text, so a list field ends up as a single string.
                foreach (var prop in jo.Properties())
                    json[prop.Name] = prop.Value is Newtonsoft.Json.Linq.JValue v ? v.Value : prop.Value.ToString(Newtonsoft.Json.Formatting.None);
            }
            var html = "";
            if (prepareHtml)
            {
                // One row per dictionary entry, in enumeration order. A null conversion result
                // becomes "".
                var md_table = new tornevo.Core.API.MdTable(json.Select(x => new object[] { x.Key, x.Value }).ToList(), new[] { "Field", "Value" });
                html = tornevo.Core.API.Markdown.ToHtml(md_table) ?? "";
            }
            return (json, html);
        }


        /// <summary>
        /// Lists every product key reachable with the given LimeLM API key, after trimming it. A
        /// blank or whitespace key returns an error without any remote call.
        /// </summary>
        public static Result<ProductKey[]> GetAll(string apikey)
        {
            var allkeys = new Result<ProductKey[]>();
            if (!string.IsNullOrWhiteSpace(apikey))
            {
                var limelm_mapper = new LimeLMMapper("https://wyday.com/limelm/api/rest/", apikey.Trim(), 316, 376);
                var raw = limelm_mapper.GetDict();
                // If fetching the raw dictionary fails, its errors are merged into the result and
                // no listing is attempted.
                if (!allkeys.CheckAndMerge(raw).Finished) return (allkeys);
                var prodts = limelm_mapper.ListProductKeys(raw.Object);
                allkeys.Object = prodts.Object.ToArray();
                return allkeys;
            }
            else
            {
                allkeys.AddError("Missing apikey");
                return allkeys;
            }
        }

        /// <summary>
        /// Searches for keys by owner AFM, by secondary-owner AFM, or both. With a secondary-owner
        /// AFM given, the primary AFM may be empty; without one, AFM is required. Every non-blank
        /// AFM must pass the Greek AFM check before the search runs.
        /// </summary>
        public static Result<ProductKey[]> GetProductKey(Provider<LimeLMRequest> pr, string limelm_api_key, string aws_accessid, string aws_accesskey)
        {
            var rk = new Result<ProductKey[]>();

            var r = pr.Object;

            bool validateSecond = true;
            if (r.AFM != null) r.AFM = r.AFM.Trim();
            if (r.SecondaryOwnerAFM != null) r.SecondaryOwnerAFM = r.SecondaryOwnerAFM.Trim();


            if (!string.IsNullOrWhiteSpace(r.SecondaryOwnerAFM))
            {
                if (!rk.Check(CustomersCore.ValidateGreekAFM(r.SecondaryOwnerAFM, false))) return rk;
                // The secondary AFM is validated first and only then wrapped in asterisks, so
                // 123456789 becomes *123456789*. The wrapped value stays on the request object
                // after the call.
                r.SecondaryOwnerAFM = $"*{r.SecondaryOwnerAFM}*";
                validateSecond = false; //Wildcard search, pass validation afterwards
            }
            if (validateSecond)
            {
                if (!rk.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(r.AFM)))) return rk;
            }

            // A non-blank primary AFM is checked even when a secondary owner is given, so both
            // filters can apply to the same search.
            if (!string.IsNullOrWhiteSpace(r.AFM))
            {
                if (!rk.Check(CustomersCore.ValidateGreekAFM(r.AFM, false))) return rk;
            }

            var limelm = new LimeLM(limelm_api_key);
            // The search result replaces rk entirely, carrying either the search's own errors or
            // the found keys.
            rk = limelm.AdvancedSearch(r);
            return rk;
        }


        /// <summary>
        /// Deactivates the activation named by the request's ActivationId. When the client call
        /// does not finish, its errors are merged into the returned result.
        /// </summary>
        public static Result Deactivate(Provider<LimeLMRequest> provider, string limelm_api_key, string aws_accessid, string aws_accesskey)
        {
            var rk = new Result();

            var r = provider.Object;
            var limelm = new LimeLM(limelm_api_key);

            var ok = limelm.Deactivate(r.ActivationId.ToString());
            if (!ok.Finished)
            {
                rk.MergeItems(ok);
                return (rk);
            }
            return rk;
        }

        /// <summary>
        /// The LimeLMRequest properties an edit may change, resolved from the selector expressions.
        /// </summary>
        public static PropertyInfo[] AllowedForEdit => ReflectionUtils.GetProperties<LimeLMRequest>(
            x => x.AuthorizedRecipient,
            x => x.Mods, x => x.ExpiresDelta, x => x.ActsDelta, x => x.UpdateIAMUser, x => x.OperatorOwner, x => x.OperatorOwnerRemove,
            x => x.Remote, x => x.SecondaryOwner);

        public static Result<ProductKey?> EditProductKey(Provider<LimeLMRequest> provider, (string limelm_api_key, string aws_accessid, string aws_accesskey) auth, bool readAfterUpdate = false)
        => EditProductKey(provider, auth.limelm_api_key, auth.aws_accessid, auth.aws_accesskey, readAfterUpdate);

        /// <summary>
        /// Validates the request, loads the single key matching its AFM, and turns each set or
        /// changed request field into a ProductKeyFeature, sending them all in one SetDetails call.
        /// AWS changes such as group membership and a new IAM access key are made before that call.
        /// With readAfterUpdate, the key is searched again after a successful update.
        /// </summary>
        public static Result<ProductKey?> EditProductKey(Provider<LimeLMRequest> provider, string limelm_api_key, string aws_accessid, string aws_accesskey, bool readAfterUpdate = false)
        {
            var rk = new Result<ProductKey?>();

            var r = provider.Object;
            var rv = ValidateEdit(provider);
            if (!rk.CheckAndMerge(rv).Finished) return (rk);

            // Stops unless exactly one key matches, as decided by GetOneProductKey.
            var res_all = GetOneProductKey(provider, limelm_api_key, aws_accessid, aws_accesskey);

            if (!rk.CheckAndMerge(res_all).Finished) return (rk);

            var pkey = res_all.Object!;

            int acts = 0;
            string? auth_rec = null;
            var set_vals = new List<ProductKeyFeature>();
            if (!string.IsNullOrWhiteSpace(r.AuthorizedRecipient))
            {
                var authar = new List<string>() { r.AuthorizedRecipient.Trim() };
                if (pkey.AuthorizedRecipientsArray != null)
                {
                    // The new recipient is merged with the stored ones, trimmed and de-duplicated.
                    // With stored a and new b the list is a, b; adding a again leaves it
                    // unchanged.
                    authar = pkey.AuthorizedRecipientsArray.Select(x => x.Trim()).Union(authar).Distinct().ToList();
                }
                var json = TextUtils.SerializeObjectToJson(authar, false, '\'');
                set_vals.Add(ProductKeyFeature.Create(x => x.AuthorizedRecipients, json));
            }

            if (r.Remote != null && r.Remote.Any())
            {

                var remote_ar = r.RemoteStatus == RemoteStatusEnum.Disabled ? r.Remote.ToList() : null;
                if (pkey.RemoteArray != null)
                {
                    remote_ar = pkey.RemoteArray.Select(x => x.Trim()).Union(remote_ar!).Distinct().ToList();
                }
                // A Disabled status clears remote access by writing an empty Remote feature.
                if (r.RemoteStatus == RemoteStatusEnum.Disabled)
                {
                    remote_ar.Clear();
                    set_vals.Add(ProductKeyFeature.Create(x => x.Remote, ""));
                }
                else
                {
                    // Keeps only entries whose trimmed text matches a RemoteEnvEnum short
                    // description, ignoring case.
                    var environments = DecideForRemoteDbAccess(remote_ar!);
                    // Needs at least one recognised environment and a positive RemoteUserId.
                    // Otherwise the edit stops with an error and nothing is sent to LimeLM.
                    if (environments != null && environments != null && environments.Length > 0 && r.RemoteUserId > 0)
                    {
                        var s_remote = SerializeArray(environments!);
                        set_vals.Add(ProductKeyFeature.Create(x => x.Remote, s_remote));
                        set_vals.Add(ProductKeyFeature.Create(x => x.RemoteUserId, r.RemoteUserId.ToString()));
                        // The owner joins the RDS IAM group before the key is updated. A failure
                        // here ends the edit.
                        if (rk.Check(EnableForRemoteDb(r.AFM!, s_remote!, aws_accessid, aws_accesskey)).HasErrors)
                            return (rk);
                    }
                    else
                    {
                        rk.AddError("LimeLM: Remote values are not valid.");
                        return rk;
                    }
                                        
                }
            }
            // A single new secondary-owner entry replaces any stored entry with the same AFM.
            // Otherwise a given SecondaryOwnerAll list overwrites the stored list as it stands.
            // Entries are joined with ';'.
            if (!string.IsNullOrWhiteSpace(r.SecondaryOwner))
            {
               var sec_ar = AddSecondaryOwner(pkey, r.SecondaryOwner);
                var set_second_own = string.Join(";", sec_ar);
                set_vals.Add(ProductKeyFeature.Create(x => x.SecondaryOwnersFlat, set_second_own));
            }
            else if (r.SecondaryOwnerAll != null)
            {
                var set_second_own = string.Join(";", r.SecondaryOwnerAll);
                set_vals.Add(ProductKeyFeature.Create(x => x.SecondaryOwnersFlat, set_second_own));
            }

            if (r.ExpiresDelta != null && r.ExpiresDelta.Value != 0)
            {
                // The delta is added in days to the stored expiry, so -30 moves it 30 days
                // earlier. A key with no expiry gets no Expires change.
                var exp = pkey.Expires?.AddDays(r.ExpiresDelta.Value);
                if (exp != null)
                {
                    set_vals.Add(ProductKeyFeature.Create(x => x.Expires, exp.Value));
                }
            }


            if (r.ActsDelta != null && r.ActsDelta.Value != 0)
            {
                // acts stays 0 unless a non-zero delta is given and the stored count is positive.
                // For example, 5 with a delta of 3 gives 8.
                acts = pkey.Acts;
                if (acts > 0)
                {
                    acts = acts + r.ActsDelta.Value;
                }
            }

            // Mods is written only when it is non-negative and differs from the stored modules.
            if (r.Mods != null && r.Mods >= 0 && r.Mods != pkey.Modules)
            {
                set_vals.Add(ProductKeyFeature.Create(x => x.Modules, r.Mods));
            }
            // Because && binds tighter than ||, this holds in two cases: a non-blank OperatorOwner
            // that differs from the stored one, or OperatorOwnerRemove equal to the stored owner
            // together with an empty OperatorOwner, which writes "" to clear it.
            if (!string.IsNullOrWhiteSpace(r.OperatorOwner) && r.OperatorOwner != pkey.OperatorOwner || r.OperatorOwnerRemove == pkey.OperatorOwner && r.OperatorOwner == "")
            {
                set_vals.Add(ProductKeyFeature.Create(x => x.OperatorOwner, r.OperatorOwner));
            }
            if (r.UpdateIAMUser != null && r.UpdateIAMUser.Value)
            {
                // A new IAM access key is created and stored as "AccessKeyId,SecretAccessKey". If
                // creation does not finish, the AWSIAM feature is left out and no error is added.
                var iam = CreateIAMUser(r.AFM!, aws_accessid, aws_accesskey, true);
                if (iam.Finished)
                {
                    var key = iam.Object.AccessKeyId + "," + iam.Object.SecretAccessKey;
                    set_vals.Add(ProductKeyFeature.Create(x => x.AWSIAM, key));
                }
            }

            var limelm = new LimeLM(limelm_api_key);
            // Feature names and values go out as parallel arrays in the order the features were
            // added.
            var res = limelm.SetDetails(pkey.Code.ToString(), acts, auth_rec, set_vals?.Select(x => x.Name).ToArray(), set_vals?.Select(x => x.Value).ToArray());

            if (!res.Finished)
            {
                rk.MergeItems(res);
                return (rk);
            }
            else
            {
                if (readAfterUpdate)
                {
                    // The reloaded key goes through CheckValue, and any errors from it end the
                    // method.
                    var res_modif = GetOneProductKey(provider, limelm_api_key, aws_accessid, aws_accesskey);
                    if (rk.CheckValue(res_modif).HasErrors) return (rk);
                }
            }
            return (rk);
        }


        public static string[]? AddSecondaryOwner(ProductKey pkey, string secownerdata) => UpdateSecondaryOwner(pkey, secownerdata, null);

        public static string[]? RemoveSecondaryOwner(ProductKey pkey, string secownerafm) => UpdateSecondaryOwner(pkey, null, secownerafm);     

        /// <summary>
        /// Entries are either "afm:data" strings or bare AFMs. Adding takes the AFM before the
        /// first ':' of the new entry, puts that entry first, and keeps every stored entry with a
        /// different AFM; for example, stored 111:A, 222:B plus 111:C gives 111:C, 222:B. Removing
        /// keeps every stored entry except those for the given AFM. With neither argument, the
        /// filter drops only entries that are empty or begin with ':'.
        /// </summary>
        static string[] UpdateSecondaryOwner(ProductKey pkey, string? add_from_data, string? afm_to_remove)
        {
            string secowner_afm = "";
            var secownerdata_ar = new List<string>() { };

            if (add_from_data != null)
            {
                secowner_afm = add_from_data.Split(':').FirstOrDefault();
                secownerdata_ar.Add(add_from_data.Trim());
            }
            else if (afm_to_remove != null) secowner_afm = afm_to_remove;

            // With no stored owners, the result is just the new entry, or an empty array for a
            // removal.
            if (pkey.SecondaryOwners != null)
            {
                var load_arr = pkey.SecondaryOwners.Where(x => secowner_afm == null || (!x.Trim().StartsWith(secowner_afm + ":") && x.Trim() != secowner_afm));
                secownerdata_ar = secownerdata_ar.Union(load_arr.Select(x => x.Trim())).Distinct().ToList();
            }
            return (secownerdata_ar.ToArray());
        }

        private static string[]? DecideForRemoteDbAccess(List<string> remote_ar)
        {
            // Matching uses trimmed input, ignoring case, but the returned strings are the entries
            // as supplied.
            var environmentNames = EnumUtils.GetAllValues<RemoteEnvEnum>().SelectToArray(x => EnumUtils.CommonShortDescr(x));
            return (remote_ar.Where(x => environmentNames.ContainsNoCase(x.Trim(), false)).ToArray());
        }

        /// <summary>
        /// AFM is required and checked first. Mods, when set, must equal the integer value of some
        /// ProductsEnum member.
        /// </summary>
        private static Result ValidateEdit(Provider<LimeLMRequest> pr)
        {
            Result result = new Result();
            if (!result.Check(CommonAPI.CheckNullOrEmptyString(pr, nameof(pr.Object.AFM)))) return (result);

            if (pr.Object.Mods.HasValue)
            {
                var alldict = EnumUtils.GetAllValues<ProductsEnum>().Select(x => (int)x);
                if (!alldict.Contains((int)pr.Object.Mods.Value)) result.AddError("'Mods' value is not valid");
            }

            if (!result.Finished) return (result);
            return result;
        }

        public static Result<ProductKey?> GetOneProductKey(Provider<LimeLMRequest> provider, (string limelm_api_key, string aws_accessid, string aws_accesskey) auth)
            => GetOneProductKey(provider, auth.limelm_api_key, auth.aws_accessid, auth.aws_accesskey);

        /// <summary>
        /// Runs the search and reduces its result to exactly one key.
        /// </summary>
        public static Result<ProductKey?> GetOneProductKey(Provider<LimeLMRequest> provider, string limelm_api_key, string aws_accessid, string aws_accesskey)
        {
            var res_all = GetProductKey(provider, limelm_api_key, aws_accessid, aws_accesskey);
            return ValidateGetOne(res_all, provider.Object.AFM);
        }


        /// <summary>
        /// Fails when the search failed, found nothing, or found more than one key. Otherwise it
        /// returns the key, ordering a key whose Owner equals the AFM first.
        /// </summary>
        private static Result<ProductKey?> ValidateGetOne(Result<ProductKey[]?> res_all, string owner)
        {
            var res = new Result<ProductKey?>();
            if (!res_all.Finished)
            {
                res.MergeItems(res_all);
            }
            else if (res_all.Object == null || !res_all.Object.Any())
            {
                res.AddError("LimeLM: Product key doesn't exist.");
            }
            else if (res_all.Object!.Length > 1)
            {
                res.AddError("LimeLM: More than one product keys found.");
            }
            if (res.Finished) res.Object = res_all.Object!.OrderByDescending(x => owner != null && x.Owner == owner).FirstOrDefault()!;
            return res;
        }

        /// <summary>
        /// Owners allowed to create a key even when the search finds one; no IAM user is created
        /// for them.
        /// </summary>
        private static string[] demo_owners = new[] { "000000189" };


        /// <summary>
        /// Trims AFM, Email and Lastname, drops Remote when it is disabled, and validates. It then
        /// confirms no key exists, creates an IAM user, generates one key with the owner details as
        /// fields, and searches again to return the stored key.
        /// </summary>
        public static Result<ProductKey?> CreateProductKey(Provider<LimeLMRequest> provider, string limelm_api_key, string aws_accessid, string aws_accesskey)
        {
            var rc = new Result<ProductKey?>();

            var r = provider.Object;
            if (r.AFM != null) r.AFM = r.AFM.Trim();
            if (r.Email != null) r.Email = r.Email.Trim();
            if (r.Lastname != null) r.Lastname = r.Lastname.Trim();
            if (r.RemoteStatus == RemoteStatusEnum.Disabled) r.Remote = null;
            var rv = ValidateCreate(provider);
            rc.MergeItems(rv);
            if (!rc.Finished) return (rc);

            bool isDemoOwner = demo_owners.Contains(r.AFM);

            var limelm = new LimeLM(limelm_api_key);

            var res = limelm.AdvancedSearch(r, false);
            // A successful search means a key already exists, so the found key is returned
            // together with an error.
            if (!isDemoOwner && res.Finished)
            {
                rc.Object = res.Object != null ? res.Object.First() : null;
                rc.AddError("LimeLM: Product key exists.");
                return rc;
            }
            // Creation continues only on this exact "not found" message, compared ignoring case.
            // Any other search error is returned.
            if (!isDemoOwner && res.GetFirstError.Message.ToLower() != "LimeLM: Product key not found.".ToLower())
            {
                rc.MergeItems(res);
                return rc;
            }
            // Demo owners skip IAM creation, so awsiam stays null.
            string awsiam = null;
            if (!isDemoOwner)
            {
                var awsiam_res = CreateIAMUser(r.AFM!, aws_accessid, aws_accesskey, true);
                if (!awsiam_res.Finished)
                {
                    rc.MergeItems(awsiam_res);
                    return rc;
                }
                awsiam = $"{awsiam_res.Object.AccessKeyId},{awsiam_res.Object.SecretAccessKey}";

            }
            var type = "api";
            // Notes become "Lastname|api"; for example, Smith gives "Smith|api".
            r.Notes = $"{r.Lastname}|{type}";
            r.Verifiedemail = r.Email;
            // Expires is sent as the date at 00:00:00, and payment is always "0".
            var gen_res = limelm.GeneratePKeys(1, 1, r.Email!, new[] { "awsiam", "expires", "mods", "notes", "owner", "payment", "verifiedemail" }, new[] { awsiam, r.Expires.ToString("yyyy-MM-dd 00:00:00"), r.Mods.ToString(), r.Notes, r.AFM, "0", r.Email });
            if (!gen_res.Finished) //something went wrong generating digit keys by LimeLM
            {
                rc.MergeItems(gen_res);
                return rc;
            }
            else if (gen_res.Object != null && gen_res.Object.Length > 0)
            {
                // If generation returns no keys, the method still finishes, with a null Object.
                var res1 = limelm.AdvancedSearch(r, false);
                if (!res1.Finished)
                {
                    rc.MergeItems(res1);
                    return rc;
                }
                rc.Object = res1.Object != null ? res1.Object.First() : null;
                return rc;
            }
            return rc;
        }

        static Result EnableForRemoteDb(string ownerafm, string remotedb_access, string aws_accessid, string aws_accesskey)
        {
            Result result = new Result();

            var awsiam = new tornevo.Core.Aws.AwsIAM(aws_accessid, aws_accesskey, true);
            // The owner AFM is the IAM user name that is added to the RDS group.
            var res = awsiam.AddUserToGroup(ownerafm, UserGroupRDS);
            if (!res.Finished) result.MergeItems(res);
            return result;

        }


        static readonly string UserGroupRDS  = "tornevo-rds-demo";
        static readonly string UserGroupVerifyEmail = "tornevo-verifyemail";
        static readonly string UserGroupSendEmail = "tornevo-sendemail";

        /// <summary>
        /// Creates or replaces the IAM user named by the owner AFM. RemoteDbAccess is left unset
        /// here, so this user never gets the RDS group.
        /// </summary>
        public static Result<ProductKeyIAMUser?> CreateIAMUser(string ownerafm, string aws_accessid, string aws_accesskey, bool forceCreateNew)
        {
            var pkiam = new ProductKeyIAMUser() { Username = ownerafm };
            return CreateIAMUser(new Provider<ProductKeyIAMUser>(pkiam), aws_accessid, aws_accesskey, forceCreateNew);
        }


        [return: NotNullIfNotNullAttribute("ar")]
        public static string? SerializeArray(IEnumerable<string>? ar) => ar == null ? null : ar.Select(x=> x.Enclose(In.SingleQ)).ToText(",").Enclose(In.SquareB);
        [return: NotNullIfNotNullAttribute("ar")]
        public static string? SerializeArray<TEnum>(IEnumerable<TEnum>? ar) where TEnum : struct, Enum
        {
            if (ar == null) return null;
            // Enum values are turned into their short descriptions before serialising.
            return SerializeArray(ar.Select(x => x.CommonShortDescr()));
        }

        /// <summary>
        /// Every user joins the verify-email and send-email groups. The RDS group is added only
        /// when RemoteDbAccess matches the Production or Development short description, ignoring
        /// case.
        /// </summary>
        public static Result<ProductKeyIAMUser?> CreateIAMUser(Provider<ProductKeyIAMUser
            > provider, string aws_accessid, string aws_accesskey, bool forceCreateNew)
        {
            var pkiam = provider.Object;
            var iam_res = new Result<ProductKeyIAMUser?>();

            var awsiam = new tornevo.Core.Aws.AwsIAM(aws_accessid, aws_accesskey, true);
            var groups = new List<string>() { UserGroupVerifyEmail, UserGroupSendEmail };
            var environmentNames = new[] { RemoteEnvEnum.Production, RemoteEnvEnum.Development }.SelectToArray(x => x.CommonShortDescr());
            var remote_access = provider.Object.RemoteDbAccess;
            if (remote_access != null && environmentNames.ContainsNoCase(remote_access, false))
            {
                groups.Add(UserGroupRDS);
            }
            Result<AccessKey?> key = awsiam.CreateUserAddToGroups(pkiam.Username!, groups.ToArray(), forceCreateNew);
            // A user object is returned only when an access key comes back, while the AWS call's
            // messages are merged either way.
            if (key.Finished && key.Object != null)
                iam_res.Object = new ProductKeyIAMUser(key.Object);
            iam_res.MergeItems(key);
            return iam_res;
        }

        /// <summary>
        /// Returns the PrepareHtmlResult dictionary with the HTML table added under "_html", using
        /// "" when there is none.
        /// </summary>
        public static Dict PrepareHtmlResultLegacy(Provider<ProductKey> res, bool prepareHtml)
        {
            var res2 = PrepareHtmlResult(new Provider<ProductKey?>(res.Object), prepareHtml);
            Dict json = res2.Item1;
            json.Add("_html", res2.Item2 ?? "");
            return json;
        }
    }
}

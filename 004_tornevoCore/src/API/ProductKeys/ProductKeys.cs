/*
 * Static API operations turn LimeLMRequest input into calls on a LimeLM client: searching keys by
 * AFM, creating one key, editing its features and deactivating an activation. The operations build
 * a Result, stop at a failed check through Check or Finished, and copy errors from lower calls
 * with MergeItems, so callers receive a single Result. Editing goes through GetOneProductKey,
 * which requires the search to match exactly one key, then sends the changed values as
 * ProductKeyFeature name/value pairs in one SetDetails call. Creation, and edits that ask for it,
 * also create an AWS IAM user through AwsIAM and store its key pair as the awsiam feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Configuration;
using Amazon.IdentityManagement.Model;
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;

namespace tornevo.Core.API.ProductKeys

{
    public class ProductKeys : APIClass
    {
        /// <summary>
        /// Requires the six named fields to be non-empty, and only then runs ValidateGreekAFM on
        /// AFM, so the format check never sees an empty AFM.
        /// </summary>
        public static Result ValidateCreate(Provider<LimeLMRequest> pr, bool checkonly = false)
        {
            Result res = new Result();
            res.Check(CheckNullOrEmptyString(pr, "Lastname"));
            res.Check(CheckNullOrEmptyString(pr, "AFM"));
            res.Check(CheckNullOrEmptyString(pr, "Email"));
            res.Check(CheckNullOrEmptyString(pr, "Payment"));
            res.Check(CheckNullOrEmptyString(pr, "Expires"));
            res.Check(CheckNullOrEmptyString(pr, "Mods"));
            // None of the six checks above returns early, so res here carries every missing-field
            // error at once.
            if (res.Finished == false) return res;
            if (!res.Check(Customers.CustomersCore.ValidateGreekAFM(pr.Object.AFM))) return res;

            return res;
        }

        /// <summary>
        /// Takes the provider's API-ready fields as a Dict, renders them as a one-row Markdown
        /// table converted to HTML, and adds that HTML under the "_html" key of the same Dict, so
        /// callers get both raw values and a display form.
        /// </summary>
        public static Dict PrepareHtmlResult<T>(Provider<T> provider) where T : ORMObject, new()
        {
            Dict r = provider.OnlyApiReady( true, Provider<T>.HasOrderValue );

            MdTable md = new MdTable();
            md.AddRow(r);
            string html = Markdown.ToHtml(md, Markdown.DefaultClass );
            r.Add("_html", html);
            return r;
        }

        /// <summary>
        /// Trims AFM and SecondaryOwnerAFM in place on the request object, so callers see the
        /// rewritten values afterwards. A non-blank secondary owner AFM is validated and wrapped in
        /// asterisks, e.g. 123 becomes *123*, and AFM becomes optional. Without one, AFM is
        /// required. Any non-blank AFM must pass ValidateGreekAFM before the LimeLM search runs.
        /// </summary>
        public static Result<ProductKey[]> GetProductKey(Provider<LimeLMRequest> pr, string limelm_api_key, string aws_accessid, string aws_accesskey)
        {
            Result<ProductKey[]> res = new Result<ProductKey[]>();

            LimeLMRequest obj = pr.Object;

            bool check_owner = true;

            if (obj.AFM != null) obj.AFM = obj.AFM.Trim();
            if (obj.SecondaryOwnerAFM != null) obj.SecondaryOwnerAFM = obj.SecondaryOwnerAFM.Trim();

            if (!String.IsNullOrWhiteSpace(obj.SecondaryOwnerAFM))
            {
                if (!res.Check(Customers.CustomersCore.ValidateGreekAFM(obj.SecondaryOwnerAFM))) return res;
                obj.SecondaryOwnerAFM = "*" + obj.SecondaryOwnerAFM + "*";
                check_owner = false;
            }

            // check_owner is false only after a valid secondary owner AFM, which lets the search
            // go ahead with AFM empty.
            if (check_owner && !res.Check(CheckNullOrEmptyString(pr, "AFM")))
            {
                return res;
            }

            if (!String.IsNullOrWhiteSpace(obj.AFM))
            {
                if (!res.Check(Customers.CustomersCore.ValidateGreekAFM(obj.AFM))) return res;
            }

            LimeLM limeLM = new LimeLM(limelm_api_key);
            // The search result is returned as is and may hold several keys; GetOneProductKey is
            // the path that demands exactly one.
            res = limeLM.AdvancedSearch(obj, activation_id: true);
            return res;
        }

        /// <summary>
        /// Deactivates the activation whose ActivationId is in the request. On a LimeLM failure its
        /// errors are copied into the returned Result; on success an empty Result comes back.
        /// </summary>
        public static Result Deactivate(Provider<LimeLMRequest> provider, string limelm_api_key, string aws_accessid,
            string aws_accesskey)
        {
            Result res = new Result();

            LimeLMRequest pr = provider.Object;

            LimeLM limeLM = new LimeLM(limelm_api_key);
            Result<Dict> lm_res = limeLM.Deactivate(pr.ActivationId.ToString());
            if (!lm_res.Finished)
            {
                res.MergeItems(lm_res);
                return res;
            }

            return res;
        }

        /// <summary>
        /// Resolves by reflection, in the order given, the LimeLMRequest properties that
        /// EditProductKey turns into changes.
        /// </summary>
        public static PropertyInfo[] AllowedForEdit
        {
            get
            {
                return Utils.Reflection.GetProperties<LimeLMRequest>(x => x.AuthorizedRecipient, x => x.Mods, x => x.ExpiresDelta, x => x.ActsDelta, x => x.OperatorOwner,
                    x => x.SecondaryOwner);
            }
        }

        /// <summary>
        /// Validates the edit and loads the single matching key. It builds feature changes from the
        /// request fields and sends them, with the activation count, in one LimeLM SetDetails call.
        /// Fields left empty, zero or equal to the key's current value add no feature, so only
        /// changes are sent. Errors from validation, lookup or SetDetails are merged into the
        /// returned Result; no key object is attached on success.
        /// </summary>
        public static Result EditProductKey(Provider<LimeLMRequest> provider, string limelm_api_key, string aws_accessid, string aws_accesskey)
        {
            Result<ProductKey> res = new Result<ProductKey>();

            LimeLMRequest pr = provider.Object;

            var valid_edit = ValidateEdit(provider);
            // Returning here keeps the lookup from running with a missing AFM or an unknown Mods
            // value.
            if (!res.CheckAndMerge(valid_edit).Finished) return res;

            var get_res = GetOneProductKey(provider, limelm_api_key, aws_accessid, aws_accesskey);
            if (!res.CheckAndMerge(get_res).Finished) return res;
            var product_key = get_res.Object;

            // acts stays 0 and notes stays null unless ActsDelta changes acts below; both go to
            // SetDetails as they are.
            int acts = 0;
            string notes = null;

            List<ProductKeyFeature> features = new List<ProductKeyFeature>();

            // The new recipient comes first and is merged with the key's existing recipients,
            // trimmed and de-duplicated. For example, new 'a' with existing ['b','a '] gives
            // ['a','b']. The list is then serialized with single quotes.
            if (!String.IsNullOrWhiteSpace(pr.AuthorizedRecipient))
            {
                var all = new List<string>() { pr.AuthorizedRecipient.Trim() };

                if (product_key.AuthorizedRecipientsArray != null)
                {
                    all = all.Union(product_key.AuthorizedRecipientsArray.Select(x => x.Trim())).Distinct().ToList();
                }

                string xs = Utils.Text.SerializeObject(all, '\'');
                features.Add(ProductKeyFeature.Create(x => x.AuthorizedRecipients, xs));
            }

            // The owner name is the text before the first ':'. Existing entries equal to that name
            // or starting with 'name:' are dropped, so the new entry replaces them. For example,
            // new 'x:2' with existing ['x:1','y:3'] gives 'x:2;y:3'.
            if (!String.IsNullOrWhiteSpace(pr.SecondaryOwner))
            {
                string owner = pr.SecondaryOwner.Trim().Split(':').FirstOrDefault();
                var all = new List<string>() { pr.SecondaryOwner.Trim() };
                if (product_key.SecondaryOwners != null)
                {
                    var filtered = product_key.SecondaryOwners.Where(x => owner == null || (!x.Trim().StartsWith(owner + ":") && x.Trim() != owner));

                    all = all.Union(filtered.Select(x => x.Trim())).Distinct().ToList();
                }

                string flat = String.Join(";", all);
                features.Add(ProductKeyFeature.Create(x => x.SecondaryOwnersFlat, flat));
            }

            // ExpiresDelta shifts the current expiry by that many days; -7 moves it a week
            // earlier. A key without an expiry date gets no Expires change.
            if (pr.ExpiresDelta.HasValue && pr.ExpiresDelta.Value != 0)
            {
                var expires = product_key.Expires;
                if (expires.HasValue)
                {
                    DateTime dt = expires.Value.AddDays(pr.ExpiresDelta.Value);
                    features.Add(ProductKeyFeature.Create(x => x.Expires, dt));
                }
            }

            // The delta is added only when the key's current count is above 0; Acts 5 with delta 2
            // sends 7. Otherwise acts stays 0.
            if (pr.ActsDelta.HasValue && pr.ActsDelta.Value != 0)
            {
                acts = product_key.Acts;
                if (acts > 0)
                {
                    acts += pr.ActsDelta.Value;
                }
            }

            // Mods is sent only when it is non-negative and differs from the key's Modules.
            // ValidateEdit has already limited it to ProductsEnum values.
            if (pr.Mods.HasValue && pr.Mods.Value >= 0 && pr.Mods.Value != product_key.Modules)
            {
                features.Add(ProductKeyFeature.Create(x => x.Modules, pr.Mods));
            }

            if (!String.IsNullOrWhiteSpace(pr.OperatorOwner) && pr.OperatorOwner != product_key.OperatorOwner)
            {
                features.Add(ProductKeyFeature.Create(x => x.OperatorOwner, pr.OperatorOwner));
            }

            // When UpdateIAMUser is true, a new IAM user named by the AFM is created and its key
            // id and secret are joined with a comma. If creation fails, the edit continues without
            // this feature and that failure is not reported.
            if (pr.UpdateIAMUser.HasValue && pr.UpdateIAMUser.Value)
            {
                Result<ProductKeyIAMUser> res_userkey = CreateIAMUser(pr.AFM, aws_accessid, aws_accesskey);
                if (res_userkey.Finished)
                {
                    var userkey = res_userkey.Object;
                    string aws_awsiam = userkey.AccessKeyId + "," + userkey.SecretAccessKey;
                    features.Add(ProductKeyFeature.Create(x => x.AWSIAM, aws_awsiam));
                }
            }

            LimeLM limeLM = new LimeLM(limelm_api_key);
            // Names and values go as two parallel arrays built from the same list in the same
            // order, or both null when nothing changed.
            var lm_res = limeLM.SetDetails(product_key.Code.ToString(), acts, notes,
                (features != null && features.Count > 0) ? features.Select(x => x.Name).ToArray() : null,
                (features != null && features.Count > 0) ? features.Select(x => x.Value).ToArray() : null);

            if (!lm_res.Finished)
            {
                res.MergeItems(lm_res);
                return res;
            }

            return res;
        }
        /// <summary>
        /// Requires AFM and, when Mods is given, requires it to equal the integer of some
        /// ProductsEnum member; 1457 passes while 5 fails.
        /// </summary>
        private static Result ValidateEdit(Provider<LimeLMRequest> pr)
        {
            Result res = new Result();

            if (!res.Check(CheckNullOrEmptyString(pr, "AFM"))) return res;

            if (pr.Object.Mods.HasValue)
            {
                var list = EnumUtils.GetAllValues<ProductsEnum>().Select(x => (int) x);
                if (!list.Contains(pr.Object.Mods.Value))
                    res.AddError("'Mods' value is not valid");
            }

            if(res.Finished==false) return res;



            return res;
        }

        /// <summary>
        /// Runs GetProductKey and narrows the result to exactly one key, so callers such as
        /// EditProductKey can rely on a single match.
        /// </summary>
        public static Result<ProductKey> GetOneProductKey(Provider<LimeLMRequest> provider, string limelm_api_key,
            string aws_accessid, string aws_accesskey)
        {
            Result<ProductKey[]> res_all = GetProductKey(provider, limelm_api_key, aws_accessid, aws_accesskey);
            return ValidateGetOne(res_all);
        }

        /// <summary>
        /// Search errors pass through unchanged. A null or empty array becomes an error, and so
        /// does more than one key; only a single match is set as Object.
        /// </summary>
        private static Result<ProductKey> ValidateGetOne(Result<ProductKey[]> res_all)
        {
            Result<ProductKey> res = new Result<ProductKey>();

            if (!res_all.Finished)
            {
                res.MergeItems(res_all);
            }
            else if (res_all.Object == null || res_all.Object.Any() == false)
            {
                res.AddError("LimeLM: Product key doesn't exist.");
            }
            else if (res_all.Object.Length > 1)
            {
                res.AddError("LimeLM: More than one product keys found.");
            }

            // Finished is true here only when no branch above added an error, which means exactly
            // one element, so First cannot throw.
            if (res.Finished)
                res.Object = res_all.Object.First();

            return res;
        }

        /// <summary>
        /// An AFM in this list runs CreateProductKey in devmode, which skips the existing-key check
        /// and IAM user creation.
        /// </summary>
        private static string[] demo_owners = new string[] { "000000189" };

        /// <summary>
        /// Trims AFM, Email and Lastname, then validates the request and requires that no key
        /// already exists. It creates an IAM user, generates one key from the request's fields, and
        /// searches again to return the stored key. Finding a key up front is an error, with Object
        /// set to that key. Any search error other than 'Product key not found' (compared
        /// case-insensitively) is passed through, and every failing step returns early with merged
        /// errors.
        /// </summary>
        public static Result<ProductKey> CreateProductKey(Provider<LimeLMRequest> provider, string limelm_api_key,
            string aws_accessid, string aws_accesskey)
        {
            Result<ProductKey> res = new Result<ProductKey>();

            LimeLMRequest pr = provider.Object;

            if (pr.AFM != null) pr.AFM = pr.AFM.Trim();
            if (pr.Email != null) pr.Email = pr.Email.Trim();
            if (pr.Lastname != null) pr.Lastname = pr.Lastname.Trim();


            Result res_v = ValidateCreate(provider);
            res.MergeItems(res_v);
            if (!res.Finished) return res;

            bool devmode = demo_owners.Contains(pr.AFM);

            LimeLM limeLM = new LimeLM(limelm_api_key);
            var x = limeLM.AdvancedSearch(pr);
            if (!devmode && x.Finished)
            {
                res.Object = x.Object != null ? x.Object.First() : null;
                res.AddError("LimeLM: Product key exists.");
                return res;
            }
            else if (!devmode && x.GetFirstError.Message.ToLower() != "LimeLM: Product key not found.".ToLower())
            {
                res.MergeItems(x);
                return res;
            }

            // In devmode aws_awsiam stays null and is sent that way as the awsiam value.
            string aws_awsiam = null;
            if (!devmode)
            {
                var res_userkey = CreateIAMUser(pr.AFM, aws_accessid, aws_accesskey);
                if (!res_userkey.Finished)
                {
                    res.MergeItems(res_userkey);
                    return res;
                }

                var userkey = res_userkey.Object;
                aws_awsiam = userkey.AccessKeyId + "," + userkey.SecretAccessKey;
            }

            // Notes becomes the last name and origin joined by '|', e.g. '<lastname>|api', and the
            // email is copied to Verifiedemail before both are sent.
            string origin = "api";
            pr.Notes = pr.Lastname + "|" + origin;
            pr.Verifiedemail = pr.Email;

            // The name and value arrays are positional, so each name pairs with the value at the
            // same index and both orders must change together. Expires is sent with a zero time,
            // and payment is always '0'.
            Result<ProductKey[]> lm_res = limeLM.GeneratePKeys(1, 1, pr.Email,
                new string[] { "awsiam", "expires", "mods", "notes", "owner", "payment", "verifiedemail" },
                new string[] { aws_awsiam, pr.Expires.ToString("yyyy-MM-dd 00:00:00"), pr.Mods.ToString(), pr.Notes, pr.AFM, "0", pr.Email });

            if (!lm_res.Finished)
            {
                res.MergeItems(lm_res);
                return res;
            }
            else if (lm_res.Object != null && lm_res.Object.Length > 0)
            {
                // The new key is read back with the same search rather than taken from
                // GeneratePKeys, and its first match is returned.
                Result<ProductKey[]> r = limeLM.AdvancedSearch(pr);
                if (!r.Finished)
                {
                    res.MergeItems(r);
                    return res;
                }
                res.Object = r.Object != null ? r.Object.First() : null;
                return res;
            }

            return res;
        }

        /// <summary>
        /// Wraps a ProductKeyIAMUser named by the AFM in a provider and delegates to the public
        /// overload.
        /// </summary>
        private static Result<ProductKeyIAMUser> CreateIAMUser(string ownerafm, string aws_accessid,
            string aws_accesskey)
        {
            ProductKeyIAMUser obj = new ProductKeyIAMUser();
            obj.Username = ownerafm;
            return CreateIAMUser(new Provider<ProductKeyIAMUser>(obj), aws_accessid, aws_accesskey);
        }

        /// <summary>
        /// Creates an IAM user with the given name and adds it to the tornevo-verifyemail and
        /// tornevo-sendemail groups. On success, Object is built from the returned data. If the
        /// call fails or returns a null Object, the AwsIAM result's items are merged instead.
        /// </summary>
        public static Result<ProductKeyIAMUser> CreateIAMUser(Provider<ProductKeyIAMUser> provider, string aws_accessid,
            string aws_accesskey)
        {
            ProductKeyIAMUser pr = provider.Object;

            Result<ProductKeyIAMUser> res = new Result<ProductKeyIAMUser>();

            AwsIAM awsIAM = new AwsIAM(aws_accessid, aws_accesskey, true);

            var r = awsIAM.CreateUserAddToGroups(pr.Username, "tornevo-verifyemail", "tornevo-sendemail");

            if (r.Finished && r.Object != null)
            {
                res.Object = new ProductKeyIAMUser(r.Object);
                return res;
            }

            res.MergeItems(r);
            return res;
        }
    }
}

/*
 * Wraps an AWS IAM client to pull the account credential report into IAMUser records, delete
 * users, and create users with group membership and an access key. Instance methods block on the
 * async SDK calls through .Result and report failures in Result objects instead of throwing.
 * Callers chain them with CheckAndMerge and stop at the first result that is not Finished. Static
 * helpers match report users to product keys fetched through LimeLM, then walk a user-sorted list
 * asking whether to delete each user. Downloaded data is cached as files under the app temp
 * directory and reused when use_savedfiles is set.
 */
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoIdentityProvider;
using Amazon.IdentityManagement;
using Amazon.IdentityManagement.Model;
using Amazon.KeyManagementService;
using Amazon.Lambda;
using Amazon.Lambda.Core;
using Amazon.RDS;
using Amazon.Runtime;
using Amazon.SecretsManager;
using Amazon.SimpleEmail;
using Amazon.SQS;
using tornevo.Core.API;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model;
using Markdig;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Tlk.API.Licensing;
using Group = Amazon.IdentityManagement.Model.Group;
using Formatting = Newtonsoft.Json.Formatting;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.Aws
{
    public class AwsIAM : APIClass
    {
        /// <summary>
        /// Shared by every instance method and set once by the constructor, so each AwsIAM is bound
        /// to one key pair and one region.
        /// </summary>
        AmazonIdentityManagementServiceClient client = null;

        /// <summary>
        /// The region is fixed to EU West 1, and the configured web proxy is applied unless
        /// userwebproxy is false.
        /// </summary>
        public AwsIAM(string accessid, string accesskey, bool userwebproxy = true)
        {
            AmazonIdentityManagementServiceConfig config = new AmazonIdentityManagementServiceConfig() { RegionEndpoint = Amazon.RegionEndpoint.EUWest1 };
            if (userwebproxy) config.SetWebProxy(Configuration.Webproxy);
            client = new AmazonIdentityManagementServiceClient(accessid, accesskey, config);
        }
        /// <summary>
        /// Looks only in the shared credentials file, unlike EnsureAWSProfile, which searches the
        /// whole profile store chain, and throws instead of returning a failed Result when the
        /// profile is absent.
        /// </summary>
        public static AWSCredentials GetAWSCredentials(string profile)
        {
            var chain = new Amazon.Runtime.CredentialManagement.SharedCredentialsFile();
            if (chain.TryGetProfile(profile, out var cred)) { return cred.GetAWSCredentials(null); }
            throw new Exception($"AWS Profile '{profile}' not found.");
        }

        /// <summary>
        /// With use_savedfiles false, it always regenerates and downloads the report and rewrites
        /// the cache file. With it true, the cached file is used if present, and a fresh report is
        /// fetched only when the file does not exist.
        /// </summary>
        public Result<List<IAMUser>> GetCredentialsReport(bool use_savedfiles)
        {
            var result = new Result<List<IAMUser>>();
            var file = FileSystem.BuildFilename("iamusers", null, FileExt.json, FileSeq.Without, false, false, Configuration.app_temp_dir,"awsiam").ToFileInfo();
            // Deleting the stale cache up front makes the branch below always download, and leaves
            // no old file behind if the download fails.
            if (!use_savedfiles && file.Exists) file.Delete();
            string[] lines = null;
            if (!use_savedfiles || !file.Exists)
            {
                // Generation runs on the IAM side; its outcome is only displayed, and the download
                // below is what decides success.
                var cr = new ProgressTask<GenerateCredentialReportResponse>(client.GenerateCredentialReportAsync());
                Out.ShowTask("Generating Credential Report", cr, (r) => "Result: " + r.State);

                // The token cancels the wait after 100 seconds, and an unfinished task ends the
                // method with the merged failure before any file is written.
                var r2 = client.GetCredentialReportAsync(new CancellationTokenSource(TimeSpan.FromSeconds(100)).Token).ToProgressTask();
                var r2_pair = Out.ShowTask("Waiting for Credential Report", r2, (r) => "Credential Report ready.", OutChoices.None, (10,30));
                if (!result.CheckAndMerge(r2_pair).Finished) return result;

                file.EnsureCreateDirPath();
                // The raw CSV lines are saved unchanged, so a later run with use_savedfiles parses
                // exactly the same text.
                using (var content = r2_pair.Object.Content) { lines = content.GetText().ToArray();
                    File.WriteAllLines(file.FullName, lines);
                }
            }
            if (lines == null) lines = File.ReadAllLines(file.FullName);
            // The header row is handed to IAMUser as static state, so it must be set before any
            // IAMUser is constructed from a data row.
            var header = lines.Take(1).First().Split(",").ToList();
            IAMUser.SetHeader(header);
            // Skip(2) drops the header and the first data row, which in an IAM credential report
            // describes the account root user rather than an IAM user.
            var items = lines.Skip(2).Select(x => new IAMUser(x.Split(',').ToList())).ToList();
            result.Object = items;
            return result;
        }
        /// <summary>
        /// IAM refuses to delete a user that is still in groups or still owns access keys, so
        /// memberships and keys are removed first. The first exception stops the remaining steps
        /// and is recorded as an error, which can leave a user partly cleaned up.
        /// </summary>
        public Result DeleteUser(string username)
        {
            var result = new Result();

            ListGroupsForUserRequest request_groupsforuser = new ListGroupsForUserRequest(username);
            try
            {
                ListGroupsForUserResponse response_groupsforuser = client.ListGroupsForUserAsync(request_groupsforuser).Result;
                List<Group> groups = response_groupsforuser.Groups;
                foreach (Group group in groups)
                {
                    RemoveUserFromGroupRequest request_removetogroup = new RemoveUserFromGroupRequest(group.GroupName, username);
                    RemoveUserFromGroupResponse response_removetogroup = client.RemoveUserFromGroupAsync(request_removetogroup).Result;
                }

                ListAccessKeysRequest request_access_keys = new ListAccessKeysRequest { UserName = username };
                ListAccessKeysResponse response_access_keys = client.ListAccessKeysAsync(request_access_keys).Result;
                foreach (var key_info in response_access_keys.AccessKeyMetadata)
                {
                    DeleteAccessKeyRequest request_delete_key = new DeleteAccessKeyRequest
                    {
                        AccessKeyId = key_info.AccessKeyId,
                        UserName = username
                    };
                    DeleteAccessKeyResponse response_delete_key = client.DeleteAccessKeyAsync(request_delete_key).Result;
                }


                DeleteUserRequest request_deleteuser = new DeleteUserRequest(username);
                DeleteUserResponse response_deleteuser = client.DeleteUserAsync(request_deleteuser).Result;

            } catch (Exception ex)
            {
                result.AddError("deleteIAMUser: " + ex.Message);
                return result;
            }
            return result;
        }
        /// <summary>
        /// A user that already exists is tolerated only when createnewkey_ifexists is true. In that
        /// case the method continues with a warning, adds the user to each group, and then issues
        /// an access key.
        /// </summary>
        public Result<AccessKey> CreateUserAddToGroups(string username, string[] groups, bool createnewkey_ifexists)
        {
            var result = new Result<AccessKey>();
            var request = new CreateUserRequest { UserName = username };
            try
            {
                CreateUserResponse response_newuser = client.CreateUserAsync(request).Result;
            } catch (Exception ex)
            {
                Exception exception = ex.GetAWSException() ?? ex;
                // Any other failure, or an existing user without createnewkey_ifexists, ends the
                // call with the exception recorded and no key.
                if (createnewkey_ifexists && exception is EntityAlreadyExistsException) result.AddWarning(exception,"createIAMUser");
                else
                {                    
                    result.AddException(exception);
                    return result;
                }

            }

            // Groups are added in the given order, and the first failure returns; groups already
            // joined are not undone.
            foreach (string group in groups)
            {
                var r = AddUserToGroup(username, group);
                if (!result.CheckAndMerge(r).Finished) return result;

            }
            var r_createkey = CreateUserAccessKey(username);
            // Hitting the IAM limit on access keys per user is treated as a special case rather
            // than a failure.
            LimitExceededException limitex = r_createkey.GetAnyException() as LimitExceededException;
            if (limitex != null)
            {
                result.AddWarning(limitex, createnewkey_ifexists ? "New user credentials will be created." : "Existing user credentials will be kept.");
                // With two existing keys, the one with the earlier CreateDate is deleted and
                // creation is tried once more; without the flag, the existing keys are kept.
                if (createnewkey_ifexists)
                {
                    var r_deleteoldkey = DeleteUserOlderAccessKey(username);
                    if (!result.CheckAndMerge(r_deleteoldkey).Finished) return result;
                    r_createkey = CreateUserAccessKey(username);
                }                
            }
            else if (!result.CheckAndMerge(r_createkey).Finished) return result;
            // When the limit was hit and createnewkey_ifexists is false, r_createkey holds no key,
            // so the caller gets a null Object together with the warning.
            result.Object = r_createkey.Object;
            return result;

        }
        /// <summary>
        /// Failures are folded into an error naming the group, so CreateUserAddToGroups can report
        /// which membership failed.
        /// </summary>
        public Result AddUserToGroup(string username, string group)
        {
            var result = new Result();
            AddUserToGroupRequest request = new AddUserToGroupRequest { UserName = username, GroupName = group };
            try
            {
                var response = client.AddUserToGroupAsync(request).Result;

            } catch (Exception ex)
            {
                result.AddError("AddIAMUserToGroup " + group + ": " + ex.Message);
            }
            return result;
        }
        /// <summary>
        /// A limit error becomes a user-visible warning rather than an exception, which lets the
        /// caller decide whether to rotate keys. Every other error keeps its exception.
        /// </summary>
        Result<AccessKey> CreateUserAccessKey(string username)
        {
            var result = new Result<AccessKey>();
            CreateAccessKeyRequest request_accesskey = new CreateAccessKeyRequest { UserName = username};
            try
            {
                CreateAccessKeyResponse response_accesskey = client.CreateAccessKeyAsync(request_accesskey).Result;
                result.Object = response_accesskey.AccessKey;
                return result;
            } catch (Exception ex) {
                var lex = ex as LimitExceededException;
                if (lex != null) result.AddWarning("CreateAccessKey: " + lex.Message, visibility:MessageVisibility.User);
                else result.AddException(ex.GetAWSException() ?? ex, "CreateAccessKey: " + ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Removes exactly one key, the oldest, and reports an error when the user has none; the
        /// returned result never carries an Object.
        /// </summary>
        Result DeleteUserOlderAccessKey(string username)
        {
            var result = new Result<AccessKeyMetadata[]>();
            var r_keys = GetUserAccessKeys(username);
            if (!result.CheckAndMerge(r_keys).Finished) return result;
            if (r_keys.Object!=null && r_keys.Object.Any())
            {
                // Ascending order by CreateDate puts the oldest key first, so FirstOrDefault picks
                // it.
                var del = r_keys.Object.OrderBy(x => x.CreateDate).FirstOrDefault();
                DeleteAccessKeyRequest request = new DeleteAccessKeyRequest
                {
                    UserName = username,
                    AccessKeyId = del.AccessKeyId
                };
                try
                {
                    DeleteAccessKeyResponse response = client.DeleteAccessKeyAsync(request).Result;
                    return result;
                }
                catch (Exception ex)
                {
                    result.AddError("DeleteUserOlderAccessKey: " + ex.Message);
                    return result;
                }
            } else

            {
                result.AddError("DeleteUserOlderAccessKey: No accesskeys found to delete.");
                return result;
            }
        }
        /// <summary>
        /// Returns the user's key metadata as an array, or an error result whose Object stays null.
        /// </summary>
        Result<AccessKeyMetadata[]> GetUserAccessKeys(string username)
        {
            var result = new Result<AccessKeyMetadata[]>();
            ListAccessKeysRequest request = new ListAccessKeysRequest { UserName = username };
            try
            {
                ListAccessKeysResponse response = client.ListAccessKeysAsync(request).Result;
                result.Object = response.AccessKeyMetadata.ToArray();
                return result;
            }
            catch (Exception ex)
            {
                result.AddError("GetUserAccessKeys: " + ex.Message);
                return result;
            }
        }
        /// <summary>
        /// Builds a throwaway client with the default proxy setting for callers that have only raw
        /// keys.
        /// </summary>
        public static Result<AccessKey> CreateUserAccessKey(string username, string aws_accessid, string aws_accesskey)
        {
            AwsIAM awsiam = new AwsIAM(aws_accessid, aws_accesskey);
            return awsiam.CreateUserAccessKey(username);
        }
        /// <summary>
        /// Loads product keys and IAM users, attaching to each user its matching key. Either array
        /// in the returned tuple can be null when its stage did not complete.
        /// </summary>
        public static Result<(IAMUser[],ProductKey[])> PrepareRecords(bool use_savedfiles,string limelm_api_key_dev,string aws_accessid, string aws_accesskey)
        {
            var result = new Result<(IAMUser[], ProductKey[])>();

            List<IAMUser> all_records = null;
            List<ProductKey> pkeys_all = null;
          
            // This cache holds users already matched to product keys; clearing it when
            // use_savedfiles is false forces the report path below.
            var file_iamusers = new FileInfo(Path.Combine(Configuration.app_temp_dir,"neverused.json"));
            if (!use_savedfiles && file_iamusers.Exists)
                file_iamusers.Delete();

            // A saved LimeLM file is used only if it loads and passes CheckAndShow(false);
            // otherwise the response is set to be saved and all keys are fetched from the API.
            ProgressTask<ProductKey[]> p1 = ResultExtensions.AsProgressTask(() =>
            {
                Result<ProductKey[]> r_pkeys = null;
                if (use_savedfiles)
                {
                    r_pkeys = LimeLM.GetAllFromFile();
                    if (r_pkeys != null && r_pkeys.CheckAndShow(false))
                        return r_pkeys;
                }
                LimeLM.SaveResponseToFileOnce();
                return ProductKeys.GetAll(limelm_api_key_dev);

            });
            var r_pkeys_pair = Out.ShowTask("Downloading product keys", p1, r => $"Total: {r.Length}");
            // Only an unfinished download is merged, and CheckAndShow then stops the method before
            // the keys are dereferenced.
            if (!r_pkeys_pair.Finished)   
                result.MergeItems(r_pkeys_pair);            
            if (!result.CheckAndShow(false)) return result;

            pkeys_all = r_pkeys_pair.Object.OrderBy(x => x.Owner).ToList();

            if (file_iamusers.Exists)
            {
                
                // Keys are indexed by Code for the mapper; ToDictionary throws if two product keys
                // share a code.
                var mapper = new IAMUserMapper() { ProductKeys = pkeys_all.ToDictionary(x => x.Code, y => y) };
                var r_iamusers2 = mapper.GetIAMUsers(file_iamusers.FullName);
                all_records = r_iamusers2.Object.ToList();

            }
            else {
                var awsiam = new AwsIAM(aws_accessid, aws_accesskey);
                var r_iamusers = awsiam.GetCredentialsReport(use_savedfiles);

                List<IAMUser> _iamusers_all=null;
                // The assignment inside the condition captures the report list, so the matching
                // below runs only on a finished, non-null report.
                if  (r_iamusers.Finished && (_iamusers_all=r_iamusers.Object)!=null) {

                    var p2 = new ProgressTask<List<IAMUser>>(p =>
                    {
                        int i = 0;
                        // Progress is reported every tenth user: the check uses i before
                        // incrementing, so Next receives 1, 11, 21 and so on for the 1st, 11th and
                        // 21st users.
                        _iamusers_all.ForEach(x => { if (i++ % 10 == 0) p.Next(i); x.SetProductKey(pkeys_all); });
                        return _iamusers_all.ToList();

                    }, _iamusers_all.Count);
                    var r_iamusers_pair = Out.ShowTask("Setting product keys", p2);
                    // The matched users are written as indented JSON without null fields, so the
                    // next run takes the IAMUserMapper branch instead of reading the report.
                    if (!file_iamusers.Exists) 
                        File.WriteAllText(file_iamusers.FullName, JsonConvert.SerializeObject(_iamusers_all,Formatting.Indented, new JsonSettings(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).Get()));
                    all_records = _iamusers_all;
                } else {
                    // A failed report is merged into the result only when CheckAndShow(false)
                    // reports it as not OK.
                    if (!r_iamusers.CheckAndShow(false))
                    result.MergeItems(r_iamusers);
                }
            }

            result.Object = new (all_records?.ToArray(), pkeys_all?.ToArray());
            return result;
        }
        /// <summary>
        /// Prepares records, warns about users with no product key, and then repeats passes of
        /// filtering, sorting and per-user deletion prompts, merging every deletion failure into
        /// the returned result.
        /// </summary>
        public static Result DeleteIamUsers(bool use_savedfiles,string limelm_api_key_dev,string aws_accessid, string aws_accesskey)
        {
            var output = Configuration.Out;
            var r_records = PrepareRecords(use_savedfiles, limelm_api_key_dev, aws_accessid, aws_accesskey);

            if (r_records.Finished)
            {
                var all_records = r_records.Object.Item1;
                // These users are listed with numbers starting at 1 and are left out of the
                // deletion passes.
                var without_key = all_records.Where(x => x.ProductKey == null).ToList();
                int idx = 0;
                output.ShowWarning((without_key).Select(x => (++idx) + ": " + x.ShortDescription).ToTextLines(), OutChoices.OK,"Pkeys missing !!: " + without_key.Count,true);

                #region filtering and sorting                
                int rule_ntd = 8;
                var filter = false;
                var sort = true;
                int rule_txrml = 5;
                while (true) {
                    // Only users with a product key go on, because every sort selector below reads
                    // ProductKey fields.
                    var items = all_records.Where(x => x.ProductKey != null);
                    // When the answer is true, the never-used filter keeps only users whose
                    // LastUsed is DateTime.MinValue; false keeps everyone. The initial answer
                    // comes from filter.
                    List<IRuleSettings> list_filters = new List<IRuleSettings>()
                    {
                        new RuleSettings<bool>("iam user key never used: [{0}]", (x,value) => (bool)value ? x.LastUsed==DateTime.MinValue :true,filter,new bool[] {true,false}),
                    };

                    foreach (var f in list_filters) f.Ask();
                    
                    // Each entry pairs a label shown to the user with the key selector that
                    // ShowFiltering can sort by.
                    var all_sorts = new List<(string display, Func<IAMUser, object> selector)>() 
                    {
                      ("No Activation used first", x => x.ProductKey.ActsUsed == 0),
                      ("No AuthorizedRecipients first", x => !(x.ProductKey.AuthorizedRecipientsArray?.Any()??false)),
                      ("Expires most days ago first", x => TextUtils.TotalDaysUntilNow(x.ProductKey.Expires.Value)),
                      ("No Payment first", x => !x.ProductKey.Payment),
                      ("Created earlier first", x => x.TotalDaysCreationTime)
                    };
                        

                    var ordered = items.ShowFiltering(list_filters, all_sorts);

                    // Users with no recorded use, ordered so that the product key that expired
                    // longest ago comes first.
                    var by_date = items.Where(x => x.LastUsed == DateTime.MinValue).OrderByDescending(x => TextUtils.TotalDaysUntilNow(x.ProductKey.Expires.Value)).ToList();
                    var display=by_date.Select(x => x.ShortDescription).ToTextLines();

                    var ordered2 = items.Where(x => x.LastUsed == DateTime.MinValue).OrderByDescending(x => TextUtils.TotalDaysUntilNow(x.ProductKey.Expires.Value)).ThenByDescending(x=>x.ProductKey.ActsUsed==0).ToList();
                    #endregion


                    var r = new Result();
                    // A new client is made for each pass, using the same key pair.
                    AwsIAM awsiam = new AwsIAM(aws_accessid, aws_accesskey);
                    foreach (var user in ordered)
                    {
                        var text = new string[]{user.ShortDescription, "Delete user?"}.ToTextLines();
                        // Yes deletes, No moves to the next user, and any other answer ends this
                        // pass.
                        var answer = output.ShowQuestion(text, OutChoices.YesNoCancel);
                        if (answer == OutResult.Yes)
                        {

                            var r_delete = awsiam.DeleteUser(user.UserName);
                            // A failed deletion is shown at once and accumulated, so the loop goes
                            // on to the next user.
                            if (!r_delete.Finished)
                            {
                                r_delete.CheckAndShow(false);
                                r.MergeItems(r_delete);
                            }
                        } else {
                            if (answer == OutResult.No) continue;
                            else break;
                        }

                    }
                    r_records.MergeItems(r);
                }
            }


            r_records.CheckAndShow(false);
            return r_records;
        }
        /// <summary>
        /// Searches the full SDK profile store chain and returns the resolved access and secret
        /// keys as AppCredentials, leaving the other two arguments null.
        /// </summary>
        public static Result<AppCredentials> EnsureAWSProfile(string profile)
        {
            var result = new Result<AppCredentials>();
            if (profile == null)
            {
                result.AddError("AWS profile not set.");
                return result;
            }
            var chain = new Amazon.Runtime.CredentialManagement.CredentialProfileStoreChain();
            if (!chain.TryGetAWSCredentials(profile, out var cred))
            {
                result.AddError("AWS profile " + profile + " not found.");
                return result;
            }
            // GetCredentials resolves the profile to concrete key values at this point.
            var credentials = cred.GetCredentials();
            result.Object = new AppCredentials(credentials.AccessKey, credentials.SecretKey, null, null);
            return result;
        }
    }
}

/*
 * Holds Parochos provider credentials and works out the base URL used to reach the provider. The
 * user id and API key come from stored options, and the endpoint URLs come from the Parochos
 * deployment info. GetParochosSettingsFromDb builds the credentials through
 * GetParochosCredentialsFromDb. It then compares the credential URL with a persisted URL option
 * and writes the chosen one into the static Parochos_BaseUrl. Reading Parochos_BaseUrl starts that
 * load lazily while no URL has been set, and GetPassword splits the secret key into a user id and
 * subscription key pair.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.WebRequests.Parochos {
    public class ParochosCredentials : ProviderCredentials {
        public static string Url_Prod_Default = null;
        public static string Url_Dev_Portal = "";

        /// <summary>
        /// Looked up in the deployment info for the testing API endpoint on every read; the value
        /// is not cached.
        /// </summary>
        public static string Url_Testing_Default {
            get => tornevo.External.API.Parochos.ParochosDeploymentInfo.GetEndpoint(ServiceKindEnum.API, StageEnum.Testing).Url;
        }

        static string _Parochos_BaseUrl { get; set; }

        public static string Parochos_BaseUrl {
            get {
                // While the backing value is null, each read calls GetParochosSettingsFromDb,
                // which may assign it through the setter. If it is still null afterwards, for
                // example when credentials are missing, the default API endpoint is returned
                // without being stored, so the next read queries the database again.
                if(_Parochos_BaseUrl == null) {
                    GetParochosSettingsFromDb();
                    return _Parochos_BaseUrl ?? tornevo.External.API.Parochos.ParochosDeploymentInfo.Default_API_Endpoint.Url;
                } else
                    return _Parochos_BaseUrl;
            }
            set => _Parochos_BaseUrl = value;
        }
        /// <summary>
        /// A null secret key reaches the base class as an empty string. The production and testing
        /// URLs are filled from the deployment info and stay null if no endpoint exists for that
        /// stage.
        /// </summary>
        public ParochosCredentials(string userid, string secretkey, string url = null) : base(userid, secretkey ?? "", url) {
            Url_Prod = tornevo.External.API.Parochos.ParochosDeploymentInfo.GetEndpoint(ServiceKindEnum.API, StageEnum.Production)?.Url;
            Url_Dev = tornevo.External.API.Parochos.ParochosDeploymentInfo.GetEndpoint(ServiceKindEnum.API, StageEnum.Testing)?.Url;
        }

        public ParochosCredentials(string friendlyname, string userid, string secretkey, StageEnum? stage, ServiceKindEnum? serviceKind) : base(friendlyname, userid, secretkey, stage, serviceKind) {
        }

        public ParochosCredentials(string friendlyname, string userid, (string, string) env_var, StageEnum? stage, ServiceKindEnum? serviceKind) : base(friendlyname, userid, env_var, stage, serviceKind) { }

        public static Result<ParochosCredentials> GetParochosSettingsFromDb() {
            Result<ParochosCredentials> res = new Result<ParochosCredentials>();
            var credres = GetParochosCredentialsFromDb();
            // When credentials are missing, their errors are merged and Parochos_BaseUrl is left
            // unchanged.
            if(!credres.Finished || credres.Object==null) {
                res.MergeItems(credres);
                return res;
            }
            res.Object = credres.Object;
            //Url
            string url = credres.Object?.BaseUrl;
            var item=Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_Url);
            // The credential URL wins when the stored option is blank, or when the credential URL
            // is non-blank and differs from the stored one; the winner is also persisted. Example:
            // stored "A" with credential URL "B" sets and saves "B", while stored "A" with a blank
            // credential URL keeps "A".
            if(string.IsNullOrWhiteSpace(item.Value) || (!string.IsNullOrWhiteSpace(url) && url!=item.Value)) {
                Parochos_BaseUrl = url;
                item.SetValue(url);
                item.SaveChanges();
            } else {
                Parochos_BaseUrl = item.Value;
            }
            return res;
        }
        public static Result<ParochosCredentials> GetParochosCredentialsFromDb() {
            Result<ParochosCredentials> res = new Result<ParochosCredentials>();
            string userid = Configuration.options.GetItemValue(OptItems.MyDataProvider_Parochos_Creds_UserId);
            string secretKey = Configuration.options.GetItemValue(OptItems.MyDataProvider_Parochos_Creds_ApiKey);
            // The stage is passed as null here, whereas the constructor asks for the Production
            // and Testing endpoints explicitly.
            string url = tornevo.External.API.Parochos.ParochosDeploymentInfo.GetEndpoint(ServiceKindEnum.API, null)?.Url;
            if(string.IsNullOrWhiteSpace(userid) || string.IsNullOrWhiteSpace(secretKey))
                res.AddError("Parochos credentials missing");
            // The credential object is built only when the result still counts as finished after
            // the blank check.
            if(res.Finished) {
                ParochosCredentials cred = new ParochosCredentials(userid, secretKey, url);
                res.Object = cred;
            }
            return res;
        }

        internal Result<(string mydataUserId, string mydataSubscriptionKey)> GetPassword() {
            Result<(string mydataUserId, string mydataSubscriptionKey)> res = new Result<(string mydataUserId, string mydataSubscriptionKey)>();
            // Split() with no arguments splits on any whitespace and keeps empty entries. So "user
            // key" gives two parts, while "user  key" with two spaces gives three parts and is
            // rejected.
            var parts = SecretKey?.Trim().Split();
            if(parts == null)
                res.AddError("Invalid secret key");
            else if(parts.Length != 2)
                res.AddError($"Invalid secret key (parts: {parts.Length}).");
            else {
                res.Object = (mydataUserId: parts[0], mydataSubscriptionKey: parts[1]);
            }
            return res;
        }
    }
}

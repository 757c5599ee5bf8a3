/*
 * Result types for provider calls. The generic ProviderResult exposes a typed Content object as
 * the base Object and resolves provider credentials from the database. It obtains a bearer token
 * either from the application credential store or by logging in, and builds the JSON settings used
 * for those calls. Merge pulls user, batch and timestamp data from other provider results, and an
 * optional Lambda context supplies log group and stream names.
 */
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.MyData;
using IO.Swagger.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tlk.API.Licensing;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.WebRequests.Provider
{
    public class ProviderResult : Result
    {
        /// <summary>
        /// Copies the items of the given result into a plain provider result.
        /// </summary>
        public ProviderResult(Result r)
        {
            this.MergeItems(r);
        }
    }

    public class ProviderResult<Tres> : ProviderMyDataResult<Tres>, tornevo.Core.DataTypes.Entities.Interfaces.IAPI_ResponseResult
        where Tres : class
    {
        JsonSettings _defaultsettings = null;

        public ProviderResult(Result r, Tres obj) : base(null)
        {
            this.MergeItems(r);
            Content = obj;
        }

        public ProviderResult() : base(null)
        {
        }

        public override HttpResponseResultItem GetTechnicalError()
           => ProviderRequestDoc.GetTechnicalError(this);

        public Tres Content { get; set; }

        /// <summary>
        /// Base Object and Content are the same value; Object is hidden from JSON so it is written
        /// once, as Content.
        /// </summary>
        [JsonIgnore]
        public override Tres Object { get => Content; set => Content = value; }

        /// <summary>
        /// Every error item, as a new list built from AllErrors on each access.
        /// </summary>
        [JsonIgnore]
        public List<ResultItem> Items => this.AllErrors.ToList();

        [ModelAttributesAPI((string)null)]
        public string LogGroupName { get; set; }

        [ModelAttributesAPI((string)null)]
        public string LogStreamName { get; set; }

        internal Result<ProviderCredentials> GetCredentials()
        {
            var res_cred = ProviderCredentials.GetProviderSettingsFromDb();
            var provcred = res_cred.Object;

            // UserId is recorded before the Finished check, so it is set even when loading the
            // settings fails.
            string userid = provcred?.UserId;
            this.UserId = userid;

            if (!res_cred.Finished)
            {
                return res_cred;
            }

            var baseUrl = provcred?.BaseUrl;
            var secretKey = provcred?.SecretKey;
            // On success the loaded object is replaced with credentials rebuilt from user id,
            // secret key and base URL only.
            res_cred.Object = new ProviderCredentials(userid, secretKey, baseUrl, null);
            return res_cred;
        }

        /// <summary>
        /// Ignores nulls; dates are written as
        /// "yyyy-MM-ddTHH:mm:ssZ", e.g. "2024-01-31T10:00:00Z".
        /// </summary>
        protected JsonSettings GetDefaultSettings(Type attribute, DecideFieldSource fieldSource, Core.API.Utils.Serialization.UpdateRequirement? update = null)
        {
            return
            Core.API.Utils.Serialization.JsonUtils.GetSettings(false, new Core.API.Utils.Serialization.JsonResolverSettings(
                        dateFormatString: "yyyy-MM-ddTHH:mm:ssZ",
                        allowNulls: false,
                        acceptAdditionalFlags: new APIProviderEnum[] { APIProviderEnum.APIParochosShared }, jsonConverters: null,
                        attribute: attribute, fieldSource: fieldSource, visibility: MessageVisibility.User,
                        customRequiredHandling: Core.API.Utils.Serialization.APIContractResolverUtils.GetFromUpdateRequirement(update)
                    ),
                    Newtonsoft.Json.PreserveReferencesHandling.None,
                     Newtonsoft.Json.NullValueHandling.Ignore
                    );
        }

        protected JsonSettings GetDefaultSettings()
            => _defaultsettings ?? GetDefaultSettings(null, DecideFieldSource.AttributeFieldName);

        public async Task<ProviderResult<CredentialsToken>> GetUserTokenId(bool forceLogin)
        {
            CredentialsToken token = null;

            var r = new ProviderResult<CredentialsToken>();

            var res_cred = GetCredentials();
            if (!res_cred.Finished)
            {
                r.MergeItems(res_cred);
                return r;
            }

            var credstore = Core.Configuration.AppCredentialsStore;
            var provcred = res_cred.Object;
            // A stored active token is reused unless forceLogin is set or the stored token has a
            // null Token; otherwise a login is made.
            if (!forceLogin && (token = credstore.GetOneActiveToken(provcred)) is { Token: not null })
            {
                r.Object = token;
            }
            else
            {
                // Login uses this result's JsonSettings when set, else the default settings; a
                // failed login merges its items into r and returns with no token.
                var res_login = await Core.API.Invoices.LoginProvider(provcred, JsonSettings ?? GetDefaultSettings());
                if (!r.CheckAndMerge(res_login).Finished)
                {
                    return r;
                }
                var logincred = res_login.Object;
                // The new token and its expiry are stored on the credentials and saved to the
                // store before being returned, so later calls without forceLogin can reuse it.
                provcred.SetToken(logincred.TokenId, logincred.ExpiresAt, AuthorizationTypes.JWT, null);
                Core.Configuration.AppCredentialsStore.Set(provcred, true, true, null);
                r.Object = provcred.Token;
            }

            return r;
        }

        public override void Merge(ISigningResult res)
        {
            // Results that are not IProviderResult are ignored. A provider response result with
            // content contributes its local-time process timestamp and user id; any other provider
            // result contributes user id and batch id.
            if (res is IProviderResult ipres)
            {
                if (res is ProviderResult<ProviderResponseType> provResTypeRes &&
                    provResTypeRes.Object is { } provResult)
                {
                    this.TimeStamp = provResult.ProcessTimestamp.ToLocalTime();
                    this.UserId = res.UserId;
                }
                else
                {
                    this.UserId = res.UserId;
                    this.BatchId = res.BatchId;
                }
            }
        }

        public ProviderResult(InvRequestKind? requestkind, JsonSettings jsonSettings = null, Amazon.Lambda.Core.ILambdaContext context = null) : base(requestkind, jsonSettings)
        {
            SetLambdaContext(context);
        }

        public void SetLambdaContext(Amazon.Lambda.Core.ILambdaContext context)
        {
            // A null context leaves the log names unchanged.
            if (context is { })
            {
                this.LogGroupName = context.LogGroupName;
                this.LogStreamName = context.LogStreamName;
            }
        }
    }
}

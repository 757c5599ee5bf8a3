using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.Provider;
using System;
using System.Linq;
using Tlk.API.Licensing;

namespace tornevo.Core.WebRequests
{
	/// <summary>
	/// Credentials that also carry a typed provider value.
	/// </summary>
	public class ProviderCredentials<T> : ProviderCredentials
	{
		public ProviderCredentials(T provider, string friendlyname, string userid, (string object_env_var, string secret_env_var) env_var, StageEnum? stage, ServiceKindEnum? serviceKind) : base(friendlyname, userid, env_var, stage, serviceKind)
		{
			Provider = provider;
		}

        public ProviderCredentials(T provider, string friendlyname, string userid, string apikey, StageEnum? stage, ServiceKindEnum? serviceKind) : base(friendlyname, userid, apikey, stage, serviceKind)
        {
            Provider = provider;
        }

        public T Provider { get; }
    }

    public class ProviderCredentials : ProviderCredentialsCore
	{
		// _Provider_BaseUrl is settable to avoid loads of db queries mainly in Lambda functions
		private static string _Provider_BaseUrl {get; set;} 

		/// <summary>
		/// Cached static shared by every instance; it is loaded from the database once and
		/// otherwise falls back to the deployment API endpoint.
		/// </summary>
		public static string Provider_BaseUrl { get
			{
				if (_Provider_BaseUrl == null)
				{   GetProviderSettingsFromDb();
					// GetProviderSettingsFromDb can leave the cache null when credentials are
					// missing, so the fallback url is returned without being cached and the
					// database is read again on the next call.
					return _Provider_BaseUrl ?? ProviderDeploymentInfo.GetEndpoint(ServiceKindEnum.API).Url; /* default */
				}
				else return _Provider_BaseUrl; 
			} set => _Provider_BaseUrl = value; }

		public string ISVRelatedCustomerId { get; internal set; }

		/// <summary>
		/// Only TEST has an effect in GetProviderAPIUrl; PROD or null leaves the stage taken from
		/// configuration.
		/// </summary>
		private static StageEnum? ProviderServiceForceStage;  // NULL -> use other options

		public ProviderCredentials(string friendlyname, string userid, CredentialsToken token, StageEnum? stage, ServiceKindEnum? serviceKind) : this(friendlyname, userid, "", stage, serviceKind, null, token)
		{

		}

		/// <summary>
		/// Use this when login information are not available up front (e.g. in Lambdas)
		/// </summary>
		public ProviderCredentials(string friendlyname, string userid, (string object_env_var, string secret_env_var) env_var, StageEnum? stage, ServiceKindEnum? serviceKind) : base(friendlyname, userid, "", stage, serviceKind)
		{
			SetEnvironmentVariableKey(env_var);
		}


		/// <summary>
		/// A null secret key becomes an empty string; a token, if given, is applied after the urls
		/// are set.
		/// </summary>
		public ProviderCredentials(string friendlyname, string userid, string secretkey, StageEnum? stage, ServiceKindEnum? serviceKind, string url = null, CredentialsToken token = null) : base(friendlyname, userid, secretkey ?? "", stage, serviceKind, url)
		{
			Init(null);

			if (token != null)
				SetToken(token.Token, token.ExpiresAt_Utc, token.AuthType);
		}

		void Init(string flavour)
		{
			// Production and development urls come from the deployment endpoints, so a missing
			// endpoint leaves that url null.
			Url_Prod = ProviderDeploymentInfo.GetEndpoint(ServiceKindEnum.API, flavour: flavour, StageEnum.Production)?.Url;
			Url_Dev = ProviderDeploymentInfo.GetEndpoint(ServiceKindEnum.API, flavour: flavour, StageEnum.Testing)?.Url;
		}

		/// <summary>
		/// 1. <see cref="Url_Dev"/> or <see cref="Url_Prod"/> can be used to store or override urls provided by <see cref="ProviderDeploymentInfo"/> providers.API object
        /// </summary>
        /// <see cref="GetProviderSettingsFromDb" >Sets the shared value</see>
		/// <param name="url">optional, overrides url from ( <see cref="Provider_BaseUrl"/> configuration option ) and as a last resort  <see cref="ProviderDeploymentInfo"/></param>
		public ProviderCredentials(string userid, string secretkey, string url = null, CredentialsToken token = null) : this(null, userid, secretkey, null, null, url, token) { }

		
		/// <summary>
		/// Injects from db the base url
		/// </summary>
		public static Result<ProviderCredentials> GetProviderSettingsFromDb()
		{
			var r = new Result<ProviderCredentials>();
			var creds = GetProviderCredentialsFromDb();
			// Without complete credentials the stored url option is neither read nor written.
			if (!creds.Finished || creds.Object == null)
			{
				r.MergeItems(creds);
				return r;
			}
			else
				r.Object = creds.Object;

			var row = Configuration.options.GetItem(OptItems.MyDataProvider_tornevo_Creds_Url, false);

			// On first run the development url is saved as the base url, so a new setup points at
			// TEST until the option is changed.
			if (string.IsNullOrWhiteSpace(row.Value)) // first time setting this value (no config setup)
			{
				var val = creds.Object;
				val.BaseUrl = val.Url_Dev;

				Provider_BaseUrl = val.BaseUrl;
				row.SetValue(Provider_BaseUrl);
				row.SaveChanges();
			}
			else
				Provider_BaseUrl = row.Value;

			return r;
		}

		public static string GetProviderAPIUrl(string flavour = null)
        {
			// The stored option is only used when no deployment endpoint matches the stage.
			var url = Configuration.options.GetItemValue(OptItems.MyDataProvider_tornevo_Creds_Url);
			var stage = (Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production);

			if (ProviderServiceForceStage is StageEnum f && f == StageEnum.Testing)
				stage = StageEnum.Testing;

			if (ProviderDeploymentInfo.GetEndpoint(ServiceKindEnum.API, flavour: flavour, stage) is EndpointInfo ep)
				url = ep.Url;

			return url;
        }

		/// <summary>
		/// This is so facilitated otherwise it would be hard to know api url & credentials for more than 1 providers in the new modular architectures, i.e. no hard coding everything
		/// </summary>
		public static Result<ProviderCredentials> GetProviderCredentialsFromDb()
		{
			var r = new Result<ProviderCredentials>();

			var userid = Configuration.options.GetItemValue(OptItems.MyDataProvider_tornevo_Creds_UserId);
			var apikey = Configuration.options.GetItemValue(OptItems.MyDataProvider_tornevo_Creds_ApiKey);
			var url = GetProviderAPIUrl();

			// Both user id and api key are required; the url alone does not produce credentials.
			if (TextUtils.IsEmpty(userid) || TextUtils.IsEmpty(apikey))
				r.AddError("User's credentials are missing for e-welnevex provider.");

			if (r.Finished)
			{
				var credentials = new ProviderCredentials(userid, apikey, url);
				r.Object = credentials;
			}
			
			return r;
		}
	}
}

/*
 * Holds one set of service credentials as a stored ORM item: name, user id, secret key or an
 * environment-variable reference, base URL, stage, service kind and token. GetSecretKey resolves
 * the secret in order: the environment variable's value, then SecretKey, then the copy kept by
 * HideSecretKey. The parameterless constructor runs under every other constructor and assigns a
 * GUID UniqueId and CreatedAt. ItemSignatureId is recomputed from the identifying fields on each
 * read. Stage detection compares a base URL against Url_Dev and Url_Prod, which only this class or
 * subclasses can set.
 */
using tornevo;
using tornevo.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using alneria.Connectivity;
using Tlk.API.Licensing;

namespace Tlk.API.Licensing
{
	using tornevo.Core.API;
	using tornevo.Core.API.Storage;
	using tornevo.Core.API.Utils;
	using tornevo.Core.ORM.Model;
	using tornevo.Core.WebRequests;
	using System.Collections;
	using System.Net.Http.Headers;
	using System.Security;
	using System.Security.Claims;

	[FileClassAtrribute("credstor", "CredStore")]
	public class AppCredentials : ORMObject, IStoreItem
	{
		/// <summary>
		/// Database-backed form: UserId and BaseUrl are left null and the name stays unset, so the
		/// item is identified by DbServer and InstallationId.
		/// </summary>
		public AppCredentials(int installationid, string secretkey, DbServerDetails dbserver) : this()
		{
			this.UserId = null;
			this.SecretKey = secretkey;
			this.BaseUrl = null;
			this.DbServer = dbserver;
			this.InstallationId = installationid;
		}

		public AppCredentials(string userId, string secretKey, string? baseurl = null, DateTime? expires = null) : this("unknown", userId, secretKey, null, null, baseurl, expires) { }

		/// <summary>
		/// SecretKey stays null; the secret is read from the named environment variable each time
		/// GetSecretKey is called.
		/// </summary>
		public AppCredentials(string userId, (string, string) env_var, string? baseurl = null) : this("unknown", userId, null, null, null, baseurl)
		{
			this.SetEnvironmentVariableKey(env_var);
		}

		public AppCredentials(string friendlyName, string userId, string? secretKey, StageEnum? stage, ServiceKindEnum? serviceKind, string? baseurl = null, DateTime? expires = null) : this()
		{
			this.Name = friendlyName;
			this.UserId = userId;
			this.SecretKey = secretKey;
			this.BaseUrl = baseurl;
			this.Stage = stage;
			this.ServiceKind = serviceKind;
		}

		/// <summary>
		/// Scope passed to Environment.GetEnvironmentVariable by both the lookup and the existence
		/// check; it defaults to the current process.
		/// </summary>
		public EnvironmentVariableTarget UseEnvironmentVariableTarget { get; set; } = EnvironmentVariableTarget.Process;

		/// <summary>
		/// Every other constructor chains here through this(), so each instance gets an Endpoints
		/// list, a GUID UniqueId and CreatedAt. Because UniqueId is already set at this point, any
		/// later SetUniqueId call returns an error.
		/// </summary>
		public AppCredentials()
		{
			this.Endpoints = new List<AppCredentials>();
			this.SetUniqueId(null);
			this.CreatedAt = tornevo.Core.Configuration.Now;
		}

		[ModelAttributes]
		public string? Name { get; set; }

		[ModelAttributes]
		public override string? UserId { get; set; }

		[ModelAttributes]
		public string? SecretKey { get; set; }

		private string? secretkey { get; set; }
		/// <summary>
		/// Moves the key out of the [ModelAttributes] SecretKey into the private property, so
		/// GetSecretKey can still return it while SecretKey reads null.
		/// </summary>
		public void HideSecretKey()
		{
			this.secretkey = this.SecretKey;
			this.SecretKey = null;
		}

		public string? GetSecretKey()
		{
            string? envvarValue;
            // An environment value wins whenever it resolves to a non-null string; otherwise the
            // public key is used, then the hidden copy.
            if (GetEnvironmentVariable() is { Finished: true, Object: { } envvar } && ((envvarValue = envvar.ConvertToUnsecureString()) != null))
                return envvarValue;

            return this.SecretKey ?? this.secretkey;
		}

		public void SetEnvironmentVariableName(string value)
		{
			// Splits a dotted name into the pair: for example, "APP.KEY" becomes ("APP", "KEY"). A
			// null value clears the pair.
			var parts = value?.Split(".");
			this.EnvironmentVariable = parts == null ? null : (parts[0], parts[1]);
		}
		public (string,string)? EnvironmentVariable { get; set; }

		[ModelAttributes]
		public virtual string? BaseUrl { get; set; }

		[ModelAttributes]
		public StageEnum? Stage { get; set; }

		[ModelAttributes]
		public ServiceKindEnum? ServiceKind { get; set; }

		[ModelAttributes]
		public CredentialsToken? Token { get; set; }

		[ModelAttributes]
		public string? UniqueId { get; set; }

		[ModelAttributes]
		public string? EnvironmentVariableName
		{
			// Reading rejoins the pair with a dot through GetEnvironmentVariableName. The setter
			// parses the same way as SetEnvironmentVariableName.
			get => this.GetEnvironmentVariableName();
			set
			{
				var parts = value?.Split(".");
				this.EnvironmentVariable = parts == null ? null : (parts[0], parts[1]);
			}
		}

		private string? _ItemSignatureId { get; set; }
		[ModelAttributes]
		public string? ItemSignatureId
		{
			get
			{
				// Missing parts become "#". For example, Name "api" and UserId "u1", with no
				// stage, kind or token, give "api-u1-#-#-#".
				var itemsignatureid_parts = new[] { this.Name, this.UserId, this.Stage?.ToString(), this.ServiceKind?.ToString(), this.Token?.AuthType.ToString() };
				var itemsignatureid = itemsignatureid_parts.Select(x => x ?? "#").ToText("-");

				// The getter always returns the freshly computed signature, so a value assigned
				// through the setter is replaced on the next read unless it already matches.
				if (itemsignatureid != this._ItemSignatureId)
					this._ItemSignatureId = itemsignatureid;

				return (this._ItemSignatureId);
			}
			set => this._ItemSignatureId = value;
		}

		public virtual DbServerDetails? DbServer { get; set; }

		public int? InstallationId { get; set; }

		public string? Url_Dev { get; protected set; }
		public string? Url_Prod { get; protected set; }

		public DateTime Timestamp { get; set; }

		/// <summary>
		/// Pairs the server name (empty when there is no DbServer) with the installation id, which
		/// is "0" when unset.
		/// </summary>
		public IEnumerable<string> DbServerInstallationId => new string[] { this.DbServer?.Name ?? "", this.InstallationId.GetValueOrDefault().ToString() };

		public virtual StageEnum GetUrlService(string? baseurl = null)
		{
			var url = baseurl ?? this.BaseUrl;

			return GetUrlService(url, Url_Dev, Url_Prod);
		}

		public virtual string? GetByUrlService(StageEnum urlservice)
		{
			if (urlservice == StageEnum.Testing)
				return this.Url_Dev;

			if (urlservice == StageEnum.Production)
				return this.Url_Prod;

			return null;
		}

		/// <summary>
		/// Uses exact string comparison, checking dev first, so if both URLs are equal the result
		/// is Testing. Any other value, including one that differs only in case, gives Unknown.
		/// </summary>
		public static StageEnum GetUrlService(string baseurl, string urldev, string urlprod)
		{
			if (baseurl == urldev)
				return StageEnum.Testing;

			if (baseurl == urlprod)
				return StageEnum.Production;

			return StageEnum.Unknown;
		}

		public bool IsProduction => this.GetUrlService() == StageEnum.Production;
		/// <summary>
		/// True only for Testing, because Production and Unknown are the only other values
		/// GetUrlService returns.
		/// </summary>
		public bool IsNonProduction => !(this.GetUrlService() == StageEnum.Production || this.GetUrlService() == StageEnum.Unknown);

		public List<AppCredentials> Endpoints { get; set; }

		/// <summary>
		/// The token records the current BaseUrl, so BaseUrl should be set before this call.
		/// </summary>
		public void SetToken(string token, DateTime? expiresAt_utc, AuthorizationTypes authtype, string? refreshToken = null, DateTime? refreshToken_expiresat_utc = null) => this.Token = new CredentialsToken(token, expiresAt_utc, this.BaseUrl!, authtype, refreshToken, refreshToken_expiresat_utc);

		/// <summary>
		/// Masks only SecretKey with a run of asterisks whose length comes from
		/// Crypto.random.Next(5, 10). A key moved by HideSecretKey and any environment value are
		/// left as they are.
		/// </summary>
		public virtual void ReplaceSensitiveValues()
		{
			if (this.SecretKey != null)
				this.SecretKey = ReplaceSensitiveValue();
		}
		public static string ReplaceSensitiveValue() => TextUtils.RepeatString("*", Crypto.random.Next(5, 10));

		public void SetEnvironmentVariableKey((string, string) env_var)
		{
			this.EnvironmentVariable = env_var;
		}

		private Result<System.Security.SecureString> GetEnvironmentVariable()
		{
			var res = new Result<System.Security.SecureString>();
			// The secure string is copied only when a pair is set, its joined name is non-empty,
			// and the lookup finished. Otherwise Object stays unset and GetSecretKey falls back to
			// the stored keys.
			if (EnvironmentVariable.HasValue && this.GetEnvironmentVariableName() is { } envvar && res.Check(GetEnvironmentVariable(envvar)) is { Finished: true } checkedres)
				res.Object = checkedres.Object;
			return res;
		}

		private Result<System.Security.SecureString> GetEnvironmentVariable(string env_varkey)
		{
			var stringargs = new Result<System.Security.SecureString>();

			if (Environment.GetEnvironmentVariable(env_varkey, UseEnvironmentVariableTarget) is { } envvar)
			{
				// The raw value is wrapped in a SecureString, and only a finished conversion is
				// stored as the result object.
				var checkedres = stringargs.Check(SecureUtils.CreateSecureString(envvar));
				if (checkedres.Finished)
					stringargs.Object = checkedres.Object;
			}
			else
				stringargs.AddError("Environment variable not found.");

			return stringargs;
		}

		internal ResultItem? ValidateCredentials()
		{
			// Passes when any one source exists: SecretKey, an environment variable currently set
			// in the chosen scope, or a token or refresh token. A key moved by HideSecretKey does
			// not count. Returns null on success and an error item otherwise.
			if (this.SecretKey == null && !(this.EnvironmentVariable.HasValue && this.EnvironmentVariableExists()) && (this.Token?.Token ?? this.Token?.RefreshToken) == null)
				return new ResultItem("No secret key, Token or environment variable found.");

			return null;
		}

		private bool EnvironmentVariableExists()
		{
            return this.GetEnvironmentVariableName() is {} envvar && (Environment.GetEnvironmentVariable(envvar, UseEnvironmentVariableTarget) != null);
		}

		private string? GetEnvironmentVariableName()
		{
			// Joins the pair with a dot; an empty join becomes null, so callers treat it as having
			// no variable.
			var envvarname = this.EnvironmentVariable.HasValue ? new[] { this.EnvironmentVariable.Value.Item1, this.EnvironmentVariable.Value.Item2 }.ToText(".", true) : null;
			return string.IsNullOrEmpty(envvarname) ? null : envvarname;
		}


		public string UniqueFunc() => System.Guid.NewGuid().ToString();
		/// <summary>
		/// Only the first assignment sticks; a null argument generates a GUID through UniqueFunc.
		/// </summary>
		public Result SetUniqueId(string? uniqueid)
		{
			var res = new Result();
			if (!string.IsNullOrWhiteSpace(this.UniqueId))
				res.AddError("UniqueId is already set for this item.");
			else
				this.UniqueId = uniqueid ?? UniqueFunc();

			return res;
		}

	}




}

/*
 * Holds an access token with its optional UTC expiry, an optional refresh token and its expiry, a
 * base URL and an authorization type. From these it derives whether the token is active and how
 * long it has left, measured against Configuration.Now. Stored times stay in UTC and are converted
 * to local time before each comparison. ToCredsDetailsText turns the remaining time into a
 * two-line status text, and Update replaces only the access-token expiry.
 */
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System;

namespace Tlk.API.Licensing
{
    [FileClassAtrribute("CredentialsToken")]
    public class CredentialsToken
    {
        public CredentialsToken(string token, DateTime? expiresat_utc, string baseurl, AuthorizationTypes authtype, 
            string refreshToken = null, DateTime? refreshToken_expiresat_utc = null)
        {
            Token = token;
            ExpiresAt_Utc = expiresat_utc;
            Baseurl = baseurl;
            AuthType = authtype;
            RefreshToken = refreshToken;
            RefreshToken_ExpiresAt_Utc = refreshToken_expiresat_utc;
        }

        [ModelAttributes]
        public virtual string Token { get; set; }
        
        [ModelAttributes]
        public DateTime? ExpiresAt_Utc { get; set; }

        public DateTime? ExpiresAt_Local => ExpiresAt_Utc?.ToLocalTime();

        [ModelAttributes]
        public string RefreshToken { get; set; }
        public DateTime? RefreshToken_ExpiresAt_Utc { get; set; }

        public DateTime? RefreshToken_ExpiresAt_Local => RefreshToken_ExpiresAt_Utc?.ToLocalTime();

        /// <summary>
        /// Active only when the expiry is more than 30 seconds ahead, so a token expiring 20
        /// seconds from now already counts as inactive; a missing expiry counts as inactive.
        /// </summary>
        public bool IsActive => ExpiresAt_Local.HasValue ? ExpiresAt_Local > Configuration.Now.AddSeconds(30) : false;
        
        /// <summary>
        /// Unlike IsActive, a token with no expiry set is treated as usable.
        /// </summary>
        public bool IsActiveOrNotSet => !ExpiresAt_Local.HasValue ? true : IsActive;

        /// <summary>
        /// The refresh-token expiry, when set, takes precedence over the access-token expiry.
        /// </summary>
        public DateTime? ExpiredAt => RefreshToken_ExpiresAt_Local ?? ExpiresAt_Local;

        /// <summary>
        /// Null when no expiry is known; negative once it has passed, e.g. expiry 10:00 and now
        /// 10:05 gives minus five minutes.
        /// </summary>
        public TimeSpan? ExpiresIn => ExpiredAt.HasValue && ExpiredAt.Value.Date != default(DateTime) ? ExpiredAt.Value - Configuration.Now : null;

        /// <summary>
        /// Convert.ToInt32 rounds the fractional seconds to the nearest whole number rather than
        /// truncating them.
        /// </summary>
        public virtual int? ExpiresInSeconds => !ExpiresIn.HasValue ? null : Convert.ToInt32(ExpiresIn.Value.TotalSeconds);

        public string Baseurl { get; }

        [ModelAttributes]
        public AuthorizationTypes AuthType { get; set; }

        public string ToCredsDetailsText(bool expirationInSeconds)
        {
            var authType = AuthType.ToString();

            var expStr = "";

            if (ExpiresIn != null)
            {
                const string txt = "Το προσωρινό κλειδί (token)";
                // Zero or negative remaining seconds give the expired sentence; otherwise the flag
                // chooses between a duration and the absolute local expiry timestamp.
                if (ExpiresInSeconds <= 0)
                    expStr = txt + " έχει λήξει.";
                else if (expirationInSeconds)
                    expStr = txt + " ισχύει για " + TextUtils.DurationText(ExpiresIn);
                else
                    expStr = txt + " ισχύει έως " + ExpiredAt.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }

            var baseurlText = $"{Baseurl} ({authType})";

            return TextUtils.ToTextLines(new[] { expStr, baseurlText });
        }

        public void Update(DateTime? expiresAt_utc) => ExpiresAt_Utc = expiresAt_utc;
    }
}

using System;
using tornevo.Core.API;
using tornevo.Core.WebRequests;
using Tlk.API.Licensing;

namespace tornevo.Core.Model.POS
{
    public interface ITokenResponse : IPosResponse
    {
        public string Token { get; set; }

        public AuthorizationTypes AuthType { get; set; }

        public int? ExpiresInSeconds { get; set; }
    }

    /// <summary>
    /// The expiry and credentials token of a POS provider token response.
    /// </summary>
    public static class TokenResponseExtensions
    {
        /// <summary>
        /// Recomputed from the current time on every call. For example, 3600 means one hour after
        /// the moment of the call, not after the response arrived.
        /// </summary>
        public static DateTime? ExpiresAt(this ITokenResponse response) => response.ExpiresInSeconds == null
                                                    ? null
                                                    : Configuration.UtcNow.AddSeconds(response.ExpiresInSeconds.Value);
        public static CredentialsToken ToCredentialsToken(this ITokenResponse response)
        {
            // Takes the expiry at the moment of the call.
            return new CredentialsToken(response.Token, response.ExpiresAt(), null, response.AuthType, null, null);
        }
    }
}

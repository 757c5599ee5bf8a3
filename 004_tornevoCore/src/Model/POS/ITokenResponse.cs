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

        /// <summary>
        /// Recomputed from the current time on every read. For example, 3600 means one hour after
        /// the moment of reading, not after the response arrived.
        /// </summary>
        public DateTime? ExpiresAt => this.ExpiresInSeconds == null
                                                    ? null
                                                    : Configuration.UtcNow.AddSeconds(this.ExpiresInSeconds.Value);
        public CredentialsToken ToCredentialsToken()
        {
            // Takes the expiry at the moment of the call.
            return new CredentialsToken(Token, ExpiresAt, null, AuthType, null, null);
        }
    }
}

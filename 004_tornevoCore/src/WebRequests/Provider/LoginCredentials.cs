using System;

namespace tornevo.Core.WebRequests.Provider
{
    /// <summary>
    /// The login of the e-invoicing provider's API: sent with the user and password, returned with
    /// the token and when it expires.
    /// </summary>
    public class LoginCredentials
    {
        public LoginCredentials()
        {
        }

        public LoginCredentials(string userName, string tokenId, DateTime? expiresAt, string password)
        {
            UserName = userName;
            TokenId = tokenId;
            ExpiresAt = expiresAt;
            Password = password;
        }

        public string UserName { get; set; }
        public string Password { get; set; }
        public string TokenId { get; set; }
        public DateTime? ExpiresAt { get; set; }
    }
}

/*
 * Reads a JWT's expiry without validating its signature and returns it as UTC in a Result.
 * Malformed or null input is logged and recorded as an internal exception instead of being thrown.
 */
using tornevo.Core;
using tornevo.Core.API;
using System;
using System.IdentityModel.Tokens.Jwt;

namespace Tlk.API.Licensing.Utils
{
    public static class JwtExpirationHelper
    {
        public static Result<DateTime?> GetTokenExpiration(string jwtToken)
        {
            var res = new Result<DateTime?>();

            try
            {
                // Remove "Bearer " prefix if present
                if (jwtToken.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                {
                    // 7 is the length of "Bearer ", so only the raw token text remains.
                    jwtToken = jwtToken.Substring(7);
                }

                var handler = new JwtSecurityTokenHandler();
                var token = handler.ReadJwtToken(jwtToken);

                // ValidTo is the expiration time
                DateTime expiration = token.ValidTo;

                // Ensure it's in UTC
                if (expiration.Kind == DateTimeKind.Unspecified)
                {
                    // Relabels the value as UTC without shifting its clock time.
                    expiration = DateTime.SpecifyKind(expiration, DateTimeKind.Utc);
                }

                res.Object = expiration;
            }
            catch (Exception ex)
            {
                Log.Exc(ex, "Failed to read JWT token expiration");
                res.AddException(ex, "Failed to read JWT token expiration", MessageVisibility.Internal);
                return res;
            }

            return res;
        }
    }
}

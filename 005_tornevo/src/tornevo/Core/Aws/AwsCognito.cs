/*
 * Wraps an Amazon Cognito user pool client so the program can sign users in, read and change their
 * attributes, reset passwords, create users and search the pool. Each public call builds an SDK
 * request, blocks on the async SDK method and returns a Result that carries either the payload or
 * the caught exception, so callers check the Result rather than catch. GetUserInfo is reused by
 * UpdateUserInfo, which compares against current values, and by GetUserInfoByAttribute, which
 * first resolves a username through the paginated ListUsers. GetUserIdToken adds an expiry time on
 * top of GetUserAuthentication. Admin calls target the pool id given at construction, and only
 * ResetUserPassword accepts another.
 */
using Amazon.CognitoIdentity;
using Amazon.CognitoIdentity.Model;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;


using Newtonsoft.Json;


using System.Diagnostics.CodeAnalysis;
using System.Configuration;

using YamlDotNet.Core.Tokens;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Aws
{
    public class AwsCognito
    {
        public AmazonCognitoIdentityProviderClient Client { get; set; }
        public string Userpoolid { get; }

        /// <summary>
        /// Binds the client to the EU West 1 region with the given key pair and keeps the pool id
        /// for every admin request.
        /// </summary>
        public AwsCognito(string aws_accessid, string aws_accesskey, string userpoolid, string profile)
        {
            Client = new AmazonCognitoIdentityProviderClient(aws_accessid, aws_accesskey, Amazon.RegionEndpoint.EUWest1);
            Userpoolid = userpoolid;
        }

        /// <summary>
        /// Reads the attributes of whoever owns the access token, so it needs no pool id or admin
        /// rights.
        /// </summary>
        public Result<List<AttributeType>> GetUserAttributes(string accesstoken)
        {
            var output = new Result<List<AttributeType>>();
            try
            {
                var request = new GetUserRequest
                {
                    AccessToken = accesstoken  // Use the access token obtained after login
                };

                var response = Client.GetUserAsync(request).GetAwaiter().GetResult();
                output.Object = response.UserAttributes;
            }

            catch (Exception e)
            {
                output.AddException(e);
            }

            return output;
        }

        /// <summary>
        /// When userpool is null the constructor's pool is used; the response is ignored, so
        /// success means only that no exception was caught.
        /// </summary>
        public Result ResetUserPassword(string username, string? userpool = null)
        {
            var output = new Result();
            try
            {
                var request = new AdminResetUserPasswordRequest
                {
                    UserPoolId = userpool ?? Userpoolid,
                    Username = username
                };

                var response = Client.AdminResetUserPasswordAsync(request).GetAwaiter().GetResult();
            }

            catch (Exception e)
            {
                output.AddException(e);
            }

            return output;
        }

        /// <summary>
        /// Runs the USER_PASSWORD_AUTH flow and returns the full authentication result with its
        /// tokens and lifetime in seconds.
        /// </summary>
        public Result<AuthenticationResultType> GetUserAuthentication(string username, string password)
        {
            var output = new Result<AuthenticationResultType>();
            try
            {
                var request = new InitiateAuthRequest
                {
                    AuthFlow = AuthFlowType.USER_PASSWORD_AUTH,
                    ClientId = "YOUR_COGNITO_APP_CLIENT_ID",
                    AuthParameters = new Dictionary<string, string>
                    {
                        { "USERNAME", username},
                        { "PASSWORD", password }
                    }
                };

                var response = Client.InitiateAuthAsync(request).GetAwaiter().GetResult();
                // If Cognito answers with a challenge instead of tokens, AuthenticationResult is
                // null and so is the returned Object.
                var accesstoken = response.AuthenticationResult;
                output.Object = accesstoken;
            }

            catch (Exception e)
            {
                output.AddException(e);
            }

            return output;
        }

        /// <summary>
        /// Pushes attribute values for one user; onlyChanged drops values equal to the current
        /// ones, ignoreempty drops blank values, and the remainder is sent in one admin request.
        /// </summary>
        public Result UpdateUserInfo(string username, Dict userattributes, bool ignoreempty = true, bool onlyChanged = true)
        {
            var output = new Result();
            try
            {
                Log.WriteLine("Updating user attributes for " + username + ": " + userattributes.Select(x => x.Key + "=" + (x.Value?.ToDefaultString() ?? "{empty}")).ToText());

                if (onlyChanged)
                {
                    Log.WriteLine("Fetching existing user attributes for " + username + " to determine changes...");
                    // The current values come from GetUserInfo, so they include its synthetic
                    // Status entry as well as real attributes.
                    var getResult = this.GetUserInfo(username);
                    if (output.Check(getResult).HasErrors)
                        return output;
                    var existingAttributes = getResult.Object;
                    Log.WriteLine("Found existing attributes to determine changes... " + existingAttributes.Select(x => x.Key + "=" + (x.Value?.ToDefaultString() ?? "{empty}")).ToText());
                    // Keeps keys the user lacks or whose string form differs, e.g. existing
                    // name=Ann, incoming name=Ann and city=Rome leaves only city=Rome.
                    userattributes = new Dict(userattributes
                   .Where(x => !existingAttributes.ContainsKey(x.Key) ||
                               existingAttributes[x.Key]?.ToString() != x.Value?.ToString())
                   .ToDictionary(x => x.Key, x => x.Value));
                    Log.WriteLine("Attributes to be updated after filtering unchanged: " + userattributes.Select(x => x.Key + "=" + (x.Value?.ToDefaultString() ?? "{empty}")).ToText());
                }

                // With ignoreempty, null, empty and whitespace values are skipped, so they cannot
                // clear an attribute; without it they are sent as they are.
                var attributeList = userattributes
                    .Where(x => ignoreempty ? !string.IsNullOrWhiteSpace(x.Value?.ToDefaultString()) : true)
                    .Select(x => new AttributeType { Name = x.Key, Value = x.Value.ToString() })
                    .ToList();

                Log.WriteLine($"Final attributes to be updated for {username} (ignoreempty={ignoreempty}): " + attributeList.Select(x => x.Name + "=" + (x.Value?.ToDefaultString() ?? "{empty}")).ToText());

                var request = new AdminUpdateUserAttributesRequest
                {
                    UserPoolId = Userpoolid,
                    Username = username,
                    UserAttributes = attributeList
                };
                var response = Client.AdminUpdateUserAttributesAsync(request).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                output.AddException(e);
            }
            return output;
        }

        /// <summary>
        /// Fetches one user by username through the admin API and flattens the attributes into a
        /// Dict.
        /// </summary>
        public Result<Dict> GetUserInfo(string username)
        {
            var output = new Result<Dict>();
            try
            {
                var request = new AdminGetUserRequest
                {
                    Username = username,
                    UserPoolId = Userpoolid
                };
                var response = Client.AdminGetUserAsync(request).GetAwaiter().GetResult();

                var info = ToDict(response.UserAttributes);
                // Status is taken from the enabled flag rather than from any attribute.
                info["Status"] = response.Enabled ? "Enabled" : "Disabled";
                output.Object = info;
            }

            catch (Exception e)
            {
                output.AddException(e);
            }
            return output;
        }

        public Result<Dict> GetUserInfoByAttribute(string attributeName, string value)
        {
            var output = new Result<Dict>();
            try
            {
                // Limit 1 only sets the page size; ListUsers keeps paging, so every match is
                // gathered and the duplicate check below can fire.
                var list = ListUsers((attributeName, FilterType.ExactMatch, value), null, 1);
                if (output.Check(list).HasErrors)
                    return output;

                var users = list.Object;
                if (users.IsNullOrEmpty())
                {
                    output.AddError($"User not found by attribute `{attributeName}`.");
                    return output;
                }
                // More than one match is an error rather than taking the first, so the attribute
                // must identify a single user.
                if (users.Count > 1)
                {
                    output.AddError($"Multiple users found by attribute `{attributeName}`.");
                    return output;
                }
                var user = users.First();
                if (user.Username.IsEmpty())
                {
                    output.AddError($"User found by attribute `{attributeName}` has no username.");
                    return output;
                }
                // A second call loads the full attribute set and Status for the resolved username.
                var info = GetUserInfo(user.Username);
                if (output.Check(info).HasErrors)
                    return output;
                output.Object = info.Object;
            }
            catch (Exception e)
            {
                output.AddException(e, "Error in GetUserInfoByAttribute", MessageVisibility.Internal);
            }
            return output;
        }

        /// <summary>
        /// Collects users page by page until Cognito stops returning a token; the optional filter
        /// is (attribute, match kind, value) and limit is the page size per call.
        /// </summary>
        public Result<List<UserType>> ListUsers((string, FilterType, string)? filter = null, string[]? attributes_to_get = null, int limit = 60)
        {
            var output = new Result<List<UserType>>();
            var usersList = new List<UserType>();
            bool continueSearch = true;
            string paginationToken = null;
            string cognitoFilter = null;
            if (filter.HasValue)
                cognitoFilter = filter.Value.Item1.Enclose() + (filter.Value.Item2 == FilterType.StartsWith ? "^=" : "=") + filter.Value.Item3.Enclose();

            try
            {
                while (continueSearch)
                {
                    var request = new ListUsersRequest
                    {
                        AttributesToGet = attributes_to_get?.ToList(),
                        Filter = cognitoFilter,
                        Limit = limit, // Max allowed per API call
                        UserPoolId = Userpoolid,
                        PaginationToken = paginationToken
                    };

                    var response = Client.ListUsersAsync(request).GetAwaiter().GetResult();
                    // An empty page or a missing token ends the loop, but the current page is
                    // still added before stopping.
                    if (response.Users.Count == 0 || response.PaginationToken == null)
                        continueSearch = false;
                    usersList.AddRange(response.Users);
                    paginationToken = response.PaginationToken;
                }
            }
            catch (Exception e)
            {
                // On any failure the partly filled list is discarded and no Object is set.
                output.AddException(e);
                return output;
            }

            output.Object = usersList;
            return output;
        }

        /// <summary>
        /// Maps each attribute name to its value in a fresh Dict.
        /// </summary>
        private Dict ToDict(List<AttributeType> userAttributes)
        {
            var dict = new Dict();
            userAttributes.ForEach(x => dict.Add(x.Name, x.Value));
            return dict;
        }

        /// <summary>
        /// Creates a user whose username is the email address, marks the email as verified and
        /// suppresses Cognito's invitation message; returns the username Cognito stored.
        /// </summary>
        public Result<string> CreateUser(string email)
        {
            var output = new Result<string>();
            try
            {
                var request = new AdminCreateUserRequest
                {
                    UserPoolId = Userpoolid,
                    Username = email,
                    MessageAction = MessageActionType.SUPPRESS,
                    UserAttributes =
                    [
                        new AttributeType { Name = "email", Value = email },
                        new AttributeType { Name = "email_verified", Value = "true" }
                    ]
                };

                var response = Client.AdminCreateUserAsync(request).GetAwaiter().GetResult();
                output.Object = response.User.Username;
            }
            catch (Exception e)
            {
                output.AddException(e);
            }
            return output;
        }


        /// <summary>
        /// Returns the ID token, not the access token, together with the moment it should expire.
        /// </summary>
        public Result<(string jwt, DateTime expiry)> GetUserIdToken(string username, string password)
        {
            var output = new Result<(string jwt, DateTime expiry)>();
            try
            {
                var authResponse = GetUserAuthentication(username, password);
                // Stops early with the merged messages when the sign-in result does not report
                // Finished.
                if (!output.CheckAndMerge(authResponse).Finished)
                    return output;
                var jwt = authResponse.Object.IdToken;
                // Expiry is Configuration.Now plus the lifetime in seconds, e.g. ExpiresIn 3600
                // gives one hour after Now.
                var expiry = Configuration.Now.AddSeconds(authResponse.Object.ExpiresIn);
                output.Object = (jwt, expiry);
            }
            catch (Exception e)
            {
                output.AddException(e);
            }
            return output;
        }

        public enum FilterType { ExactMatch, StartsWith }
    }
}

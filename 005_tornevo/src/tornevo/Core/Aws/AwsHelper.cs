/*
 * Creates AWS service wrappers for the registered owner. While ENABLE_COGNITO_USERS is false, each
 * factory delegates to _AwsHelper, which reads the comma-separated IAM pair in UserRegInfo.AWSIAM.
 * Otherwise the pair signs in to a Cognito user pool. The resulting ID token is exchanged at an
 * identity pool for temporary credentials. Those are cached in the static SessionAWSCredentials
 * and reused by every Cognito-path factory until a caller forces a refresh.
 */
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.KeyManagementService;
using Amazon.Lambda;
using Amazon.RDS.Util;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.SimpleEmail;
using Amazon.SQS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Registration;
using Newtonsoft.Json;
using Amazon.Runtime.CredentialManagement;
using alneria.Connectivity;

namespace tornevo.Core.Aws
{
    public static class AwsHelper
    {
        private const string IdentityPoolId = "YOUR_IDENTITY_POOL_ID";
        private const string UserPoolId = "YOUR_USER_POOL_ID";
        private const string ClientId = "YOUR_CLIENT_ID";
        private static readonly RegionEndpoint Region = RegionEndpoint.USEast1;
        public static bool ENABLE_COGNITO_USERS = false;

        /// <summary>
        /// Uses USER_PASSWORD_AUTH, with the IAM id as the username and the IAM key as the
        /// password, and returns the ID token. Failures of the call are recorded on the result with
        /// user visibility instead of thrown. The provider is disposed in the finally block on
        /// every path.
        /// </summary>
        public static async Task<Result<string>> AuthenticateUserAsync((string IamId, string IamKey) creds)
        {
            var r = new Result<string>();
            var provider = new AmazonCognitoIdentityProviderClient(Region);
            InitiateAuthRequest authRequest;
            try
            {
                authRequest = new InitiateAuthRequest
                {
                    AuthFlow = AuthFlowType.USER_PASSWORD_AUTH,
                    ClientId = ClientId,
                    AuthParameters = new Dictionary<string, string>
                    {
		                { "USERNAME", creds.IamId },
		                { "PASSWORD", creds.IamKey }
                    }
                };
                try
                {
                    InitiateAuthResponse authResponse = await provider.InitiateAuthAsync(authRequest);
                    r.Object = authResponse.AuthenticationResult.IdToken;
                }
                catch (Exception e) { r.AddException(e, MessageVisibility.User); }
                return r;
            }
            finally { provider?.Dispose(); }
        }

        /// <summary>
        /// Splits "id,key" text, falling back to UserRegInfo.AWSIAM. For example, "A,B,C" yields
        /// ("A","B"), and fields after the second are ignored.
        /// </summary>
        public static (string IamId, string IamKey) GetIAMPair(string text = null)
        {
            var iam = (text ?? UserRegInfo.AWSIAM).Split(',');
            return iam != null ? (iam[0], iam[1]) : default;
        }

        /// <summary>
        /// Shared cache for the Cognito path. It is written only by GetCognitoAWSCredentials.
        /// </summary>
        public static SessionAWSCredentials SessionAWSCredentials { get; set; }

        /// <summary>
        /// Returns the cached credentials unless none exist or force is set. A supplied idToken is
        /// used only when not forcing, since force always signs in again. If sign-in fails, the
        /// method returns early with errors, leaving the cache and Object untouched.
        /// </summary>
        public static async Task<Result<SessionAWSCredentials>> GetCognitoAWSCredentials(string idToken = null, bool force = false)
        {
            var r = new Result<SessionAWSCredentials>();
            if (SessionAWSCredentials == null || force)
            {
                if (idToken == null || force)
                {
                    var res_tokenId = await AuthenticateUserAsync(GetIAMPair(UserRegInfo.AWSIAM));
                    if (r.Check(res_tokenId).HasErrors) return r; idToken = res_tokenId.Object;
                }
                // The login key names the user pool provider. With USEast1 it reads
                // "cognito-idp.us-east-1.amazonaws.com/" followed by the pool id.
                var logins = new Dictionary<string, string> { { $"cognito-idp.{Region.SystemName}.amazonaws.com/{UserPoolId}", idToken } };
                var provider = new CognitoAWSCredentials(IdentityPoolId, Region);
                provider.AddLogin(logins.Keys.First(), logins.Values.First());

                // GetCredentials is synchronous, so it runs on the thread pool to keep the
                // awaiting caller free.
                var credentials = await Task.Run(() => provider.GetCredentials());
                SessionAWSCredentials = new SessionAWSCredentials(credentials.AccessKey, credentials.SecretKey, credentials.Token);
            }
            r.Object = SessionAWSCredentials;
            return r;
        }

        // ++ // // // using Cognito ++
        public static async Task<AwsS3> CreateS3ForOwner(string bucketname = null)
        {
            // Cognito mode passes the owner's PrimaryAFM along with the cached session
            // credentials.
            if (!ENABLE_COGNITO_USERS)
                return _AwsHelper.CreateS3ForOwner(bucketname);
            var credentials = (await GetCognitoAWSCredentials()).Object;
            var afm = UserRegInfo.PrimaryAFM;
            return new AwsS3(credentials, afm, bucketname);
        }

        // ++ // // // using Cognito ++
        public static async Task<AwsEmail> CreateEmailForOwner()
        {
            if (!ENABLE_COGNITO_USERS)
                return _AwsHelper.CreateEmailForOwner();
            var credentials = (await GetCognitoAWSCredentials()).Object;
            return new AwsEmail(credentials);
        }

        /// <summary>
        /// Asks the owner's Lambda wrapper for temporary credentials scoped to the given sender and
        /// recipient. The reply is JSON that must decode to exactly three keys: accessid, accesskey
        /// and token.
        /// </summary>
        public static async Task<Result<Dict>> CreateEmailTokens(string from, string to)
        {
            var r = new Result<Dict>();
            var lambda = !ENABLE_COGNITO_USERS ? _AwsHelper.CreateLambdaForOwner() : (await CreateLambdaForOwner());
            // Only the non-Cognito factory can return null, which happens when the stored IAM text
            // does not split into two parts.
            if (lambda == null) { r.Items.Add(new ResultItem { Tag = "awslambda=null" }); return r; }
            var awsiam = JsonConvert.SerializeObject(UserRegInfo.AWSIAM);
            var afm = JsonConvert.SerializeObject(UserRegInfo.PrimaryAFM);
            var jsonfrom = JsonConvert.SerializeObject(string.Join(", ", from));
            var jsonto = JsonConvert.SerializeObject(string.Join(", ", to));
            string temporarytokens;
            try
            {
                var r_temp = lambda.CreateTemporaryTokens(afm, jsonfrom, jsonto);
                // An unfinished Lambda result carries its own items. Those are copied onto this
                // result and processing stops.
                if (!r_temp.Finished)
                {
                    r.MergeItems(r_temp);
                    return r;
                }
                temporarytokens = r_temp.Object;
            }
            catch (Exception exc) { Log.Exc(exc); r.AddError(exc.Message); return r; }
            var tokens = JsonConvert.DeserializeObject<Dict>(temporarytokens);
            // Anything other than exactly those three keys, including a null decode, gets the
            // user-facing support message with code E012 and no Object.
            if (tokens == null || tokens.Count != 3 || !tokens.ContainsKey("accessid") || !tokens.ContainsKey("accesskey") || !tokens.ContainsKey("token"))
            {
                r.Items.Add(new ResultItem { Message = string.Format(Resource1.Common_ContactSupportIssue, "E012") });
                return r;
            }
            r.Object = tokens;
            return r;
        }

        // ++ // // // using Cognito ++
        public static async Task<AwsLambda> CreateLambdaForOwner()
        {
            if (!ENABLE_COGNITO_USERS)
                return _AwsHelper.CreateLambdaForOwner();
            var credentials = (await GetCognitoAWSCredentials()).Object;
            return new AwsLambda(credentials);
        }

        // ++ // // // using Cognito ++
        public static async Task<Result<AwsRDS>> CreateRDSForOwner(DbServerDetails dbserver, bool forcereload = false)
        {
            // Both modes share the singleton AwsRDS.AwsRds. It is rebuilt only when absent or when
            // forcereload is set.
            if (!ENABLE_COGNITO_USERS)
                return _AwsHelper.CreateRDSForOwner(dbserver, forcereload);
            var r = new Result<AwsRDS>();
            if (AwsRDS.AwsRds == null || forcereload)
            {
                var credentials = (await GetCognitoAWSCredentials()).Object;
                AwsRDS.AwsRds = new AwsRDS(dbserver, credentials);
            }
            r.Object = AwsRDS.AwsRds;
            return r;
        }

        // ++ // // // using Cognito ++
        public static async Task<Result<AWSAuthToken>> GetRDSAuthorizationToken(DbServerDetails dbServer, AWSAuthToken authToken, List<AWSAuthToken> auth_tokens)
        {
            // The fallback takes authToken before dbServer, which is the reverse of this method's
            // order.
            if (!ENABLE_COGNITO_USERS) return _AwsHelper.GetRDSAuthorizationToken(authToken, dbServer, auth_tokens);
            var r = new Result<AWSAuthToken>();
            // A still-valid token is returned as-is and is not added to auth_tokens.
            if (authToken?.IsValid() ?? false) { r.Object = authToken; return r; }
            var credentials = (await GetCognitoAWSCredentials()).Object;
            // The Cognito path signs the RDS IAM token for USEast1, while the fallback signs for
            // EUWest1.
            var token = RDSAuthTokenGenerator.GenerateAuthToken(credentials, Region, dbServer.Hostname, dbServer.Port, dbServer.DbUser);
            // The list receives one AWSAuthToken and the result gets a separate instance built
            // from the same string.
            auth_tokens.Add(new AWSAuthToken(token));
            r.Object = new AWSAuthToken(token);
            return r;
        }

        public static async Task<Result<(string IamId, string IamKey)>> GetIAMCredsPair()
        {
            var r = new Result<(string IamId, string IamKey)>();
            try
            {
                if (!ENABLE_COGNITO_USERS)
                {
                    // The tuple pattern matches only when both parts are non-null strings.
                    if (UserRegInfo.AWSIAM != null && GetIAMPair(UserRegInfo.AWSIAM) is (string iamId, string iamKey))
                        r.Object = (iamId, iamKey);
                    else r.AddError("AWS IAM credentials not found or invalid.");
                    return r;
                }
                // Returns the session's access and secret keys; the session token is not part of
                // the pair. Exceptions are caught and recorded with internal visibility.
                var credentials = (await GetCognitoAWSCredentials()).Object.GetCredentials();
                if (credentials?.AccessKey is { } accessKey && credentials.SecretKey is { } secretKey)
                    r.Object = (accessKey, secretKey);
                else r.AddError("Cognito AWS credentials not found or invalid.");
            }
            catch (Exception e) { r.AddException(e, "Failed to retrieve AWS IAM credentials.", MessageVisibility.Internal); }
            return r;
        }

        /// <summary>
        /// Returns null unless the IAM text splits into exactly two parts. The client is given no
        /// session token.
        /// </summary>
        public static AwsDynamoDB CreateDynamoDbForOwner(string table = null, string awsiam = null, string afm = null)
        {
            var iam = (awsiam ?? UserRegInfo.AWSIAM).Split(',');
            var pafm = afm ?? UserRegInfo.PrimaryAFM;
            if (iam.Length == 2)
                return new AwsDynamoDB(iam[0], iam[1], null);
            return null;
        }

    }
}

/*
 * Builds AWS service wrappers straight from the owner's comma-separated IAM pair, for use when
 * Cognito sign-in is disabled. Every factory requires that text to split into exactly two parts,
 * "id,key". When it does not, the factory returns null or an error result. The RDS wrapper lives
 * in the shared static AwsRDS.AwsRds, so repeated calls reuse one instance.
 */
using Amazon.Runtime.CredentialManagement;
using Amazon.RDS.Util;
using Amazon;
using Amazon.Runtime;
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using System;
using System.Collections.Generic;
using tornevo.Core.Registration;
using alneria.Connectivity;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;

namespace tornevo.Core.Aws
{
    public static class _AwsHelper
    {
        /// <summary>
        /// Explicit awsiam and afm arguments override the values stored in UserRegInfo.
        /// </summary>
        public static AwsS3 CreateS3ForOwner(string bucketname = null, string awsiam = null, string afm = null)
        {
            var iam = (awsiam ?? UserRegInfo.AWSIAM).Split(',');
            var pafm = afm ?? UserRegInfo.PrimaryAFM;
            if (iam.Length == 2)
                return new AwsS3(iam[0], iam[1], pafm, bucketname);
            return null;
        }

        public static AwsLambda CreateLambdaForOwner()
        {
            var iam = UserRegInfo.AWSIAM.Split(',');
            if (iam.Length == 2)
                return new AwsLambda(iam[0], iam[1]);
            return null;
        }

        public static Result<AwsRDS> CreateRDSForOwner(alneria.Connectivity.DbServerDetails dbserver, bool forcereload = false)
        {
            var r = new Result<AwsRDS>();
            // The shared instance is rebuilt only when absent or forced. IAM text that does not
            // split into two parts adds an authentication error.
            if (AwsRDS.AwsRds == null || forcereload)
            {               
                var iam = UserRegInfo.AWSIAM.Split(',');
                if (iam.Length == 2)
                {
                    AwsRDS.AwsRds = new AwsRDS(dbserver, iam[0], iam[1]);
                }
                else r.AddError("Database authentication failed (IAM credentials)");
                return r;
            }
            r.Object = AwsRDS.AwsRds;
            return r;
        }

        public static AwsEmail CreateEmailForOwner()
        {
            var iam = UserRegInfo.AWSIAM.Split(',');
            if (iam.Length == 2)
                return new AwsEmail(iam[0], iam[1]);
            return null;
        }

        /// <summary>
        /// Wraps the key pair as long-lived basic credentials for RDS token signing.
        /// </summary>
        private static BasicAWSCredentials GetAwsCred((string accessid, string accesskey) cred) => new BasicAWSCredentials(cred.accessid, cred.accesskey);

        /// <summary>
        /// Reuses a still-valid token. Otherwise it needs dbServer and stored IAM text, then signs
        /// an RDS IAM token for the server's host, port and user in EUWest1. The new token is added
        /// to auth_tokens and returned. If a precondition fails, the result has neither an Object
        /// nor an error.
        /// </summary>
        public static Result<AWSAuthToken> GetRDSAuthorizationToken(AWSAuthToken authToken, DbServerDetails dbServer, List<AWSAuthToken> auth_tokens)
        {
            var r = new Result<AWSAuthToken>(); string token;
            if (authToken?.IsValid() ?? false) r.Object = authToken;
            else if (dbServer != null && UserRegInfo.AWSIAM is { } awsiam && awsiam.Split(',') is { } iamsplit 
                && GetAwsCred((iamsplit[0], iamsplit[1])) is { } bascred && (token = RDSAuthTokenGenerator.GenerateAuthToken(bascred, RegionEndpoint.EUWest1,
                dbServer.Hostname, dbServer.Port, dbServer.DbUser)) != null)
            {
                var newToken = new AWSAuthToken(token);
                auth_tokens.Add(newToken);
                r.Object = newToken;
            }
            return r;
        }
    }
}

// Stand-in for AWSSDK.CognitoIdentity (Amazon Cognito identity pools; not served here). The
// credentials come from the Cognito service, which can't be reached from here: GetCredentials
// fails with AmazonCognitoIdentityException saying so.
using System.Collections.Generic;
using Amazon.Runtime;

namespace Amazon.CognitoIdentity
{
    public class AmazonCognitoIdentityException : AmazonServiceException
    {
        public AmazonCognitoIdentityException(string message) : base(message) { }
    }

    public class CognitoAWSCredentials : AWSCredentials
    {
        readonly Dictionary<string, string> logins = new Dictionary<string, string>();

        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            IdentityPoolId = identityPoolId;
        }

        public string IdentityPoolId { get; }

        public void AddLogin(string providerName, string token) => logins[providerName] = token;

        public override ImmutableCredentials GetCredentials() =>
            throw new AmazonCognitoIdentityException("Amazon Cognito can't be reached from here: no credentials for identity pool " + IdentityPoolId + ".");
    }
}

namespace Amazon.CognitoIdentity.Model
{
    public class Credentials
    {
        public string AccessKeyId { get; set; }
        public string SecretKey { get; set; }
        public string SessionToken { get; set; }
        public DateTime Expiration { get; set; }
    }
}

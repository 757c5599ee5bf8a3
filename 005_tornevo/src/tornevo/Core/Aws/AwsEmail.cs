/*
 * Wraps an SES client that is always pinned to EU West 1, built either from raw keys or from
 * session credentials.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.SimpleEmail;

namespace tornevo.Core.Aws
{
    public class AwsEmail
    {
        public AmazonSimpleEmailServiceClient client = null;

        public AwsEmail(string accessid, string accesskey, string token = null)
        {
            // The session token is used only when all three values are present. Otherwise the
            // two-key constructor is used.
            if (token != null && accessid != null && accesskey != null)
                client = new AmazonSimpleEmailServiceClient(accessid, accesskey, token, RegionEndpoint.EUWest1);
            else
                client = new AmazonSimpleEmailServiceClient(accessid, accesskey, RegionEndpoint.EUWest1);
        }

        /// <summary>
        /// Given a token, it unpacks the session's access and secret keys and pairs them with that
        /// token. Without one, it hands the credentials object straight to the client.
        /// </summary>
        public AwsEmail(SessionAWSCredentials credentials, string token = null)
        {
            var c = token != null && credentials.GetCredentials() is { } a ? a : default;
            if (c != null)
                client = new AmazonSimpleEmailServiceClient(c.AccessKey, c.SecretKey, token, RegionEndpoint.EUWest1);
            else
                client = new AmazonSimpleEmailServiceClient(credentials, RegionEndpoint.EUWest1);
        }

    }
}

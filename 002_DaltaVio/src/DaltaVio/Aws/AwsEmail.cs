/*
 * Builds an Amazon SES client in the EU West 1 region, either from explicit credentials or from
 * the owner's comma-separated AWSIAM registration value.
 */
using Amazon.Runtime;
using System;

namespace DaltaVio.Aws
{
    internal class AwsEmail
    {
        internal Amazon.SimpleEmail.AmazonSimpleEmailServiceClient client = null;
        public AwsEmail(string accessid, string accesskey, string token)
        {

            client = new Amazon.SimpleEmail.AmazonSimpleEmailServiceClient(accessid, accesskey, token, Amazon.RegionEndpoint.EUWest1);
        }

  

        public static AwsEmail CreateForOwner()
        {
            var iam = Mod.Registration.UserRegistrationInfo.AWSIAM;
            var arr = iam.Split(',');

            // Only an exact id,key pair is accepted; any other part count returns null, and no
            // session token is passed.
            if (arr.Length == 2)
            {

                var result = new AwsEmail(arr[0], arr[1], null);
                return result;
            }
            return null;
        }
    }
}

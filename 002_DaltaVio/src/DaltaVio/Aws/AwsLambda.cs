/*
 * Creates Amazon Lambda clients in the EU West 1 region, using either the static public credential
 * fields or the owner's credentials parsed from the registration's AWSIAM value.
 */
using Amazon.Runtime;
using System;

namespace DaltaVio.Aws
{
    internal class AwsLambda
    {
        internal static string PublicAccessKeyId = "";


        internal static string PublicSecretAccessKey = "";

        internal Amazon.Lambda.AmazonLambdaClient client = null;
        public AwsLambda(string accessid, string accesskey)
        {

            client = new Amazon.Lambda.AmazonLambdaClient(accessid, accesskey, Amazon.RegionEndpoint.EUWest1);
        }


        /// <summary>
        /// Reads the static fields at call time, so they must be assigned before this is called.
        /// </summary>
        public static AwsLambda CreateForPublic()
        {
            var result = new AwsLambda(PublicAccessKeyId, PublicSecretAccessKey);
            return result;
        }

        public static AwsLambda CreateForOwner()
        {
            var iam = Mod.Registration.UserRegistrationInfo.AWSIAM;
            var arr = iam.Split(',');

            // Requires exactly two comma-separated parts, id then key; any other count returns
            // null.
            if (arr.Length == 2)
            {

                var result = new AwsLambda(arr[0], arr[1]);
                return result;
            }
            return null;
        }
    }
}

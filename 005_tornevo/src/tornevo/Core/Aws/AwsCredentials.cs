/*
 * Holds an AWS key pair with account, bucket and folder settings, read either from arguments or
 * from a text file whose first two space-separated tokens are the key id and the secret.
 */
using System.IO;

namespace tornevo.Core.Aws
{
    public class AwsCredentials
    {
        public string AccessKeyId { get; }
        public string SecretAccessKey { get; }
        public string AccountId { get; }
        public string BucketName { get; }
        public string S3Folder { get; }

        public AwsCredentials(string accessKeyId, string secretAccessKey, string accountId, string bucketName, string s3Folder)
        {
            AccessKeyId = accessKeyId;
            SecretAccessKey = secretAccessKey;
            AccountId = accountId;
            BucketName = bucketName;
            S3Folder = s3Folder;
        }

        /// <summary>
        /// Returns null rather than throwing when the file is missing or has fewer than two tokens.
        /// </summary>
        public static AwsCredentials? FromFile(string filePath, string bucketName, string accountId, string folder)
        {
            if (!File.Exists(filePath))
                return null;

            // Only spaces separate tokens; other whitespace stays inside them, and tokens after
            // the second are ignored.
            var lines = File.ReadAllText(filePath).Split(" ", StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 2) return null;
            return new AwsCredentials(lines[0], lines[1], accountId, bucketName, folder);
        }
    }
}

/*
 * Builds S3 object URLs. Key parts are joined with '/'. The format string for the chosen
 * S3PathFormat is read from the S3PathFormatAttribute on that enum member. That format is then
 * filled with the region's system name, the trimmed bucket name and the key. Region defaults to EU
 * West 1 and the format defaults to S3EndpointUrl.
 */
using Amazon;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using System.Reflection;

namespace tornevo.Core.Aws
{
    public static class S3PathHelper
    {
        /// <summary>
        /// Places the given parts under "data/public"; for example, "a","b.pdf" becomes data,
        /// public, a, b.pdf before joining.
        /// </summary>
        private static string[] GetFilesDataPublicPath(params string[] parts) => ["data", "public", .. parts];
        public static string GetFilesURL(params string[] parts) => GetObjectURL("files.example", parts);
        public static string GetFilesDataPublicURL(params string[] parts) => GetObjectURL("files.example", GetFilesDataPublicPath(parts));

        public static string GetObjectURL(string bucketname, params string[] keyparts)
            => GetObjectURL(bucketname, keyparts, S3PathFormat.S3EndpointUrl);

        public static string GetObjectURL(string bucketname, string[] keyparts, S3PathFormat pathformat = S3PathFormat.S3EndpointUrl, RegionEndpoint region = null)
        {
            // With a null region, EU West 1 is used, whose SystemName is "eu-west-1".
            region ??= RegionEndpoint.EUWest1;
            string formattedPath = GetFormattedPath(region, bucketname, pathformat, keyparts);
            return formattedPath;
        }

        /// <see cref="RegionEndpoint.DisplayName"/>
        /// <see cref="S3PathFormat"/>
        /// <see cref="S3Uploader"/>
        public static string AwsS3CombineKeys(params string[] keyparts)
        {
            return FileSystem.Combine('/', keyparts);
        }

        /// <summary>
        /// Uses reflection to find the enum member's field and read its attribute. A member without
        /// the attribute yields null, and string.Format then throws ArgumentNullException.
        /// </summary>
        public static string GetFormat(S3PathFormat pathFormat)
        {
            FieldInfo? fi = pathFormat.GetType().GetField(pathFormat.ToString());
            S3PathFormatAttribute? attribute = fi?.GetCustomAttribute<S3PathFormatAttribute>();
            return attribute?.FormatNumbered;
        }

        public static string GetFormattedPath(RegionEndpoint region, string bucketName, S3PathFormat pathFormat, params string[] keyParts)
        {
            if (string.IsNullOrWhiteSpace(bucketName))
            {
                throw new ArgumentException("Bucket name cannot be null or empty", nameof(bucketName));
            }

            // Leading and trailing slashes are removed, so "/files/" becomes "files" and the
            // format controls every separator.
            bucketName = bucketName.Trim('/');
            string key = (keyParts?.Length > 0) ? AwsS3CombineKeys(keyParts) : string.Empty;
            string format = GetFormat(pathFormat);

            // Format arguments are in the fixed order region, bucket, key, matching placeholders
            // {0}, {1} and {2}.
            return string.Format(format, region.SystemName, bucketName, key);
        }
    }
}

/*
 * S3 object metadata keys, each pairing a readable name with its x-amz-meta- header, the prefix S3
 * uses for user metadata.
 */
namespace tornevo.Core.DataTypes.External.Aws
{
    using tornevo.Core.ORM.Model.Attributes;

    public enum AwsS3ObjectMetadata
    {
        [Common("Version number", "x-amz-meta-app-version")]
        VersionNumber,

        [Common("Related object", "x-amz-meta-related-object")]
        RelatedObject,

        [Common("Is public", "x-amz-meta-is-public")]
        IsPublic
    }
}

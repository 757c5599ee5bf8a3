/*
 * Extends the AWS SDK S3Object by copying the fields of an existing listed object and adding its
 * key segments, a URL and a metadata dictionary. The URL is built by S3PathHelper from the bucket
 * name and the segments. The remaining read-only properties each look up one metadata entry and
 * fall back to null or false when that entry is absent.
 */
using Amazon.S3.Model;
using tornevo.Core.Aws;

namespace tornevo.Core.DataTypes.External.Aws;

public class AwsS3Object : S3Object
{
    public AwsS3Object(S3Object s3Object, Dict<AwsS3ObjectMetadata, string> metadata)
    {
        this.BucketName = s3Object.BucketName;
        this.ETag = s3Object.ETag;
        this.Key = s3Object.Key;
        this.LastModified = s3Object.LastModified;
        this.Owner = s3Object.Owner;
        this.Size = s3Object.Size;
        this.StorageClass = s3Object.StorageClass;
        // Key must be non-null; for example "a/b/c.txt" becomes ["a", "b", "c.txt"].
        this.Keys = s3Object.Key.Split("/");
        this.URL = S3PathHelper.GetObjectURL(this.BucketName, this.Keys);
        this.Metadata = metadata;
    }

    public string[] Keys { get; }
    public string URL { get; }
    public Dict<AwsS3ObjectMetadata, string> Metadata { get; }
    public string? VersionNumber => Metadata.TryGetValue(AwsS3ObjectMetadata.VersionNumber, out var v) ? v : null;
    public string? RelatedObject => Metadata.TryGetValue(AwsS3ObjectMetadata.RelatedObject, out var v) ? v : null;
    /// <summary>
    /// Only the exact lowercase string "true" counts, so "True" or a missing entry both give false.
    /// </summary>
    public bool IsPublic => Metadata.TryGetValue(AwsS3ObjectMetadata.IsPublic, out var v) && v == "true";
}

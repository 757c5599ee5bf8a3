/*
 * Adds S3 object details to IStorageFileInfo: storage class, ETag, encryption method and size in
 * MB.
 */
namespace tornevo.Core.ORM.Model;

public interface IS3FileInfo : IStorageFileInfo
{
    string StorageClass { get; }
    string ETag { get; }
    string EncryptionMethod { get; }
    double SizeInMB { get; }
}

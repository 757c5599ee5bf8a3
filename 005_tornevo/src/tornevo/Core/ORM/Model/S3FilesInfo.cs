/*
 * Describes a file stored in Amazon S3, filling the shared FilesInfo fields plus size, storage
 * class, ETag, encryption and content type. It can be filled from an object metadata response, or
 * from a put response together with its request. It can also be filled from a transfer-utility
 * upload request, followed by an optional metadata fetch that overwrites the request-based values.
 * Each path sets RemoteFullFilename to a "[name|key]" pair and reads the hash id from the object's
 * user metadata.
 */
using Amazon.S3.Model;
using System;
using System.IO;
using System.Threading.Tasks;

namespace tornevo.Core.ORM.Model
{
    public class S3FilesInfo : FilesInfo, IS3FileInfo, IStorageFileInfo
    {
        public long SizeInBytes { get; private set; }
        public string LocalFilename { get => LocalFilesInfo.Filename; }
        public string StorageClass { get; private set; }
        public string ETag { get; private set; }
        public string EncryptionMethod { get; private set; }
        public string ContentType { get; private set; }
        /// <summary>
        /// 1048576 is 1024 × 1024, so 3145728 bytes give 3.0 MB.
        /// </summary>
        public double SizeInMB => SizeInBytes / 1048576.0;
        public string FilenameToken { get; internal set; }
        public FilesInfo LocalFilesInfo { get; private set; }

        public S3FilesInfo() { }
        public S3FilesInfo(GetObjectMetadataResponse response, string localFilename) : this()
        {
            this.From(response, localFilename, null);
        }
        public S3FilesInfo(PutObjectResponse response, PutObjectRequest request) : this()
        {
            this.From(response, request);
        }
        public static S3FilesInfo From(GetObjectMetadataResponse response, string localFilename)
        {
            var info = new S3FilesInfo();
            info.From(response, localFilename, null);
            return info;
        }

        /// <summary>
        /// Writes into file when given, otherwise into this instance; a null key keeps this
        /// instance's current FullFilename, and a null localFilename leaves LocalFilesInfo
        /// unchanged.
        /// </summary>
        public void From(GetObjectMetadataResponse response, string localFilename, string key, S3FilesInfo file = null)
        {
            file ??= this;
            file.FullFilename = key ?? this.FullFilename;
            if (localFilename != null)
            {
                file.LocalFilesInfo = new FilesInfo(localFilename);
            }
            file.SizeInBytes = response.ContentLength;
            file.ContentType = response.Headers.ContentType;
            file.UpdatedAt = response.LastModified;
            // S3 leaves the storage class out for standard storage, hence the default.
            file.StorageClass = response.StorageClass?.Value ?? "STANDARD";
            file.ETag = response.ETag;
            file.EncryptionMethod = response.ServerSideEncryptionMethod?.Value;
            file.Visible = true;
            // E.g. key "docs/a.pdf" gives "[a.pdf|docs/a.pdf]".
            file.RemoteFullFilename = $"[{Path.GetFileName(key)}|{key}]";
            // Taken from the hashid user metadata entry, or null when it is absent.
            file.HashId = response.Metadata.Keys.Contains("x-amz-meta-hashid") ? response.Metadata["x-amz-meta-hashid"] : null;
        }
        internal void From(PutObjectResponse response, PutObjectRequest request, S3FilesInfo file = null)
        {
            file ??= this;
            file.LocalFilesInfo = new FilesInfo(request.FilePath);
            file.FullFilename = request.Key;
            file.SizeInBytes = response.ContentLength;
            var inputsize = request.InputStream?.Length ?? 0L;
            var localsize = file.LocalFilesInfo?.SizeInBytes ?? 0L;
            // When the response reports no length, the larger of the input stream length and the
            // local file size is used, or zero if neither is known.
            if (file.SizeInBytes == 0)
                file.SizeInBytes = Math.Max(inputsize, localsize);
            file.ContentType = request.ContentType;
            file.UpdatedAt = Configuration.Now;
            file.StorageClass = request.StorageClass?.Value ?? "STANDARD";
            file.ETag = response.ETag;
            file.EncryptionMethod = response.ServerSideEncryptionMethod?.Value;
            file.Visible = true;
            file.RemoteFullFilename = $"[{Path.GetFileName(request.Key)}|{request.Key}]";
            file.HashId = request.Metadata.Keys.Contains("x-amz-meta-hashid") ? request.Metadata["x-amz-meta-hashid"] : null;
        }
        public static async Task<API.Result<S3FilesInfo>> From(Amazon.S3.Transfer.TransferUtilityUploadRequest request, Amazon.S3.IAmazonS3 clientForMetadataRequest)
        {
            var r = new API.Result<S3FilesInfo>();
            try
            {
                var fileInfo = new S3FilesInfo
                {
                    FullFilename = request.Key,
                    LocalFilesInfo = new FilesInfo(request.FilePath),
                    ContentType = request.ContentType,
                    UpdatedAt = DateTime.UtcNow,
                    StorageClass = request.StorageClass?.Value ?? "STANDARD",
                    Visible = true,
                    RemoteFullFilename = $"[{Path.GetFileName(request.Key)}|{request.Key}]"
                };
                // Assigned before the metadata call, so a failed call still returns the
                // request-based details together with the recorded exception.
                r.Object = fileInfo;

                var metadataRequest = new GetObjectMetadataRequest
                {
                    BucketName = request.BucketName,
                    Key = request.Key
                };

                // With no client, the result keeps the request-based values only.
                if (clientForMetadataRequest != null)
                {
                    var metadata = await clientForMetadataRequest.GetObjectMetadataAsync(metadataRequest);
                    // Passing null as the local filename keeps LocalFilesInfo from the request,
                    // while size, ETag, content type and date are replaced by what S3 reports.
                    fileInfo.From(metadata, null, request.Key);
                }
            }
            catch (Amazon.S3.AmazonS3Exception ex)
            {
                // Only S3 service errors are caught; they are recorded as internal messages and
                // the partial object is still returned.
                r.AddException("Failed to get metadata after upload", ex, API.MessageVisibility.Internal);
            }
            return r;
        }

        public override string CalculateMD5()
        {
            // Returns the ETag without its quotes, upper-cased, as this file's MD5 value.
            return ETag?.Trim('"')?.ToUpper();
        }

        public override string ToString()
        {
            // A null name or path prints as a dash.
            return $"File Details:\n" +
                   $"- Name: {Filename ?? "-"}\n" +
                   $"- Path: {FullFilename ?? " - "}\n" +
                   $"- Size: {SizeInMB:F2} MB ({SizeInBytes:N0} bytes)\n" +
                   $"- Type: {ContentType}\n" +
                   $"- Last Modified: {UpdatedAt:yyyy-MM-dd HH:mm:ss} UTC\n" +
                   $"- Storage Class: {StorageClass}\n" +
                   $"- ETag: {ETag}\n" +
                   $"- Encryption: {EncryptionMethod}";
        }
    }
}

/*
 * Wraps one Amazon S3 client with a fixed region and retry count, one default bucket and an
 * optional key prefix held in afm. It builds object keys, uploads, downloads, lists, copies and
 * reads objects, and creates pre-signed links. Most methods return a Result or AwsResponse instead
 * of throwing; the TransferUtility methods report their outcome through the OnAwsResponse event.
 * DownloadS3File turns that event-based download into a blocking call using a static
 * AutoResetEvent and a static response slot shared by every instance. A last group of methods
 * fetches S3 access-log files into a folder and pulls "v" query values out of them.
 */
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using Amazon.Runtime;
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.DataTypes.External.Aws;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using Amazon;
using Spectre.Console;
using SES = Amazon.SimpleEmail;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Aws {
    public class AwsS3 {

        /// <summary>
        /// Shared by all instances: Awss3_OnAwsResponse sets it and DownloadS3File waits on it.
        /// Being auto-reset, each Set releases one waiter and then closes again.
        /// </summary>
        private static readonly AutoResetEvent _signal = new AutoResetEvent(false);
        /// <summary>
        /// Holds the last response delivered to Awss3_OnAwsResponse, which DownloadS3File reads
        /// after the signal fires. It is static, so any instance's download can overwrite it.
        /// </summary>
        private static AwsResponse asyncResponse = null;

        private AmazonS3Client client = null;
        public string BucketName { get; }
        /// <summary>
        /// Used by TransferUploadAsyncWithProgress and by GetPutObjectRequest when no storage class
        /// is passed.
        /// </summary>
        private S3StorageClass DefaultStorageClass = S3StorageClass.StandardInfrequentAccess;

        /// <summary>
        /// Optional leading key segment. GetObjectKey adds it when asked to, and ListingObjects
        /// puts it in front of every listing prefix whenever it is non-null.
        /// </summary>
        private string afm = "";

        public const string bucketname_files_tornevo = "files.storage.example";
        public const string bucketname_tornevo_userobjects = "tornevo-userobjects";
        public const string bucketname_tornevo_debug = "tornevo-debug";
        public const string bucketname_provider = "provider-userobjects";

        public const string region_euwest_1 = "eu-west-1";

        /// <summary>
        /// Virtual-hosted-style base URLs built at compile time from the bucket and region
        /// constants; urlVirtual_tornevo_datamigration uses the same bucket name as
        /// urlVirtual_tornevo_userobjects.
        /// </summary>
        public const string urlVirtual_tornevo_userobjects = $"https://{bucketname_tornevo_userobjects}.s3.{region_euwest_1}.amazonaws.com";
        public const string urlVirtual_tornevo_debug = $"https://{bucketname_tornevo_debug}.s3.{region_euwest_1}.amazonaws.com";
        public const string urlVirtual_tornevo_datamigration = $"https://{bucketname_tornevo_userobjects}.s3.{region_euwest_1}.amazonaws.com";
        public const string urlVirtual_provider = $"https://{bucketname_provider}.s3.{region_euwest_1}.amazonaws.com";

        const int MaxErrorRetries = 4;
       
        /// <summary>
        /// Builds a client from a static access key pair. When no bucket is given, the userobjects
        /// bucket becomes BucketName. enableLog switches SDK metric and response logging on or off
        /// together.
        /// </summary>
        public AwsS3(string accessid, string accesskey, string afm, string bucketname = null, bool enableLog = false) {
            bucketname = bucketname ?? bucketname_tornevo_userobjects;
            var config = new AmazonS3Config() {
                RegionEndpoint = RegionEndpoint.EUWest1,
                MaxErrorRetry = MaxErrorRetries,
                LogMetrics = enableLog,
                LogResponse = enableLog
            };

            client = new AmazonS3Client(accessid, accesskey, config);
            this.afm = afm;
            BucketName = bucketname;
        }

        /// <summary>
        /// Same setup as the key-pair constructor, but authenticates with temporary session
        /// credentials.
        /// </summary>
        public AwsS3(SessionAWSCredentials credentials, string afm, string bucketname = null, bool enableLog = false) {
            bucketname = bucketname ?? bucketname_tornevo_userobjects;
            var config = new AmazonS3Config() {
                RegionEndpoint = RegionEndpoint.EUWest1,
                MaxErrorRetry = MaxErrorRetries,
                LogMetrics = enableLog,
                LogResponse = enableLog
            };

            client = new AmazonS3Client(credentials, config);
            this.afm = afm;
            BucketName = bucketname;
        }

        /// <summary>
        /// Names a storage path after the reason and owner: an owner "abc" gives
        /// "&lt;reason&gt;-abc". Only an empty string leaves the suffix off.
        /// </summary>
        public static string GetS3Path(uploadS3_reason reason, string owner) {
            return reason.ToString() + (owner != "" ? "-" + owner : "");
        }

        /// <summary>
        /// Signs a GET URL for a key in BucketName. It needs no network call, and a fixed far-off
        /// expiry is used when none is passed.
        /// </summary>
        public string GeneratePreSignedURL(string objectkey, DateTime? expires = null) {
            GetPreSignedUrlRequest request = new GetPreSignedUrlRequest {
                BucketName = this.BucketName,
                Key = objectkey,
                Verb = HttpVerb.GET,
                Expires = expires ?? new DateTime(2038, 1, 1)
            };
            string url = null;
            url = client.GetPreSignedURL(request);
            return url;
        }

        public async Task<Result<GetObjectMetadataResponse>> GetObjectMetadata(string s3objectkey) {
            var r = new Result<GetObjectMetadataResponse>();
            // Leading slashes are removed so a path-like key such as "/a/b" matches the stored key
            // "a/b".
            s3objectkey = s3objectkey.TrimStart('/');
            GetObjectMetadataRequest request = new GetObjectMetadataRequest {
                BucketName = this.BucketName,
                Key = s3objectkey
            };

            try {

                var response = await client.GetObjectMetadataAsync(request).ConfigureAwait(false);
                r.Object = response;

            } catch (Exception exc) {
                r.AddException("Failed to get object metadata", exc, MessageVisibility.Internal);
            }
            return r;
        }


        /// <summary>
        /// Reads the whole object as text, line by line. Because AppendLine is used, line endings
        /// become Environment.NewLine and a final newline is always added, so the result may differ
        /// byte-for-byte from the stored object.
        /// </summary>
        public async Task<Result<string>> GetObjectToString(string objectname) {
            var r = new Result<string>();
            GetObjectRequest request = new GetObjectRequest {
                BucketName = this.BucketName,
                Key = objectname,
            };
            try {
                var buf = new System.Text.StringBuilder();
                using (var response = await client.GetObjectAsync(request).ConfigureAwait(false)) {
                    string line = string.Empty;
                    using (StreamReader reader = new StreamReader(response.ResponseStream)) {
                        while ((line = reader.ReadLine()) != null) {
                            buf.AppendLine(line);
                        }
                    }
                }
                r.Object = buf.ToString();
            } catch (Exception exc) {
                r.AddException("Failed to get object content", exc, MessageVisibility.Internal);
            }
            return r;
        }

        public delegate void AwsResponseHandler(object sender, AwsResponse e);
        public event AwsResponseHandler OnAwsResponse;

        public event EventHandler<CommonUploadProgressArgs> OnAwsUploadProgress;
        public event EventHandler<WriteObjectProgressArgs> OnAwsDownloadProgress;

        /// <summary>
        /// A copy of four fields from the SDK upload progress args, raised through
        /// OnAwsUploadProgress.
        /// </summary>
        public class CommonUploadProgressArgs {
            public CommonUploadProgressArgs(UploadProgressArgs e) {
                this.FilePath = e.FilePath;
                this.PercentDone = e.PercentDone;
                this.TotalBytes = e.TotalBytes;
                this.TransferredBytes = e.TransferredBytes;

            }
            public int PercentDone { get; private set; }
            public long TotalBytes { get; private set; }
            public long TransferredBytes { get; private set; }
            public string FilePath { get; private set; }
        }

        /// <summary>
        /// A plain holder for a signal, a response and two handler references.
        /// </summary>
        public class AwsS3ProgressEvents {
            public AutoResetEvent _signal { get; set; }
            public AwsResponse asyncResponse { get; set; }
            public EventHandler<UploadProgressArgs> awss3_OnAwsUploadProgress { get; set; }
            public AwsResponseHandler awss3_OnAwsResponse { get; set; }

            public AwsS3ProgressEvents() { }
        }

        /// <summary>
        /// Downloads one object to disk. Nothing is returned; success or a mapped error arrives
        /// only through OnAwsResponse, and progress through OnAwsDownloadProgress. The key always
        /// includes afm and uses only the file name of fullfilepath, but the local path joins
        /// downloadpath with the full fullfilepath. If fullfilepath is absolute, Path.Combine
        /// returns it unchanged.
        /// </summary>
        public async Task TransferDownloadAsyncWithProgress(string fullfilepath, string folder, string bucketname = null, string downloadpath = null) {
            bucketname = bucketname ?? BucketName;
            downloadpath = downloadpath ?? Configuration.app_temp_dir;
            TransferUtility fileTransferUtility = new TransferUtility(client);

            TransferUtilityDownloadRequest downloadRequest = new TransferUtilityDownloadRequest() {
                BucketName = bucketname,
                Key = GetObjectKey(fullfilepath, folder, true),
                FilePath = System.IO.Path.Combine(downloadpath, fullfilepath)
            };

            //listening for transfer progress event
            downloadRequest.WriteObjectProgressEvent += DownloadRequest_WriteObjectProgressEvent;

            var result = new AwsResponse();

            try {
                await fileTransferUtility.DownloadAsync(downloadRequest).ConfigureAwait(false);
                result.Status = AwsResponseEnum.OK;

            } catch (Exception exc) {
                result = GetAwsErrorResponse(exc);
            }
            OnAwsResponse?.Invoke(this, result);
        }

        private void DownloadRequest_WriteObjectProgressEvent(object sender, WriteObjectProgressArgs e) {
            OnAwsDownloadProgress?.Invoke(this, e);
        }

        /// <summary>
        /// Uploads a file with AES256 server-side encryption, the default storage class and a
        /// "hashid" user-metadata entry. A failed upload is reported only to OnAwsResponse
        /// subscribers: the returned Result then has no Object and no error added here. On success,
        /// S3FilesInfo.From fills in the returned info.
        /// </summary>
        public async Task<Result<S3FilesInfo>> TransferUploadAsyncWithProgress(string fullfilepath, string folder, string hashid, string bucketname = null, bool ispublic = false, bool useAFM = true) {
            var r = new Result<S3FilesInfo>();
            var md5 = Crypto.CalculateMD5(new FileInfo(fullfilepath));
            TransferUtility fileTransferUtility = new TransferUtility(client);

            TransferUtilityUploadRequest uploadRequest = new TransferUtilityUploadRequest() {
                BucketName = bucketname ?? BucketName,
                Key = GetObjectKey(fullfilepath, folder, useAFM),
                FilePath = fullfilepath,
                StorageClass = DefaultStorageClass,
                ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256,
                CannedACL = ispublic ? S3CannedACL.PublicRead : null
            };

            // Key is never null here (GetObjectKey always adds the file name), so the log line
            // always runs.
            if (uploadRequest.Key != null) Log.WriteLine($"Uploading {uploadRequest.Key}", true);

            uploadRequest.Metadata.Add("hashid", hashid);

            uploadRequest.UploadProgressEvent += uploadRequest_UploadProgressEvent;
            AwsResponse uploadresult = new AwsResponse();
            try {
                await fileTransferUtility.UploadAsync(uploadRequest).ConfigureAwait(false);
                uploadresult.Status = AwsResponseEnum.OK;
                // Runs only after the upload finished, so the info is gathered for an object that
                // already exists.
                var r2 = await S3FilesInfo.From(uploadRequest, client);
                if (!r.CheckValue(r2).HasErrors) r.Object = r2.Object;
            } catch (Exception exc) {
                uploadresult = GetAwsErrorResponse(exc);
            }
            OnAwsResponse?.Invoke(this, uploadresult);
            return r;
        }

        private void uploadRequest_UploadProgressEvent(object sender, UploadProgressArgs e) {
            OnAwsUploadProgress?.Invoke(this, new CommonUploadProgressArgs(e));
        }

        /// <summary>
        /// Chooses whether this instance's afm becomes the first key segment.
        /// </summary>
        public string GetObjectKey(string fullfilepath, string folder, bool useAFM) => GetObjectKey(fullfilepath, folder, useAFM ? afm : null);

        /// <summary>
        /// Builds a key from up to three segments: afm, then folder, then the file name alone
        /// (directories in fullfilepath are dropped). Empty or whitespace segments are skipped.
        /// Example: afm "A1", folder "docs", "C:\tmp\x.pdf" gives the segments "A1", "docs",
        /// "x.pdf", which S3PathHelper.AwsS3CombineKeys joins. With afm null and folder "", only
        /// "x.pdf" is left.
        /// </summary>
        public static string GetObjectKey(string fullfilepath, string folder, string afm = null) {
            var useAFM = !string.IsNullOrEmpty(afm);
            var parts = new List<string>();
            if (useAFM && !string.IsNullOrWhiteSpace(afm)) parts.Add(afm!);
            if (!string.IsNullOrWhiteSpace(folder)) parts.Add(folder!);
            parts.Add(System.IO.Path.GetFileName(fullfilepath));
            return S3PathHelper.AwsS3CombineKeys(parts.ToArray());
        }

        /// <summary>
        /// Unlike the transfer upload, the key here never includes afm and no server-side
        /// encryption is set. disablecache adds a "Cache-Control: no-store" header so caches won't
        /// keep the object.
        /// </summary>
        private PutObjectRequest GetPutObjectRequest(string fullfilepath, string folder, string bucketname = null, bool ispublic = false, S3StorageClass storageclass = null, bool disablecache = false) {
            var request = new PutObjectRequest() {
                BucketName = bucketname ?? BucketName,
                Key = GetObjectKey(fullfilepath, folder, false),
                FilePath = fullfilepath,
                StorageClass = storageclass ?? DefaultStorageClass,
                CannedACL = ispublic ? S3CannedACL.PublicRead : null
            };
            if (disablecache) {
                request.Headers.CacheControl = "no-store";
            }
            return request;

        }

        /// <summary>
        /// Sends a single PutObject call, with no multipart transfer and no progress events. Any
        /// failure is logged and added to the Result instead of thrown.
        /// </summary>
        public async Task<Result<S3FilesInfo>> PutObject(string fullfilepath, string folder, string bucketname = null, bool ispublic = false, S3StorageClass storageclass = null, bool disablecache = false) {
            var r = new Result<S3FilesInfo>();
            try {
                var request = GetPutObjectRequest(fullfilepath, folder, bucketname, ispublic, storageclass, disablecache);
                var response = await client.PutObjectAsync(request);
                r.Object = new S3FilesInfo(response, request);
            } catch (Exception exc) {
                Log.Exc(exc);
                r.AddException("Failed to upload object", exc, MessageVisibility.Internal);
            }
            return r;
        }

        /// <summary>
        /// Lists every object under a prefix, following pages until S3 says the listing is not
        /// truncated. maxkeys only sets the page size, so the total is not capped. Example: afm
        /// "A1", path "docs", no filename_prefix gives the prefix "A1/docs/". On failure the mapped
        /// error response is returned and the keys gathered so far are dropped.
        /// </summary>
        public async Task<AwsResponse> ListingObjects(string path, string filename_prefix = null, string marker = null, int? maxkeys = null, string filename_exclude_prefix = null) {
            var data = new List<S3Object>();
            try {
                ListObjectsRequest listobjectRequest = new ListObjectsRequest {
                    BucketName = this.BucketName,
                    Prefix = (afm != null ? afm + "/" : "") + path + "/" + filename_prefix,
                    Marker = marker
                };

                if (maxkeys.HasValue) listobjectRequest.MaxKeys = maxkeys.Value;

                do {
                    ListObjectsResponse response = await this.client.ListObjectsAsync(listobjectRequest).ConfigureAwait(false);

                    if (filename_exclude_prefix != null) {
                        // The exclusion is matched against the full key, afm and path included,
                        // not just the file name.
                        response.S3Objects.RemoveAll(x => x.Key.StartsWith(filename_exclude_prefix));
                    }

                    data.AddRange(response.S3Objects);

                    // If response is truncated, set the marker to get the next set of keys.
                    if (response.IsTruncated == true) {
                        listobjectRequest.Marker = response.NextMarker;
                    } else {
                        listobjectRequest = null;
                    }

                } while (listobjectRequest != null);
            } catch (Exception exc) {
                return GetAwsErrorResponse(exc);
            }

            return new AwsResponse() { Object = data };
        }

        /// <summary>
        /// Adds each listed object's user metadata, one GetObjectMetadata call at a time, so the
        /// cost grows with the number of objects. Objects whose metadata call fails are left out,
        /// and that call's errors are collected on r. A failed listing is passed back unchanged.
        /// </summary>
        public async Task<AwsResponse> ListObjectsWithMetadata(string path, string filename_prefix = null, string marker = null, int? maxkeys = null, string filename_exclude_prefix = null) {
            var r = new AwsResponse();

            var response = await ListingObjects(path, filename_prefix, marker, maxkeys, filename_exclude_prefix).ConfigureAwait(false);
            if (response.Finished && response.Status == AwsResponseEnum.OK) {

                var results = response.Object as List<S3Object>;
                var files = new List<AwsS3Object>();
                try {
                    foreach (var result in results) {
                        var r2 = await this.GetObjectMetadata(result.Key);
                        if (!r.CheckValue(r2).HasErrors) {
                            var response2 = r2.Object as GetObjectMetadataResponse;
                            if (response2 != null) {
                                var metadata = GetMetadataDict(response2.Metadata);
                                var file = new AwsS3Object(result, metadata);
                                files.Add(file);
                            }

                        }
                    }

                } catch (Exception exc) {
                    r.AddException(exc);
                    Log.Exc(exc);
                    return r;
                }
                r.Object = files;
            } else {
                return response;
            }
            return r;
        }

        /// <summary>
        /// Keeps only the metadata entries that match an AwsS3ObjectMetadata value, keyed by that
        /// enum value. Entries with no matching value are not included.
        /// </summary>
        private Dict<AwsS3ObjectMetadata, string> GetMetadataDict(MetadataCollection metadata) {
            Dict<AwsS3ObjectMetadata, string> aws_metadata = new Dict<AwsS3ObjectMetadata, string>();
            foreach (AwsS3ObjectMetadata objmetadata in Enum.GetValues(typeof(AwsS3ObjectMetadata))) {
                var key = GetMetadataKey(metadata, objmetadata);
                if (key != null) aws_metadata[objmetadata] = key;
            }
            return aws_metadata;
        }


        private string GetMetadataKey(MetadataCollection metadata, AwsS3ObjectMetadata objectMetadata) {
            // The S3 metadata name for each enum value is its ShortDescription attribute;
            // CopyS3ObjectAsync uses the same mapping when writing metadata.
            var md_key = EnumUtils.GetEnumAttrCommon(objectMetadata).ShortDescription;
            if (md_key != null && metadata != null && metadata.Keys.Contains(md_key)) return metadata[md_key];
            return null;
        }

        /// <summary>
        /// Static so it can fill the shared static slot and release the shared signal, whichever
        /// instance raised the event.
        /// </summary>
        static void Awss3_OnAwsResponse(object sender, AwsResponse e) {
            asyncResponse = e;
            _signal.Set();
        }

        /// <summary>
        /// A blocking download: it starts the transfer, then waits on the shared signal until a
        /// response arrives, and only then returns. The returned path is set before the download
        /// starts. An error is added only when the response is not OK and carries a first error.
        /// </summary>
        public Result<string> DownloadS3File(string bucketnmame, string path, string filename, string downloadpath) {
            var res = new Result<string>();
            try {
                res.Object = Path.Combine(downloadpath, filename);
                _ = TransferDownloadAsyncWithProgress(filename, path, bucketnmame, downloadpath);
                // Each call adds another console progress handler to the instance event.
                OnAwsDownloadProgress += (object sender, WriteObjectProgressArgs e) =>
                            {
                                Configuration.Out.ShowInfo("Download " + e.PercentDone.ToString() + "%", OutChoices.OK, null, true);
                            };
                this.OnAwsResponse += Awss3_OnAwsResponse;
                _signal.WaitOne();
                if (asyncResponse != null && asyncResponse.Status != AwsResponseEnum.OK) {
                    if (asyncResponse.GetFirstError != null) {
                        Log.WriteLine(asyncResponse.GetFirstError.Message, true);
                        res.AddError(Resource1.Restore_ProblemDownloadingRemoteFile);
                        return res;
                    }
                }
            } catch (Exception exc) {
                res.AddException(exc);
            }
            return res;
        }

        /// <summary>
        /// Awaits the download and returns its local path. The progress handler is attached after
        /// the transfer has finished, and the outcome is not checked here; it reaches only
        /// OnAwsResponse subscribers.
        /// </summary>
        public async Task<Result<string>> DownloadS3FileWithProgress(string bucketnmame, string path, string filename, string downloadpath) {
            var res = new Result<string>();
            res.Object = Path.Combine(downloadpath, filename);
            await TransferDownloadAsyncWithProgress(filename, path, bucketnmame, downloadpath);
            OnAwsDownloadProgress += (object sender, WriteObjectProgressArgs e) =>
                        {
                            Configuration.Out.ShowInfo("Download " + e.PercentDone.ToString() + "%", OutChoices.OK, null, true);
                        };
            return res;
        }

        /// <summary>
        /// Logs the exception, then maps it: the S3 error codes InvalidAccessKeyId and
        /// InvalidSecurity become AWSAccessError, and every other failure becomes a generic Error
        /// carrying the exception message.
        /// </summary>
        private AwsResponse GetAwsErrorResponse(Exception exc) {
            Log.Exc(exc);
            if (exc is AmazonS3Exception) {
                var awsexc = exc as AmazonS3Exception;
                if (awsexc.ErrorCode != null && (awsexc.ErrorCode.Equals("InvalidAccessKeyId")
                    || awsexc.ErrorCode.Equals("InvalidSecurity"))) {
                    return new AwsResponse(AwsResponseEnum.AWSAccessError, awsexc.Message);
                } else {
                    return new AwsResponse(AwsResponseEnum.Error, awsexc.Message);
                }
            } else {
                return new AwsResponse(AwsResponseEnum.Error, exc.Message);
            }
        }

        /// <summary>
        /// Copies an object server-side, only after the user answers yes to a console prompt;
        /// answering no returns with UserCancelled set and nothing sent.
        /// </summary>
        public async Task<AwsResponse> CopyS3ObjectAsync(string sourceBucket, string sourceKey, string destinationBucket, string destinationKey, bool isPublic = false, Dict<AwsS3ObjectMetadata, string> metadata = null) {
            AwsResponse r = new AwsResponse();
            CopyObjectRequest request = new CopyObjectRequest {
                SourceBucket = sourceBucket,
                SourceKey = sourceKey,
                DestinationBucket = destinationBucket,
                DestinationKey = destinationKey,
                CannedACL = isPublic ? S3CannedACL.PublicRead : null
            };
            if (metadata != null) {
                // By default S3 keeps the source metadata on a copy; REPLACE makes it use only the
                // entries given here.
                request.MetadataDirective = S3MetadataDirective.REPLACE;
                foreach (var m in metadata) request.Metadata.Add(EnumUtils.GetEnumAttrCommon(m.Key).ShortDescription, m.Value);
            }
            if (Configuration.Out.ShowQuestion($"Do you want to copy {sourceKey} to {destinationKey}?", OutChoices.YesNo) == OutResult.No) {
                r.UserCancelled = true;
                return r;
            }

            try {
                var response = await client.CopyObjectAsync(request);
                r.Object = response;
                return r;
            } catch (AmazonS3Exception e) {
                r = GetAwsErrorResponse(e);
                // The status comes from GetAwsErrorResponse, and the detailed message is added as
                // an internal-only exception.
                r.AddException(e, $"Error encountered on server. Message:'{e.Message}' when copying object",
                    MessageVisibility.Internal);
            } catch (Exception e) {
                r = GetAwsErrorResponse(e);
                r.AddException(e, $"Unknown error encountered on server. Message:'{e.Message}' when copying object",
                    MessageVisibility.Internal);
            }
            return r;
        }

        /// <summary>
        /// When no owner is given, the owner comes from the registration data: the installation
        /// name if always_include_owner is set, otherwise the installation folder name. A non-null
        /// other_owner overrides both.
        /// </summary>
        public static string GetS3Path(uploadS3_reason reason, string? other_owner = null, bool always_include_owner = false) {
            string owner = other_owner ?? (always_include_owner ? UserRegInfo.InstallationName : UserRegInfo.GetInstallationFolderName());
            return reason.ToString() + (owner != "" ? "-" + owner : "");
        }

        /// <summary>
        /// Copies every object under the prefix into localFolder, named by the last segment of its
        /// key, so same-named keys overwrite each other. The listing goes on while NextMarker is
        /// non-null. Errors are logged and rethrown.
        /// </summary>
        public async Task DownloadAccessLogsAsync(string logsBucketName, string logsPrefix, string localFolder) {
            var listRequest = new ListObjectsRequest {
                BucketName = logsBucketName,
                Prefix = logsPrefix
            };

            try {
                do {
                    var listResponse = await client.ListObjectsAsync(listRequest);
                    foreach (var logFile in listResponse.S3Objects) {
                        string localFilePath = Path.Combine(localFolder, Path.GetFileName(logFile.Key));

                        var getRequest = new GetObjectRequest {
                            BucketName = logsBucketName,
                            Key = logFile.Key
                        };

                        using (var response = await client.GetObjectAsync(getRequest))
                        using (var fileStream = File.Create(localFilePath)) {
                            await response.ResponseStream.CopyToAsync(fileStream);
                        }
                    }

                    listRequest.Marker = listResponse.NextMarker;
                } while (listRequest.Marker != null);
            } catch (Exception ex) {
                Log.Exc(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads every .txt file directly in the folder and keeps the first "?v=" value on each
        /// line, up to the next "&amp;" or whitespace. Example: "GET /a?v=abc12&amp;x=1 HTTP"
        /// yields "abc12". Duplicates are kept in file order.
        /// </summary>
        public async Task<List<string>> ParseAccessLogsForParameterAsync(string logsFolder) {
            var vValues = new List<string>();
            var logFiles = Directory.GetFiles(logsFolder, "*.txt");   // assuming log files are .txt
            var regex = new System.Text.RegularExpressions.Regex(@"\?v=([^&\s]+)", System.Text.RegularExpressions.RegexOptions.Compiled);

            foreach (var logFile in logFiles) {
                using (var reader = new System.IO.StreamReader(logFile)) {
                    string? line;
                    while ((line = await reader.ReadLineAsync()) != null) {
                        var match = regex.Match(line);
                        if (match.Success) {
                            vValues.Add(match.Groups[1].Value);
                        }
                    }
                }
            }

            return vValues;
        }
    }
}

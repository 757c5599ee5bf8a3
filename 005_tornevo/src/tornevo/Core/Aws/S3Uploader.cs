/*
 * Uploads a local file to S3 through UploadToS3.UploadObject, using the injected AwsS3 client and
 * the credentials' S3Folder, and can compare a local file with its remote copy through
 * FileComparer. An empty or missing path returns an error Result. An upload that does not finish
 * is thrown as UploadFailedException, logged and rethrown, so callers must handle exceptions as
 * well as result errors.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using Log = tornevo.Core.Log;

namespace tornevo.Core.Aws
{
    public class S3Uploader : IS3Uploader
    {
        private readonly AwsS3 _s3Client;
        private readonly FileComparer _fileComparer;
        private readonly ILogger _logger;
        private readonly AwsCredentials _credentials;

        public S3Uploader(
            FileComparer fileComparer,
            AwsCredentials credentials,
            AwsS3 s3Client,
            ILogger logger)
        {
            _fileComparer = fileComparer ?? throw new ArgumentNullException(nameof(fileComparer));
            _credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
            // A null logger falls back to ConsoleLogger, so a missing logger does not fail
            // construction.
            _logger = logger ?? new ConsoleLogger() ?? throw new ArgumentNullException(nameof(logger));
            _s3Client = s3Client ?? throw new ArgumentNullException(nameof(s3Client));
        }

        public async Task<Result<bool>> CompareWithExistingAsync(string filePath)
        {
            if (_fileComparer == null)
            {
                throw new InvalidOperationException("S3 file comparer not configured");
            }

            // Comparison always uses the Simple strategy.
            return await _fileComparer.CompareWithRemoteAsync(filePath, FileComparisonStrategy.Simple);
        }

        public async Task<Result<S3FilesInfo>> UploadFileAsync(string filePath)
        {
            Result<S3FilesInfo> r = new();


            if (string.IsNullOrEmpty(filePath))
            {
                r.AddError("File path is empty");
                return r;
            }

            if (!File.Exists(filePath))
            {
                r.AddError("File not found: " + filePath);
                return r;
            }
            try
            {

                // The object key is computed only for the progress log line.
                string objectKey = AwsS3.GetObjectKey(filePath, _credentials.S3Folder);
                _logger.Info($"Starting upload to: {objectKey}");

                // Passes hashid null, async true so the transfer-with-progress path runs,
                // generateurl false so the token becomes "folder/filename", and the client's own
                // bucket. It also passes public and one-zone true; the one-zone flag is read only
                // on the PutObject path. The folder's leading '/' is trimmed.
                var finalresult = await UploadToS3.UploadObject(_credentials.S3Folder.TrimStart('/'), filePath, null, _s3Client, true, false, _s3Client.BucketName, true, true);

                if (!finalresult.Finished)
                {
                    // Thrown inside the try, so it is caught below, logged and rethrown to the
                    // caller.
                    throw new UploadFailedException("Upload failed: " + finalresult.ErrorsToString);
                }

                if (r.CheckValue(finalresult).Finished)
                {
                    var fileResult = finalresult.Object;
                    _logger.Info("Upload completed successfully!");
                    r.Object = fileResult;
                }
                        
            }
            catch (Exception ex)
            {


                _logger.Error("Error uploading to S3: " + ex.Message);
                // Rethrows with "throw;" so the original stack trace is kept.
                throw;
            }

            return r;
        }
    }

}

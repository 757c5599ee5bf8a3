/*
 * Uploads local files to S3 and produces a filename token for each. The overload without a
 * required client first resolves one, either the given client or one from
 * AwsHelper.CreateS3ForOwner. It stores that client in the shared static field, then calls the
 * main overload. The main overload uploads with a progress-reporting transfer or PutObject, then
 * sets FilenameToken to a signed-URL token or a plain "folder/filename". ParseFilenameToken splits
 * bracketed tokens back into their two parts, and CreateS3Filename builds dotted upload names.
 */
using Amazon.S3;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using System.IO;

namespace tornevo.Core.Aws
{
    public class UploadToS3
    {
        /// <summary>
        /// Shared by all callers. It is overwritten by each call of the second UploadObject
        /// overload and read by CreateSignedFileToken when no client is passed.
        /// </summary>
        public static AwsS3? awss3 = null;

        public static async Task<Result<S3FilesInfo>> UploadObject(string target_folder, string local_fullfilename,
                                            string hashid, AwsS3? awss3, bool async = false, bool generateurl = true, 
                                            string? bucketname = null, bool ispublic = false, bool onezonestorageclass = false,
                                            bool disablecache = false,
                                            S3StorageClass s3StorageClass = null, DateTime? expiresAt = null)
        {

            Result<S3FilesInfo> r = new Result<S3FilesInfo>();
            // This assigns the parameter, which shadows the static field, so the shared field is
            // not changed here.
            awss3 ??= await AwsHelper.CreateS3ForOwner();

            string filenametoken;


            try
            {
                // The transfer path replaces the whole result. Storage class and cache options
                // apply only to the PutObject branch.
                if (async)
                {

                    // EXCEPTION: will be caught by external try-catch
                    r = await awss3.TransferUploadAsyncWithProgress(local_fullfilename, target_folder, hashid, bucketname, ispublic);

                }
                else
                {

                    // An explicit storage class wins. Otherwise the one-zone flag selects
                    // StandardInfrequentAccess, and if it is false, null leaves S3's default.
                    S3StorageClass? storageclass = s3StorageClass ?? (onezonestorageclass ? S3StorageClass.StandardInfrequentAccess : null);
                    var res_awss3result = await awss3.PutObject(local_fullfilename, target_folder, bucketname, ispublic, storageclass, disablecache);

                    // PutObject errors are copied into r and returned without a token.
                    if (r.Check(res_awss3result).HasErrors)
                        return r;

                    r.Object = res_awss3result.Object;

                }

                var filename = Path.GetFileName(local_fullfilename);

                if (generateurl)
                {

                    // Signs the uploaded key with the optional expiry, using this call's client
                    // rather than the static field.
                    var res_signedurl = CreateSignedFileToken(local_fullfilename, target_folder, filename, expiresAt, awss3);
                    if (r.Check(res_signedurl).HasErrors)
                        return r;
                    filenametoken = res_signedurl.Object;
                }
                else
                {
                    // For example, folder "docs" and file "a.txt" give "docs/a.txt".
                    filenametoken = target_folder + "/" + filename;
                }
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                // Any exception, including one from the transfer path, becomes an item with the
                // resource message and the exception text.
                r.Items.Add(new ResultItem() { Message = Resource1.EmailClient_CannotUploadAttachment, Message2 = exc.Message });
                return r;
            }

            r.Object.FilenameToken = filenametoken;
            return r;
        }


        /// <summary>
        /// Builds the object key from the local file and folder and requests a presigned URL. The
        /// client argument is used when given, otherwise the static field. A blank URL gives an
        /// error item; otherwise FilesInfo.ConstructUrlInfo combines the filename and URL.
        /// </summary>
        public static Result<string> CreateSignedFileToken(string local_fullfilename, string target_folder,
                                                            string filename, DateTime? expires = null, AwsS3? _awss3 = null)
        {
            Result<string> r = new();

            string url = (_awss3 ?? awss3).GeneratePreSignedURL(AwsS3.GetObjectKey(local_fullfilename, target_folder), expires);
            if (String.IsNullOrWhiteSpace(url))
            {
                r.Items.Add(new ResultItem() { Message = Resource1.EmailClient_CannotUploadAttachment });
                return r;
            }

            string generatedToken = FilesInfo.ConstructUrlInfo(filename, url);

            r.Object = generatedToken;
            return r;
        }

               
        




        /// <summary>
        /// Parses a filename token in the format [filename|signedUrl] into its component parts
        /// </summary>
        /// <param name="filenameToken">The token to parse, e.g. "[Test Attachment 1.txt|http://localhost:4444/tornevo4/document/generate?key=...]"</param>
        /// <returns>Result containing a tuple of (filename, signedUrl) if successful</returns>
        public static Result<(string filename, string signedUrl)> ParseFilenameToken(string filenameToken)
        {
            // Errors are added without stopping, so later checks still run, and any exception they
            // cause is caught below.
            Result<(string filename, string signedUrl)> r = new();

            // A null token adds an error and then throws at StartsWith; that
            // NullReferenceException becomes the "Unexpected error" item.
            try
            {
                // Validate input
                if (string.IsNullOrEmpty(filenameToken))
                    r.AddError("Filename token cannot be empty");

                // Validate brackets
                if (!filenameToken.StartsWith("[") || !filenameToken.EndsWith("]"))
                    r.AddError("Invalid token format. Must be enclosed in brackets []");

                // Remove brackets
                filenameToken = filenameToken.Trim('[', ']');

                // Split into filename and URL parts
                var parts = filenameToken.Split('|');
                // A URL that itself contains '|' gives more than two parts and an error, yet the
                // first two parts are still used. A token without '|' throws when reading
                // parts[1].
                if (parts.Length != 2)
                    r.AddError("Invalid token format. Must contain exactly one '|' separator");

                string filename = parts[0];
                string signedUrl = parts[1];

                // Validate parts
                if (string.IsNullOrEmpty(filename))
                    r.AddError("Filename cannot be empty");

                if (string.IsNullOrEmpty(signedUrl))
                    r.AddError("Signed URL cannot be empty");

                // Validate URL format
                if (!Uri.TryCreate(signedUrl, UriKind.Absolute, out _))
                    r.AddError("Invalid signed URL format");

                // Object is set even when errors were added, so callers must check the result's
                // errors before using the tuple.
                r.Object = (filename, signedUrl);
            }
            catch (Exception ex)
            {
                r.AddError($"Unexpected error: {ex.Message}");
            }

            return r;
        }

        /// <summary>
        /// Resolves the client, stores it in the shared static field, and delegates to the main
        /// overload with the same argument order. A null client yields an item tagged "awss3=null".
        /// </summary>
        public static async Task<Result<S3FilesInfo>> UploadObject(string target_folder, string local_fullfilename,
                                            string? hashid = null, bool async = false, bool generateurl = true, 
                                            string? bucketname = null, bool ispublic = false, AwsS3? awss3cred = null, bool onezonestorageclass = false)
        {
            Result<S3FilesInfo> r = new();
            try
            {

                // The shared field is reset first, so a failed CreateS3ForOwner call leaves it
                // null rather than holding the previous client.
                awss3 = null;
                if (awss3cred != null)
                    awss3 = awss3cred;
                else
                    awss3 = await AwsHelper.CreateS3ForOwner();
                if (awss3 == null)
                {
                    r.Items.Add(new ResultItem() { Tag = "awss3=null" });
                    return r;
                }

                r = await UploadObject(target_folder, local_fullfilename, hashid, awss3, async, generateurl, bucketname, ispublic, onezonestorageclass);
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                r.Items.Add(new ResultItem() { Message = Resource1.EmailClient_CannotUploadAttachment });
                return r;
            }

            return r;
        }

        /// <summary>
        /// Joins an optional timestamp, dotted extra, reason name and dotted extension. The
        /// timestamp uses the sortable "s" format with ':' replaced by '-'. Without a timestamp the
        /// name starts with a dot, e.g. extra "inv" and ext "pdf" give ".inv.&lt;reason&gt;.pdf".
        /// </summary>
        public static string CreateS3Filename(bool timestamp, uploadS3_reason reason, string extra, string? ext = null, DateTime? useastimetamp = null)
        {
            string filename = $"{(timestamp ? (useastimetamp ?? Configuration.Now).ToString("s").Replace(":", "-") : "")}{(!string.IsNullOrWhiteSpace(extra) ? "." + extra : "")}.{reason.ToString()}{(!string.IsNullOrWhiteSpace(ext) ? "." + ext : "")}";
            return filename;
        }



    }
}

/*
 * Wraps an S3 client for one owner's files in a single fixed bucket. Keys built by GetObjectKey,
 * GetObject and ListingObjects all start with afm, so those calls stay under that owner's folder.
 * Synchronous calls return their result directly. PutObjectAsync and
 * TransferUploadAsyncWithProgress instead return an empty AwsResponse at once and report the real
 * outcome later through OnAwsResponse, raised from UploadCallBack. Both async paths share that
 * callback, which tells them apart by whether ClientState.TransferUtility is set. Caught failures
 * are logged and turned into AwsResponse objects by GetAwsErrorResponse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Amazon.S3.Util;

namespace DaltaVio.Aws
{
    public class AwsS3
    {
        private const string bucketname = "tornevo-userobjects";
        public delegate void AwsResponseHandler(object sender, AwsResponse e);
        /// <summary>
        /// Raised only from UploadCallBack, once per async upload, with the final status. If
        /// nothing is subscribed, that result is dropped.
        /// </summary>
        public event AwsResponseHandler OnAwsResponse;

 

        /// <summary>
        /// Applied to every upload made here, both the PutObject paths and the TransferUtility
        /// path.
        /// </summary>
        readonly S3StorageClass StorageClass = S3StorageClass.ReducedRedundancy;

        /// <summary>
        /// Created once in the constructor and shared by every request. It is also copied into each
        /// ClientState so the callback can finish a PutObject call on it.
        /// </summary>
        private AmazonS3Client client = null;



        /// <summary>
        /// First segment of every key this class builds. For example, afm "123" puts files under
        /// "123/".
        /// </summary>
        private string afm = "";

        public AwsS3(string accessid, string accesskey, string afm)
        {
            client = new AmazonS3Client(accessid, accesskey, RegionEndpoint.EUWest1);
            this.afm = afm;
        }


        /// <summary>
        /// AWSIAM must hold exactly two comma-separated parts, the id first and the key second.
        /// "A,B" gives new AwsS3("A","B",afm), while a value with no comma or with three parts
        /// returns null, so callers must check for null.
        /// </summary>
        public static AwsS3 CreateForOwner()
        {

            string IAM = Mod.Registration.UserRegistrationInfo.AWSIAM;

            string afm = Mod.Registration.UserRegistrationInfo.AFM;

            string[] IAMSplit = IAM.Split(',');
            if (IAMSplit.Length == 2)
            {
                var aws = new AwsS3(IAMSplit[0], IAMSplit[1], afm);
                return aws;
            }
            return null;
        }


        /// <summary>
        /// The key is used exactly as given, with no afm prefix added. Callers pass a full key,
        /// such as one from GetObjectKey or from a listing.
        /// </summary>
        public string GeneratePreSignedURL(string objectkey, DateTime expires)
        {
            GetPreSignedUrlRequest request1 = new GetPreSignedUrlRequest
            {
                BucketName = bucketname,
                Key = objectkey,
                Verb = HttpVerb.GET,
                Expires = expires
            };
            string url = null;


            url = client.GetPreSignedURL(request1);



            return url;

        }

        /// <summary>
        /// Downloads afm/objectname into a fixed "testaws" file on the desktop. If that file
        /// already exists, nothing is written but OK is still returned.
        /// </summary>
        public AwsResponse GetObject(string objectname)
        {
            GetObjectRequest request = new GetObjectRequest
            {
                BucketName = bucketname,
                Key = afm + "/" + objectname
            };



            try
            {
                using (GetObjectResponse response = client.GetObject(request))
                {
                    string destinationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "testaws");
                    if (!File.Exists(destinationPath))
                    {
                        response.WriteResponseStreamToFile(destinationPath);

                    }
                }


                return new AwsResponse() { Status = AwsResponseEnum.OK };
            }
            catch (Exception e)
            {
                return GetAwsErrorResponse(e);
            }
        }

        public event EventHandler<UploadProgressArgs> OnAwsUploadProgress;


        /// <summary>
        /// Returns immediately with no Status set; the outcome arrives later through OnAwsResponse.
        /// The MD5 is stored in the state, but the TransferUtility branch of UploadCallBack does
        /// not compare it.
        /// </summary>
        public AwsResponse TransferUploadAsyncWithProgress(string fullfilepath, string folder)
        {

            string md5 = Utils.MD5File(fullfilepath);


            TransferUtility fileTransferUtility =
                new TransferUtility(client);

            // Use TransferUtilityUploadRequest to configure options.
            // In this example we subscribe to an event.
            TransferUtilityUploadRequest uploadRequest =
                new TransferUtilityUploadRequest
                {
                    BucketName = bucketname,
                    Key = GetObjectKey(fullfilepath, folder),
                    FilePath = fullfilepath,
                    StorageClass = StorageClass
                };
            // Progress events from this request are forwarded to OnAwsUploadProgress, with this
            // instance as sender.
            uploadRequest.UploadProgressEvent +=
                uploadRequest_UploadProgressEvent;

            ClientState state = new ClientState
            {
                Client = client,
                Start = MetaData.Now,
                MD5 = md5,
                TransferUtility = fileTransferUtility
            };
            // Setting TransferUtility in the state is what makes UploadCallBack call EndUpload
            // instead of EndPutObject.
            fileTransferUtility.BeginUpload(uploadRequest, new AsyncCallback(UploadCallBack), state);


            return new AwsResponse();
        }

        void uploadRequest_UploadProgressEvent(object sender, UploadProgressArgs e)
        {

            if (OnAwsUploadProgress != null)
            {
                OnAwsUploadProgress(this, e);
            }



        }

        /// <summary>
        /// Joins afm, an optional folder and the bare file name with "/". For afm "123", folder
        /// "docs" and path "C:\x\a.pdf" this gives "123/docs/a.pdf"; with a blank folder it gives
        /// "123/a.pdf".
        /// </summary>
        public string GetObjectKey(string fullfilepath, string folder)
        {
            List<string> list = new List<string>(){afm
                    
                };
            if (!string.IsNullOrWhiteSpace(folder))
                list.Add(folder);
            list.Add(Path.GetFileName(fullfilepath));

            return string.Join("/", list.ToArray());


        }

        /// <summary>
        /// Blocks until S3 answers. There is no catch, so SDK exceptions reach the caller instead
        /// of becoming an AwsResponse.
        /// </summary>
        public PutObjectResponse PutObjectSync(string fullfilepath, string folder)
        {
            PutObjectRequest put = new PutObjectRequest
            {
                BucketName = bucketname,
                Key = GetObjectKey(fullfilepath, folder),
                FilePath = fullfilepath,
                StorageClass = StorageClass
            };

            PutObjectResponse response = client.PutObject(put);

            return response;
        }

        /// <summary>
        /// TransferUtility is left null in the state, so UploadCallBack takes the PutObject branch
        /// and checks the returned ETag against this MD5.
        /// </summary>
        public AwsResponse PutObjectAsync(string fullfilepath, string folder)
        {

            string md5 = Utils.MD5File(fullfilepath);


            PutObjectRequest put = new PutObjectRequest()
            {
                BucketName = bucketname,
                Key = GetObjectKey(fullfilepath, folder),
                FilePath = fullfilepath,
                StorageClass = StorageClass
            };

            IAsyncResult result = client.BeginPutObject(put, new AsyncCallback(UploadCallBack),
            new ClientState()
            {
                Client = client,
                Start = MetaData.Now,
                MD5 = md5
            });

            return new AwsResponse();
        }



        /// <summary>
        /// Runs when either async upload completes. It always ends by raising OnAwsResponse with
        /// OK, UploadedFileMismatch or a mapped error.
        /// </summary>
        private void UploadCallBack(IAsyncResult ar)
        {
            AwsResponse ret = new AwsResponse();

            ClientState state = ar.AsyncState as ClientState;
            try
            {
                if (state.TransferUtility == null)
                {
                    PutObjectResponse response = state.Client.EndPutObject(ar);
                    // The ETag comes back wrapped in double quotes, which are trimmed first. The
                    // match succeeds only if Utils.MD5File produces exactly the same text form.
                    if (response.ETag.Trim(new char[] {'"'}) == state.MD5)
                    {
                        ret.Status = AwsResponseEnum.OK;
                    }
                    else
                    {
                        ret.Status = AwsResponseEnum.UploadedFileMismatch;
                    }
                }
                else
                {
                    // EndUpload throws if the transfer failed, and the catch below turns that into
                    // an error response.
                    state.TransferUtility.EndUpload(ar);
                        // this was an asynchronous TransferUtility upload  
                    ret.Status = AwsResponseEnum.OK;
                }
            }
            catch (Exception exception)
            {
                ret = GetAwsErrorResponse(exception);
            }


            if (OnAwsResponse != null) OnAwsResponse(this, ret);
        }


        /// <summary>
        /// Pages through everything under afm/ and collects it into one list. On success Data holds
        /// a List&lt;S3Object&gt; and Status is left unset; on any failure the objects gathered so
        /// far are discarded.
        /// </summary>
        public AwsResponse ListingObjects()
        {

            List<S3Object> objects = new List<S3Object>();
            try
            {
                ListObjectsRequest listObjectsRequest = new ListObjectsRequest()
                {
                    BucketName = bucketname,
                    Prefix = afm + "/"
                };
                ListObjectsResponse response;
                do
                {
                    // Get a list of objects
                    response = client.ListObjects(listObjectsRequest);
                    objects.AddRange(response.S3Objects);

                    // While results are truncated, the next request starts at NextMarker. Setting
                    // the request to null is what ends the loop.
                    if (response.IsTruncated)
                    {
                        listObjectsRequest.Marker = response.NextMarker;
                    }
                    else
                    {
                        listObjectsRequest = null;
                    }
                } while (listObjectsRequest != null);


            }
            catch (Exception exception)
            {
                return GetAwsErrorResponse(exception);
            }

            return new AwsResponse() { Data = objects };

        }

        /// <summary>
        /// Logs through Utils.Exc first, then maps the exception. S3 errors with code
        /// InvalidAccessKeyId or InvalidSecurity become AWSAccessError; every other exception
        /// becomes Error carrying its message.
        /// </summary>
        private AwsResponse GetAwsErrorResponse(Exception exc)
        {
            Utils.Exc(exc);
            if (exc is AmazonS3Exception)
            {
                AmazonS3Exception awsExc = exc as AmazonS3Exception;

                // The null check is needed because ErrorCode.Equals would throw on a null code.
                if (awsExc.ErrorCode != null && (awsExc.ErrorCode.Equals("InvalidAccessKeyId") || awsExc.ErrorCode.Equals("InvalidSecurity")))
                {
                    return new AwsResponse() { Status = AwsResponseEnum.AWSAccessError, ErrorMessage = awsExc.Message };
                }


                return new AwsResponse() { Status = AwsResponseEnum.Error, ErrorMessage = awsExc.Message };
            }

            return new AwsResponse() { Status = AwsResponseEnum.Error, ErrorMessage = exc.Message };

        }








    }
}

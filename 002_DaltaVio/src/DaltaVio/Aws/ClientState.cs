using System;
using Amazon.S3;
using Amazon.S3.Transfer;

namespace DaltaVio.Aws
{
    /// <summary>
    /// Defines internal class used to protect Amazon S3 client and transfer utility data items.
    /// </summary>
    class ClientState
    {
        #region Member Variables

        /// <summary>
        /// Carries the per-upload values handed to the async callback as AsyncState, so one
        /// callback can serve both upload paths.
        /// </summary>
        AmazonS3Client client;
        DateTime startTime;

        /// <summary>
        /// Expected MD5 of the local file, compared with the returned ETag after a plain PutObject.
        /// </summary>
        string md5;

        /// <summary>
        /// Set only for TransferUtility uploads; the callback takes null to mean the upload came
        /// from BeginPutObject.
        /// </summary>
        TransferUtility transferUtility;

        #endregion Member Variables

        #region Public Properties

        /// <summary>
        /// Gets and sets the Client property.
        /// </summary>
        public AmazonS3Client Client
        {
            get { return client; }
            set { client = value; }
        }

        /// <summary>
        /// Gets and sets the Start property.
        /// </summary>
        public DateTime Start
        {
            get { return startTime; }
            set { startTime = value; }
        }


        /// <summary>
        /// Gets and sets the MD5 property.
        /// </summary>
        public String MD5
        {
            get { return md5; }
            set { md5 = value; }
        }

        /// <summary>
        /// Gets and sets the TransferUtility property.
        /// </summary>
        public TransferUtility TransferUtility
        {
            get { return transferUtility; }
            set { transferUtility = value; }
        }


        #endregion Public Properties
    }
}

namespace tornevo.Core.Aws
{
    /// <summary>
    /// Represents the possible results of an AWS response.
    /// </summary>
    public enum AwsResponseEnum
    {
        /// <summary>
        /// The response is successful.
        /// </summary>
        OK,

        /// <summary>
        /// An error occurred due to AWS access issues.
        /// </summary>
        AWSAccessError,

        /// <summary>
        /// The uploaded file does not match the expected file.
        /// </summary>
        UploadedFileMismatch,

        /// <summary>
        /// A general error occurred.
        /// </summary>
        Error
    }
}

/*
 * Exception carrying only a message, thrown by S3Uploader when an upload does not finish.
 */
namespace tornevo.Core.Aws
{
    public class UploadFailedException : Exception
    {
        public UploadFailedException(string message) : base(message)
        {
        }
    }

}

/*
 * Outcome codes for AWS operations, including upload mismatch and access failures.
 */
namespace DaltaVio.Aws
{
    public enum AwsResponseEnum
    {
        OK,
        AWSAccessError,
        UploadedFileMismatch,
        Error
    }
}

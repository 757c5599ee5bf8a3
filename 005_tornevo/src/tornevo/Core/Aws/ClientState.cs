/*
 * Groups an S3 client, its transfer utility, a start time and an MD5 string into one state object.
 */
using Amazon.S3.Transfer;
using Amazon.S3;

namespace tornevo.Core.Aws;

internal class ClientState
{
    public AmazonS3Client Client { get; set; }
    public DateTime Start { get; set; }

    public string MD5 { get; set; }
    
    public TransferUtility TransferUtility { get; set; }
}

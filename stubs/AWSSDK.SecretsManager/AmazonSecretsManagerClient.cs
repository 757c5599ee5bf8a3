// Stand-in for AWSSDK.SecretsManager (AWS Secrets Manager client; not served here). AWS can't be
// reached from here: every call fails with AmazonSecretsManagerException saying so.
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.SecretsManager.Model;

namespace Amazon.SecretsManager
{
    public class AmazonSecretsManagerException : AmazonServiceException
    {
        public AmazonSecretsManagerException(string message) : base(message) { }
    }

    public class AmazonSecretsManagerClient : IDisposable
    {
        public AmazonSecretsManagerClient(AWSCredentials credentials, RegionEndpoint region) { }
        public AmazonSecretsManagerClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region) { }

        /// <summary>
        /// This always returns a failed task holding AmazonSecretsManagerException and never
        /// contacts the service. The constructors ignore their arguments, unlike the SDK client.
        /// </summary>
        public Task<GetSecretValueResponse> GetSecretValueAsync(GetSecretValueRequest request, CancellationToken cancellationToken = default) =>
            Task.FromException<GetSecretValueResponse>(new AmazonSecretsManagerException("AWS Secrets Manager can't be reached from here."));

        public void Dispose() { }
    }
}

namespace Amazon.SecretsManager.Model
{
    public class GetSecretValueRequest : AmazonWebServiceRequest
    {
        public string SecretId { get; set; }
        public string VersionStage { get; set; }
    }

    public class GetSecretValueResponse : AmazonWebServiceResponse
    {
        public string SecretString { get; set; }
    }
}

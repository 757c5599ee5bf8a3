// Stand-in for AWSSDK.SimpleEmail (Amazon SES client; not served here). AWS can't be reached
// from here: every call fails with AmazonSimpleEmailServiceException saying so.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.SimpleEmail.Model;

namespace Amazon.SimpleEmail
{
    public class AmazonSimpleEmailServiceException : AmazonServiceException
    {
        public AmazonSimpleEmailServiceException(string message) : base(message) { }
    }

    public class AmazonSimpleEmailServiceClient : IDisposable
    {
        public AmazonSimpleEmailServiceClient(AWSCredentials credentials, RegionEndpoint region) { }
        public AmazonSimpleEmailServiceClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region) { }
        public AmazonSimpleEmailServiceClient(string awsAccessKeyId, string awsSecretAccessKey, string awsSessionToken, RegionEndpoint region) { }

        /// <summary>
        /// Both sends fail without contacting SES: SendRawEmail throws this exception, and
        /// SendRawEmailAsync returns a failed task holding it. The SDK client sends the raw message
        /// and returns its MessageId.
        /// </summary>
        static AmazonSimpleEmailServiceException Unreachable() => new AmazonSimpleEmailServiceException("Amazon SES can't be reached from here.");

        public SendRawEmailResponse SendRawEmail(SendRawEmailRequest request) => throw Unreachable();
        public Task<SendRawEmailResponse> SendRawEmailAsync(SendRawEmailRequest request, CancellationToken cancellationToken = default) => Task.FromException<SendRawEmailResponse>(Unreachable());

        public void Dispose() { }
    }
}

namespace Amazon.SimpleEmail.Model
{
    public class RawMessage
    {
        public RawMessage() { }
        public RawMessage(MemoryStream data) { Data = data; }
        public MemoryStream Data { get; set; }
    }

    public class SendRawEmailRequest : AmazonWebServiceRequest
    {
        public SendRawEmailRequest() { }
        public SendRawEmailRequest(RawMessage rawMessage) { RawMessage = rawMessage; }
        public RawMessage RawMessage { get; set; }
        public List<string> Destinations { get; set; } = new List<string>();
        public string Source { get; set; }
    }

    public class SendRawEmailResponse : AmazonWebServiceResponse
    {
        public string MessageId { get; set; }
    }
}

// Stand-in for AWSSDK.Lambda (AWS Lambda client; not served here). AWS can't be reached from
// here: every call fails with AmazonLambdaException saying so.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Lambda.Model;
using Amazon.Runtime;

namespace Amazon.Lambda
{
    public class AmazonLambdaException : AmazonServiceException
    {
        public AmazonLambdaException(string message) : base(message) { }
    }

    public class AmazonLambdaClient : IDisposable
    {
        /// <summary>
        /// The constructors ignore region, credentials and session token and keep nothing; the SDK
        /// client signs and addresses its calls with them.
        /// </summary>
        public AmazonLambdaClient(RegionEndpoint region) { }
        public AmazonLambdaClient(AWSCredentials credentials, RegionEndpoint region) { }
        public AmazonLambdaClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region) { }
        public AmazonLambdaClient(string awsAccessKeyId, string awsSecretAccessKey, string awsSessionToken, RegionEndpoint region) { }

        /// <summary>
        /// The async calls get a task already faulted with this exception, so it surfaces at await,
        /// while the synchronous Invoke below throws at once; the SDK client would send the
        /// request.
        /// </summary>
        static Task<T> Unreachable<T>() => Task.FromException<T>(new AmazonLambdaException("AWS Lambda can't be reached from here."));

        public InvokeResponse Invoke(InvokeRequest request) => throw new AmazonLambdaException("AWS Lambda can't be reached from here.");
        public Task<InvokeResponse> InvokeAsync(InvokeRequest request, CancellationToken cancellationToken = default) => Unreachable<InvokeResponse>();
        public Task<ListFunctionsResponse> ListFunctionsAsync(ListFunctionsRequest request, CancellationToken cancellationToken = default) => Unreachable<ListFunctionsResponse>();
        public Task<ListTagsResponse> ListTagsAsync(ListTagsRequest request, CancellationToken cancellationToken = default) => Unreachable<ListTagsResponse>();
        public Task<GetFunctionResponse> GetFunctionAsync(GetFunctionRequest request, CancellationToken cancellationToken = default) => Unreachable<GetFunctionResponse>();
        public Task<GetFunctionUrlConfigResponse> GetFunctionUrlConfigAsync(GetFunctionUrlConfigRequest request, CancellationToken cancellationToken = default) => Unreachable<GetFunctionUrlConfigResponse>();
        public Task<GetFunctionConcurrencyResponse> GetFunctionConcurrencyAsync(GetFunctionConcurrencyRequest request, CancellationToken cancellationToken = default) => Unreachable<GetFunctionConcurrencyResponse>();
        public Task<ListAliasesResponse> ListAliasesAsync(ListAliasesRequest request, CancellationToken cancellationToken = default) => Unreachable<ListAliasesResponse>();
        public Task<ListVersionsByFunctionResponse> ListVersionsByFunctionAsync(ListVersionsByFunctionRequest request, CancellationToken cancellationToken = default) => Unreachable<ListVersionsByFunctionResponse>();
        public Task<GetFunctionConfigurationResponse> GetFunctionConfigurationAsync(GetFunctionConfigurationRequest request, CancellationToken cancellationToken = default) => Unreachable<GetFunctionConfigurationResponse>();

        public void Dispose() { }
    }
}

namespace Amazon.Lambda.Model
{
    /// <summary>
    /// Never raised here, since every call fails with the base AmazonLambdaException, so code that
    /// handles a missing function by catching this one never gets there; the SDK raises it for an
    /// unknown function.
    /// </summary>
    public class ResourceNotFoundException : AmazonLambdaException
    {
        public ResourceNotFoundException(string message) : base(message) { }
    }

    public class InvokeRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
        public string Payload { get; set; }
        public string Qualifier { get; set; }
    }

    public class InvokeResponse : AmazonWebServiceResponse
    {
        public MemoryStream Payload { get; set; }
        public int StatusCode { get; set; }
        public string FunctionError { get; set; }
    }

    /// <summary>
    /// No named states are defined here, unlike the SDK type, which has values such as Active and
    /// Pending.
    /// </summary>
    public class State : ConstantClass
    {
        public State(string value) : base(value) { }
    }

    public class FunctionConfiguration
    {
        public string FunctionName { get; set; }
        public string FunctionArn { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public string LastModified { get; set; }
        public State State { get; set; }
        public string StateReason { get; set; }
        public string Handler { get; set; }
        public int MemorySize { get; set; }
        public int Timeout { get; set; }
        public long CodeSize { get; set; }
    }

    public class ListFunctionsRequest : AmazonWebServiceRequest
    {
        public string Marker { get; set; }
    }

    public class ListFunctionsResponse : AmazonWebServiceResponse
    {
        public List<FunctionConfiguration> Functions { get; set; } = new List<FunctionConfiguration>();
        public string NextMarker { get; set; }
    }

    public class ListTagsRequest : AmazonWebServiceRequest
    {
        public string Resource { get; set; }
    }

    public class ListTagsResponse : AmazonWebServiceResponse
    {
        public Dictionary<string, string> Tags { get; set; } = new Dictionary<string, string>();
    }

    public class GetFunctionRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
        public string Qualifier { get; set; }
    }

    public class GetFunctionResponse : AmazonWebServiceResponse
    {
        public FunctionConfiguration Configuration { get; set; }
    }

    public class GetFunctionUrlConfigRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
    }

    public class GetFunctionUrlConfigResponse : AmazonWebServiceResponse
    {
        public string FunctionUrl { get; set; }
    }

    public class GetFunctionConcurrencyRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
    }

    public class GetFunctionConcurrencyResponse : AmazonWebServiceResponse
    {
        public int? ReservedConcurrentExecutions { get; set; }
    }

    public class AliasConfiguration
    {
        public string Name { get; set; }
        public string FunctionVersion { get; set; }
        public string Description { get; set; }
    }

    public class ListAliasesRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
        public string Marker { get; set; }
    }

    public class ListAliasesResponse : AmazonWebServiceResponse
    {
        public List<AliasConfiguration> Aliases { get; set; } = new List<AliasConfiguration>();
        public string NextMarker { get; set; }
    }

    public class ListVersionsByFunctionRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
        public string Marker { get; set; }
    }

    public class ListVersionsByFunctionResponse : AmazonWebServiceResponse
    {
        public List<FunctionConfiguration> Versions { get; set; } = new List<FunctionConfiguration>();
        public string NextMarker { get; set; }
    }

    public class GetFunctionConfigurationRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
        public string Qualifier { get; set; }
    }

    public class GetFunctionConfigurationResponse : AmazonWebServiceResponse
    {
        public string FunctionName { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public string LastModified { get; set; }
    }
}

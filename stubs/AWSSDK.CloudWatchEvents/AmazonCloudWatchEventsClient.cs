// Stand-in for AWSSDK.CloudWatchEvents (Amazon EventBridge / CloudWatch Events client; not served
// here). AWS can't be reached from here: every call fails with AmazonCloudWatchEventsException.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Amazon.CloudWatchEvents.Model;
using Amazon.Runtime;

namespace Amazon.CloudWatchEvents
{
    public class AmazonCloudWatchEventsException : AmazonServiceException
    {
        public AmazonCloudWatchEventsException(string message) : base(message) { }
    }

    public class RuleState : ConstantClass
    {
        public static readonly RuleState ENABLED = new RuleState("ENABLED");
        public static readonly RuleState DISABLED = new RuleState("DISABLED");
        public RuleState(string value) : base(value) { }
    }

    public class AmazonCloudWatchEventsClient : IDisposable
    {
        /// <summary>
        /// Both constructors ignore their credentials and region and keep nothing, while the SDK
        /// client uses them to sign and address its requests.
        /// </summary>
        public AmazonCloudWatchEventsClient(AWSCredentials credentials, RegionEndpoint region) { }
        public AmazonCloudWatchEventsClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region) { }

        /// <summary>
        /// The exception rides in a faulted task, so it surfaces where the caller awaits, not at
        /// the call itself; the SDK client would send the request instead.
        /// </summary>
        static Task<T> Unreachable<T>() => Task.FromException<T>(new AmazonCloudWatchEventsException("Amazon CloudWatch Events can't be reached from here."));

        public Task<PutRuleResponse> PutRuleAsync(PutRuleRequest request, CancellationToken cancellationToken = default) => Unreachable<PutRuleResponse>();
        public Task<PutTargetsResponse> PutTargetsAsync(PutTargetsRequest request, CancellationToken cancellationToken = default) => Unreachable<PutTargetsResponse>();
        public Task<DisableRuleResponse> DisableRuleAsync(DisableRuleRequest request, CancellationToken cancellationToken = default) => Unreachable<DisableRuleResponse>();
        public Task<DeleteRuleResponse> DeleteRuleAsync(DeleteRuleRequest request, CancellationToken cancellationToken = default) => Unreachable<DeleteRuleResponse>();

        public void Dispose() { }
    }
}

namespace Amazon.CloudWatchEvents.Model
{
    public class PutRuleRequest : AmazonWebServiceRequest
    {
        public string Name { get; set; }
        public string ScheduleExpression { get; set; }
        public RuleState State { get; set; }
    }

    public class PutRuleResponse : AmazonWebServiceResponse
    {
        public string RuleArn { get; set; }
    }

    public class Target
    {
        public string Id { get; set; }
        public string Arn { get; set; }
        public string Input { get; set; }
    }

    public class PutTargetsRequest : AmazonWebServiceRequest
    {
        public string Rule { get; set; }
        public List<Target> Targets { get; set; } = new List<Target>();
    }

    public class PutTargetsResultEntry
    {
        public string TargetId { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class PutTargetsResponse : AmazonWebServiceResponse
    {
        public List<PutTargetsResultEntry> FailedEntries { get; set; } = new List<PutTargetsResultEntry>();
    }

    public class DisableRuleRequest : AmazonWebServiceRequest
    {
        public string Name { get; set; }
    }

    public class DisableRuleResponse : AmazonWebServiceResponse { }

    public class DeleteRuleRequest : AmazonWebServiceRequest
    {
        public string Name { get; set; }
    }

    public class DeleteRuleResponse : AmazonWebServiceResponse { }
}

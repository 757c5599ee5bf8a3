// Stand-in for AWSSDK.IdentityManagement (AWS IAM client; not served here). AWS can't be reached
// from here: every call fails with AmazonIdentityManagementServiceException saying so.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Amazon.IdentityManagement.Model;
using Amazon.Runtime;

namespace Amazon.IdentityManagement
{
    public class AmazonIdentityManagementServiceException : AmazonServiceException
    {
        public AmazonIdentityManagementServiceException(string message) : base(message) { }
    }

    /// <summary>
    /// The client constructors ignore this config, so a region or proxy set on it has no effect,
    /// whereas the SDK client sends its requests through them; this class also has none of the SDK
    /// config's other settings.
    /// </summary>
    public class AmazonIdentityManagementServiceConfig
    {
        public RegionEndpoint RegionEndpoint { get; set; }
        public System.Net.IWebProxy WebProxy { get; private set; }
        public void SetWebProxy(System.Net.IWebProxy proxy) => WebProxy = proxy;
    }

    /// <summary>
    /// No named values such as COMPLETE are defined here, unlike the SDK type.
    /// </summary>
    public class ReportStateType : ConstantClass
    {
        public ReportStateType(string value) : base(value) { }
    }

    public class AmazonIdentityManagementServiceClient : IDisposable
    {
        public AmazonIdentityManagementServiceClient(AWSCredentials credentials, AmazonIdentityManagementServiceConfig config) { }
        public AmazonIdentityManagementServiceClient(string awsAccessKeyId, string awsSecretAccessKey, AmazonIdentityManagementServiceConfig config) { }

        /// <summary>
        /// Each call returns a task already faulted with the base exception, which surfaces when
        /// awaited, where the SDK client would call IAM.
        /// </summary>
        static Task<T> Unreachable<T>() => Task.FromException<T>(new AmazonIdentityManagementServiceException("AWS IAM can't be reached from here."));

        public Task<GenerateCredentialReportResponse> GenerateCredentialReportAsync(CancellationToken cancellationToken = default) => Unreachable<GenerateCredentialReportResponse>();
        public Task<GetCredentialReportResponse> GetCredentialReportAsync(CancellationToken cancellationToken = default) => Unreachable<GetCredentialReportResponse>();
        public Task<ListGroupsForUserResponse> ListGroupsForUserAsync(ListGroupsForUserRequest request, CancellationToken cancellationToken = default) => Unreachable<ListGroupsForUserResponse>();
        public Task<RemoveUserFromGroupResponse> RemoveUserFromGroupAsync(RemoveUserFromGroupRequest request, CancellationToken cancellationToken = default) => Unreachable<RemoveUserFromGroupResponse>();
        public Task<ListAccessKeysResponse> ListAccessKeysAsync(ListAccessKeysRequest request, CancellationToken cancellationToken = default) => Unreachable<ListAccessKeysResponse>();
        public Task<DeleteAccessKeyResponse> DeleteAccessKeyAsync(DeleteAccessKeyRequest request, CancellationToken cancellationToken = default) => Unreachable<DeleteAccessKeyResponse>();
        public Task<DeleteUserResponse> DeleteUserAsync(DeleteUserRequest request, CancellationToken cancellationToken = default) => Unreachable<DeleteUserResponse>();
        public Task<CreateUserResponse> CreateUserAsync(CreateUserRequest request, CancellationToken cancellationToken = default) => Unreachable<CreateUserResponse>();
        public Task<AddUserToGroupResponse> AddUserToGroupAsync(AddUserToGroupRequest request, CancellationToken cancellationToken = default) => Unreachable<AddUserToGroupResponse>();
        public Task<CreateAccessKeyResponse> CreateAccessKeyAsync(CreateAccessKeyRequest request, CancellationToken cancellationToken = default) => Unreachable<CreateAccessKeyResponse>();

        public void Dispose() { }
    }
}

namespace Amazon.IdentityManagement.Model
{
    /// <summary>
    /// Neither this nor LimitExceededException is ever raised in this stub, since every call fails
    /// with the base exception, so a catch for an existing user or group is never reached; the SDK
    /// raises this one when the entity already exists.
    /// </summary>
    public class EntityAlreadyExistsException : AmazonIdentityManagementServiceException
    {
        public EntityAlreadyExistsException(string message) : base(message) { }
    }

    public class LimitExceededException : AmazonIdentityManagementServiceException
    {
        public LimitExceededException(string message) : base(message) { }
    }

    public class AccessKey
    {
        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string UserName { get; set; }
        public DateTime CreateDate { get; set; }
        public string Status { get; set; }
    }

    public class AccessKeyMetadata
    {
        public string AccessKeyId { get; set; }
        public string UserName { get; set; }
        public DateTime CreateDate { get; set; }
        public string Status { get; set; }
    }

    public class Group
    {
        public string GroupName { get; set; }
        public string Arn { get; set; }
    }

    public class GenerateCredentialReportResponse : AmazonWebServiceResponse
    {
        public ReportStateType State { get; set; }
        public string Description { get; set; }
    }

    public class GetCredentialReportResponse : AmazonWebServiceResponse
    {
        public MemoryStream Content { get; set; }
        public DateTime GeneratedTime { get; set; }
    }

    public class ListGroupsForUserRequest : AmazonWebServiceRequest
    {
        public ListGroupsForUserRequest() { }
        public ListGroupsForUserRequest(string userName) { UserName = userName; }
        public string UserName { get; set; }
    }

    public class ListGroupsForUserResponse : AmazonWebServiceResponse
    {
        public List<Group> Groups { get; set; } = new List<Group>();
    }

    public class RemoveUserFromGroupRequest : AmazonWebServiceRequest
    {
        public RemoveUserFromGroupRequest() { }
        public RemoveUserFromGroupRequest(string groupName, string userName) { GroupName = groupName; UserName = userName; }
        public string GroupName { get; set; }
        public string UserName { get; set; }
    }

    public class RemoveUserFromGroupResponse : AmazonWebServiceResponse { }

    public class ListAccessKeysRequest : AmazonWebServiceRequest
    {
        public string UserName { get; set; }
    }

    public class ListAccessKeysResponse : AmazonWebServiceResponse
    {
        public List<AccessKeyMetadata> AccessKeyMetadata { get; set; } = new List<AccessKeyMetadata>();
    }

    public class DeleteAccessKeyRequest : AmazonWebServiceRequest
    {
        public string AccessKeyId { get; set; }
        public string UserName { get; set; }
    }

    public class DeleteAccessKeyResponse : AmazonWebServiceResponse { }

    public class DeleteUserRequest : AmazonWebServiceRequest
    {
        public DeleteUserRequest() { }
        public DeleteUserRequest(string userName) { UserName = userName; }
        public string UserName { get; set; }
    }

    public class DeleteUserResponse : AmazonWebServiceResponse { }

    public class CreateUserRequest : AmazonWebServiceRequest
    {
        public string UserName { get; set; }
    }

    public class CreateUserResponse : AmazonWebServiceResponse { }

    public class AddUserToGroupRequest : AmazonWebServiceRequest
    {
        public string UserName { get; set; }
        public string GroupName { get; set; }
    }

    public class AddUserToGroupResponse : AmazonWebServiceResponse { }

    public class CreateAccessKeyRequest : AmazonWebServiceRequest
    {
        public string UserName { get; set; }
    }

    public class CreateAccessKeyResponse : AmazonWebServiceResponse
    {
        public AccessKey AccessKey { get; set; }
    }
}

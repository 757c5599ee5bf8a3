// Stand-in for AWSSDK.CognitoIdentityProvider (Amazon Cognito user pools client; not served here).
// AWS can't be reached from here: every call fails with AmazonCognitoIdentityProviderException.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider
{
    public class AmazonCognitoIdentityProviderException : AmazonServiceException
    {
        public AmazonCognitoIdentityProviderException(string message) : base(message) { }
    }

    /// <summary>
    /// Only one value is defined here, while the SDK type also names other auth flows.
    /// </summary>
    public class AuthFlowType : ConstantClass
    {
        public static readonly AuthFlowType USER_PASSWORD_AUTH = new AuthFlowType("USER_PASSWORD_AUTH");
        public AuthFlowType(string value) : base(value) { }
    }

    /// <summary>
    /// Only SUPPRESS is defined here, while the SDK type also has RESEND.
    /// </summary>
    public class MessageActionType : ConstantClass
    {
        public static readonly MessageActionType SUPPRESS = new MessageActionType("SUPPRESS");
        public MessageActionType(string value) : base(value) { }
    }

    public class AmazonCognitoIdentityProviderClient : IDisposable
    {
        /// <summary>
        /// The constructors ignore region and credentials and hold nothing; the SDK client signs
        /// and routes its requests with them.
        /// </summary>
        public AmazonCognitoIdentityProviderClient(RegionEndpoint region) { }
        public AmazonCognitoIdentityProviderClient(AWSCredentials credentials, RegionEndpoint region) { }
        public AmazonCognitoIdentityProviderClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region) { }

        /// <summary>
        /// Every request method hands back a task already faulted with this exception, so the
        /// failure surfaces on await and no response object is ever built, where the SDK client
        /// would call the user pool.
        /// </summary>
        static Task<T> Unreachable<T>() => Task.FromException<T>(new AmazonCognitoIdentityProviderException("Amazon Cognito can't be reached from here."));

        public Task<InitiateAuthResponse> InitiateAuthAsync(InitiateAuthRequest request, CancellationToken cancellationToken = default) => Unreachable<InitiateAuthResponse>();
        public Task<GetUserResponse> GetUserAsync(GetUserRequest request, CancellationToken cancellationToken = default) => Unreachable<GetUserResponse>();
        public Task<AdminGetUserResponse> AdminGetUserAsync(AdminGetUserRequest request, CancellationToken cancellationToken = default) => Unreachable<AdminGetUserResponse>();
        public Task<AdminResetUserPasswordResponse> AdminResetUserPasswordAsync(AdminResetUserPasswordRequest request, CancellationToken cancellationToken = default) => Unreachable<AdminResetUserPasswordResponse>();
        public Task<AdminUpdateUserAttributesResponse> AdminUpdateUserAttributesAsync(AdminUpdateUserAttributesRequest request, CancellationToken cancellationToken = default) => Unreachable<AdminUpdateUserAttributesResponse>();
        public Task<AdminCreateUserResponse> AdminCreateUserAsync(AdminCreateUserRequest request, CancellationToken cancellationToken = default) => Unreachable<AdminCreateUserResponse>();
        public Task<ListUsersResponse> ListUsersAsync(ListUsersRequest request, CancellationToken cancellationToken = default) => Unreachable<ListUsersResponse>();

        public void Dispose() { }
    }
}

namespace Amazon.CognitoIdentityProvider.Model
{
    public class AttributeType
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class UserType
    {
        public string Username { get; set; }
        public List<AttributeType> Attributes { get; set; } = new List<AttributeType>();
        public bool Enabled { get; set; }
    }

    public class AuthenticationResultType
    {
        public string AccessToken { get; set; }
        public string IdToken { get; set; }
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }
        public int ExpiresIn { get; set; }
    }

    public class InitiateAuthRequest : AmazonWebServiceRequest
    {
        public AuthFlowType AuthFlow { get; set; }
        public string ClientId { get; set; }
        public Dictionary<string, string> AuthParameters { get; set; } = new Dictionary<string, string>();
    }

    public class InitiateAuthResponse : AmazonWebServiceResponse
    {
        public AuthenticationResultType AuthenticationResult { get; set; }
    }

    public class GetUserRequest : AmazonWebServiceRequest
    {
        public string AccessToken { get; set; }
    }

    public class GetUserResponse : AmazonWebServiceResponse
    {
        public string Username { get; set; }
        public List<AttributeType> UserAttributes { get; set; } = new List<AttributeType>();
    }

    public class AdminGetUserRequest : AmazonWebServiceRequest
    {
        public string UserPoolId { get; set; }
        public string Username { get; set; }
    }

    public class AdminGetUserResponse : AmazonWebServiceResponse
    {
        public string Username { get; set; }
        public bool Enabled { get; set; }
        public List<AttributeType> UserAttributes { get; set; } = new List<AttributeType>();
    }

    public class AdminResetUserPasswordRequest : AmazonWebServiceRequest
    {
        public string UserPoolId { get; set; }
        public string Username { get; set; }
    }

    public class AdminResetUserPasswordResponse : AmazonWebServiceResponse { }

    public class AdminUpdateUserAttributesRequest : AmazonWebServiceRequest
    {
        public string UserPoolId { get; set; }
        public string Username { get; set; }
        public List<AttributeType> UserAttributes { get; set; } = new List<AttributeType>();
    }

    public class AdminUpdateUserAttributesResponse : AmazonWebServiceResponse { }

    public class AdminCreateUserRequest : AmazonWebServiceRequest
    {
        public string UserPoolId { get; set; }
        public string Username { get; set; }
        public MessageActionType MessageAction { get; set; }
        public List<AttributeType> UserAttributes { get; set; } = new List<AttributeType>();
    }

    public class AdminCreateUserResponse : AmazonWebServiceResponse
    {
        public UserType User { get; set; }
    }

    public class ListUsersRequest : AmazonWebServiceRequest
    {
        public string UserPoolId { get; set; }
        public List<string> AttributesToGet { get; set; }
        public string Filter { get; set; }
        public int Limit { get; set; }
        public string PaginationToken { get; set; }
    }

    public class ListUsersResponse : AmazonWebServiceResponse
    {
        public List<UserType> Users { get; set; } = new List<UserType>();
        public string PaginationToken { get; set; }
    }
}

namespace Amazon.CognitoIdentityProvider { internal static class __NsMarker { } }
namespace Amazon.CognitoIdentityProvider.Model { internal static class __NsMarker { } }

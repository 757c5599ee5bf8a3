namespace Amazon.CognitoIdentity { internal static class __NsMarker { } }
namespace Amazon.CognitoIdentity.Model { internal static class __NsMarker { } }

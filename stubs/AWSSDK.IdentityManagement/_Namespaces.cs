namespace Amazon.IdentityManagement { internal static class __NsMarker { } }
namespace Amazon.IdentityManagement.Model { internal static class __NsMarker { } }

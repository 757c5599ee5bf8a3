namespace Amazon.Lambda { internal static class __NsMarker { } }
namespace Amazon.Lambda.Model { internal static class __NsMarker { } }

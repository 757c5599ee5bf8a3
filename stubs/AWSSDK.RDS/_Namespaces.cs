namespace Amazon.RDS { internal static class __NsMarker { } }
namespace Amazon.RDS.Model { internal static class __NsMarker { } }
namespace Amazon.RDS.Util { internal static class __NsMarker { } }

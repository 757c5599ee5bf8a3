namespace Amazon.CloudWatchEvents { internal static class __NsMarker { } }
namespace Amazon.CloudWatchEvents.Model { internal static class __NsMarker { } }

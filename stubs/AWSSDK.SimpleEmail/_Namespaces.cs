namespace Amazon.SimpleEmail { internal static class __NsMarker { } }
namespace Amazon.SimpleEmail.Model { internal static class __NsMarker { } }

namespace Amazon.SecretsManager { internal static class __NsMarker { } }
namespace Amazon.SecretsManager.Model { internal static class __NsMarker { } }

namespace Newtonsoft.Json.Schema { internal static class __NsMarker { } }
namespace Newtonsoft.Json.Schema.Generation { internal static class __NsMarker { } }

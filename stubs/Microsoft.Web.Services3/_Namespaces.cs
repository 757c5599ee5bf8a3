namespace Microsoft.Web.Services3 { internal static class __NsMarker { } }
namespace Microsoft.Web.Services3.Addressing { internal static class __NsMarker { } }
namespace Microsoft.Web.Services3.Design { internal static class __NsMarker { } }
namespace Microsoft.Web.Services3.Security { internal static class __NsMarker { } }
namespace Microsoft.Web.Services3.Security.Tokens { internal static class __NsMarker { } }

namespace Octokit.GraphQL { internal static class __NsMarker { } }
namespace Octokit.GraphQL.Core { internal static class __NsMarker { } }
namespace Octokit.GraphQL.Model { internal static class __NsMarker { } }

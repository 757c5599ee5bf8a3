/*
 * GitHub REST API path segments, each held in a Common attribute. Trees, blobs, refs and commits
 * sit under the git/ prefix.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Github;

public enum GithubEndpoint
{
    [Common(@"contents")]  contents  = 0,
    [Common(@"git/trees")] trees     = 1,
    [Common(@"git/blobs")] blobs     = 2,
    [Common(@"git/refs/heads")] refs = 3,
    [Common(@"git/commits")] commits = 4,
    [Common(@"uploads")]   uploads   = 5
}

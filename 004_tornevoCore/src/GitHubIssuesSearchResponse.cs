/*
 * Holds a GitHub issue search reply: total count, incomplete flag and returned issues.
 */
using Octokit;
using Issue = Octokit.Issue;

namespace tornevo.Core;
public class GitHubIssuesSearchResponse
{
    public int TotalCount { get; set; }

    public bool IncompleteResults { get; set; }

    public Issue[] Items { get; set; }
}

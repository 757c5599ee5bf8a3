using Octokit;
using Issue = Octokit.Issue;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.ORM.Github;

/// <summary>
/// Service for fetching and caching development issues from GitHub
/// </summary>
public class DevIssuesService {
    /// <summary>
    /// Static settings read by CreateFromConfig and IsConfigured; they must be set before the
    /// service is created.
    /// </summary>
    public static class Config {
        public static bool ShowDevelopmentIssues { get; set; } = false;
        public static string RepoOwner { get; set; } = "";
        public static string RepoName { get; set; } = "";
        public static string[] IssueLabels { get; set; } = { "dev-ui-issue" };
        public static string GitHubToken { get; set; } = "";
    }

    private readonly string _repoOwner;
    private readonly string _repoName;
    private readonly string[] _targetLabels;
    private readonly GitHubOctokit.GithubIssuesMapperOctokit _mapper;

    /// <summary>
    /// The cache is per instance, so separate instances fetch independently.
    /// </summary>
    private List<Issue> _cachedIssues;
    private DateTime _lastFetch = DateTime.MinValue;
    private readonly TimeSpan _cacheLifetime = TimeSpan.FromMinutes(10); // Cache for 10 minutes

    public DevIssuesService(string repoOwner, string repoName, string[] targetLabels, string githubToken) {
        _repoOwner = repoOwner;
        _repoName = repoName;
        _targetLabels = targetLabels;
        
        _mapper = new GitHubOctokit.GithubIssuesMapperOctokit(githubToken, repoOwner, repoName);
        _cachedIssues = [];
    }
    
    public DevIssuesService(string repoOwner, string repoName, string[] targetLabels, RequestAuthorizationPassword credentials) {
        _repoOwner = repoOwner;
        _repoName = repoName;
        _targetLabels = targetLabels;
        
        _mapper = new GitHubOctokit.GithubIssuesMapperOctokit(repoOwner, repoName, credentials);
        _cachedIssues = [];
    }

    /// <summary>
    /// Fetches all open issues with target labels
    /// Uses caching to avoid excessive API calls
    /// </summary>
    public async Task<Result<List<Issue>>> FetchAllDevIssuesAsync() {
        Result<List<Issue>> result = new();

        try {
            // Check cache first
            if (_cachedIssues.Any() && DateTime.Now - _lastFetch < _cacheLifetime) {
                result.Object = _cachedIssues;
                return result;
            }

            // Global repository data is loaded first; GetAllOpenIssuesAsync relies on the labels
            // it fills.
            var initResult = await _mapper.GetGlobalData();
            if (!initResult.Finished) {
                // On failure the cache and fetch time stay unchanged, so earlier issues remain
                // available for the next call.
                result.MergeItems(initResult);
                return result;
            }
            var allIssuesResult = await GetAllOpenIssuesAsync();
            if (!allIssuesResult.Finished) {
                result.MergeItems(allIssuesResult);
                return result;
            }

            // Filter by labels and form identifier
            var devIssues = FilterDevelopmentIssues(allIssuesResult.Object);

            // Update cache
            _cachedIssues = devIssues;
            // Local time is used both here and in the age check, so both sides compare the same
            // clock.
            _lastFetch = DateTime.Now;

            result.Object = devIssues;
            Log.WriteLineDebug($"DevIssuesService: Fetched {devIssues.Count} development issues");

        } catch (Exception ex) {
            result.AddException(ex);
        }

        return result;
    }

    /// <summary>
    /// Fetches open issues with the target labels
    /// </summary>
    private async Task<Result<List<Issue>>> GetAllOpenIssuesAsync() {
        Result<List<Issue>> result = new();

        try {
            // Get open issues with the target labels
            if (_mapper.Labels?.Any() == true) { // Check if labels exist in repository
                var allIssues = await _mapper.ListIssuesByLabels(_targetLabels, ItemStateFilter.Open);
                if (result.Check(allIssues).HasErrors) return result;

                // Remove duplicates
                result.Object = allIssues.Object.Distinct().ToList();
            }
            else {
                result.Object = new List<Issue>();
                Log.WriteLineDebug("DevIssuesService: No milestones found, cannot fetch issues");
            }
        }
        catch (Exception ex) {
            result.AddException(ex);
        }

        return result;
    }

    /// <summary>
    /// Filters issues based on development labels and form identifier
    /// </summary>
    private List<Issue> FilterDevelopmentIssues(IEnumerable<Issue> allIssues) {
        return allIssues.Where(issue =>
            // Check for development labels
            issue.Labels?.Any(label => _targetLabels.ContainsNoCase(label.Name)) == true &&
            // Must have a form identifier for filtering
            !string.IsNullOrEmpty(issue.GetFormIdentifier())
        ).ToList();
    }

    /// <summary>
    /// Gets issues filtered by form context and priority
    /// </summary>
    public async Task<Result<List<Issue>>> GetIssuesForFormAsync(string formName) {
        var result = new Result<List<Issue>>();

        var allIssuesResult = await FetchAllDevIssuesAsync();
        if (!allIssuesResult.Finished) {
            result.MergeItems(allIssuesResult);
            return result;
        }

        // Filter by form name and sort by priority (High first, then Medium) then by issue number
        var formIssues = allIssuesResult.Object
            .Where(issue => issue.IsRelatedToForm(formName))
            .OrderByDescending(issue => issue.GetDevelopmentPriority() == "High")
            .ThenByDescending(issue => issue.GetDevelopmentPriority() == "Medium")
            .ThenBy(issue => issue.Number)
            .ToList();

        result.Object = formIssues;
        return result;
    }

    /// <summary>
    /// Creates a configured DevIssuesService instance using application settings
    /// </summary>
    public static DevIssuesService CreateFromConfig() {
        // Returns null rather than throwing when unconfigured or when construction fails, so
        // callers must check for null.
        if (!IsConfigured()) return null;

        try {
            return new DevIssuesService(
                repoOwner: Config.RepoOwner,
                repoName: Config.RepoName,
                targetLabels: Config.IssueLabels,
                githubToken: Config.GitHubToken
            );
        } catch (Exception ex) {
            Log.Exc(ex);
            return null;
        }
    }

    /// <summary>
    /// Refreshes the cached issues without filtering
    /// </summary>
    public async Task<Result> RefreshCacheAsync() {
        // Clearing the time alone does not force a fetch while the cache is empty; a non-empty
        // cache is always refetched.
        _lastFetch = DateTime.MinValue; // Force refresh
        var refreshResult = await FetchAllDevIssuesAsync();
        
        var result = new Result();
        if (!refreshResult.Finished) {
            result.MergeItems(refreshResult);
        }
        
        return result;
    }

    /// <summary>
    /// Gets the count of cached issues
    /// </summary>
    public int GetCachedIssuesCount() => _cachedIssues?.Count ?? 0;

    /// <summary>
    /// Checks if the service is properly configured
    /// </summary>
    public static bool IsConfigured() {
        return Config.ShowDevelopmentIssues &&
               Configuration.DevIssuesEnabled &&
               !string.IsNullOrEmpty(Config.RepoOwner) &&
               !string.IsNullOrEmpty(Config.RepoName) &&
               Config.IssueLabels.Any();
    }

    /// <summary>
    /// Gets target repository information
    /// </summary>
    public string RepoOwner => _repoOwner;
    public string RepoName => _repoName;
    public string[] TargetLabels => _targetLabels;
}

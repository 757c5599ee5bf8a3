/*
 * Abstract base for GitHub mappers. It stores the API base URL, shared request details and an
 * optional branch, then runs the subclass's GetGlobalData synchronously inside the constructor and
 * keeps its outcome in Result. GetUrl builds endpoint URLs from these stored parts.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static tornevo.Core.API.Utils.TextUtils;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Github
{
    public abstract class GithubMapper : JsonMapper
    {
        private static char github_path_separator = '/';
        protected abstract Task<Result> GetGlobalData();
        private string api_url = "https://api.github.com/repos";
        private string usercontent_url = "https://raw.githubusercontent.com";
        protected string base_url = null;
        protected string base_usercontent_url = null;
        protected RequestDetails common_req = null;

        /// <summary>
        /// Fields are assigned before GetGlobalData runs because the override reads them. The
        /// override runs before the derived constructor body, and the constructor blocks until it
        /// completes.
        /// </summary>
        public GithubMapper(string baseurl, RequestDetails common_req)
        {
            this.common_req = common_req;
            base_url = baseurl;
            Result = Task.Run(async () => await GetGlobalData()).Result;
        }

        /// <summary>
        /// base_url becomes the repos API path for owner and name, and base_usercontent_url the
        /// raw-content path. Branch is set before the load so it is visible during GetGlobalData.
        /// </summary>
        public GithubMapper(string repoOwner, string repoName, string branch, RequestDetails common_req)
        {
            this.common_req = common_req;
            base_usercontent_url = $"{usercontent_url}/{repoOwner}/{repoName}";
            base_url = $"{api_url}/{repoOwner}/{repoName}";
            this.branch = branch;
            Result = Task.Run(() => GetGlobalData()).Result;
        }

        /// <summary>
        /// Joins repository path segments with '/'.
        /// </summary>
        public string CombineGithubPath(IEnumerable<string> repo_segments) => repo_segments.ToText(github_path_separator);

        private string branch;
        /// <summary>
        /// Path segments are joined with '/' and query parts with '&amp;', and the two are then
        /// joined with '?'. With branch "main", the refs endpoint appends "main" as a path segment,
        /// trees gets no branch, and every other endpoint gets "ref=main". recursively adds
        /// "recursive=1".
        /// </summary>
        internal string GetUrl(GithubEndpoint endpoint, string folderPath = null, bool recursively = false)
        {
            var endpoint_name = endpoint.GetEnumAttrCommon().Description;
            List<string> segments = new List<string> { base_url, endpoint_name, folderPath };
            List<string> para = new List<string> { recursively ? "recursive=1" : null };
            if (branch != null)
            {
                if (endpoint == GithubEndpoint.refs)
                    segments.Add(branch);
                else if (endpoint != GithubEndpoint.trees)
                    para.Add("ref=" + branch);
            }

            return new[] { segments.ToText("/"), para.ToText("&") }.ToText("?");
        }
    }
}

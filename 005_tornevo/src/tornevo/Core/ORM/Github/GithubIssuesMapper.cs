/*
 * Loads a repository's labels and open milestones from the GitHub REST API when the mapper is
 * constructed, keeps them in memory, and uses them to list, fetch and create issues. The base
 * constructor calls GetGlobalData, which fills Labels and then Milestones, but only those still
 * null. It merges every sub-result into the returned Result and stops at the first load that does
 * not finish. ListIssues needs Milestones and CreateIssue needs Labels, so both depend on that
 * load having completed. Each request is built from common_req and parsed by Json with this mapper
 * passed along.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API;


namespace tornevo.Core.ORM.Github
{
    public class GithubIssuesMapper : GithubMapper
    {
        /// <summary>
        /// Cached repository labels; null means not loaded yet, and CreateIssue resolves label
        /// names against this list.
        /// </summary>
        public List<Label> Labels { get; set; }
        /// <summary>
        /// Cached open milestones, read by ListIssues to turn a version name into a milestone
        /// number.
        /// </summary>
        public List<Milestone> Milestones { get; set; }
        /// <summary>
        /// Set to an empty list by GetGlobalData when null; nothing shown here adds users to it.
        /// </summary>
        public List<User> Users { get; set; }

        public GithubIssuesMapper(string base_url, RequestDetails common_req)
            : base(base_url, common_req) { }

        /// <summary>
        /// Order matters: if labels fail to finish, milestones are not requested and both later
        /// caches stay as they were. Calling this again only retries the parts still null.
        /// </summary>
        protected override async Task<Result> GetGlobalData()
        {
            Result result = new Result();

            if (Labels == null)
            {
                var r = await ListLabels();
                result.MergeItems(r);
                if (!r.Finished)
                    return result;
                Labels = r.Object.ToList();
            }

            if (Milestones == null)
            {
                var r = await ListMilestones();
                result.MergeItems(r);
                if (!r.Finished)
                    return result;
                Milestones = r.Object.ToList();
            }

            // Users needs no request and is only initialised so it is never null after a full
            // load.
            if (Users == null)
                Users = new List<User>();

            return result;
        }

        /// <summary>
        /// Sends a single request with no paging parameters, so the result holds only what one
        /// response returns. The endpoint name is appended to base_url with no separator added.
        /// </summary>
        internal async Task<Result<IEnumerable<Label>>> ListLabels()
        {
            var r = new Result<IEnumerable<Label>>();
            var url = base_url + "labels";
            var req = common_req.GetNew(url, HttpMethods.GET);
            var result = await Json.ORMListObject<Label, GithubIssuesMapper>(req, this);
            r.MergeItems(result);
            r.Object = result.Object;
            return r;
        }

        /// <summary>
        /// Requests open milestones 50 per page from page 1 until an empty page comes back. For
        /// example, 120 milestones give pages of 50, 50 and 20, and then an empty page 4: four
        /// requests and 120 items.
        /// </summary>
        internal async Task<Result<List<Milestone>>> ListMilestones()
        {
            var r = new Result<List<Milestone>>();
            r.Object = new List<Milestone>();
            var page = 1;
            while (true)
            {
                var url = base_url + "milestones";
                // page++ sends the current page number and advances it for the next loop pass.
                var par = new Dict { { "page", page++ }, { "per_page", "50" }, { "state", "open" } };
                var req = common_req.GetNew<Issue>(url, HttpMethods.GET, parameters: par);
                var result = await Json.ORMListObject<Milestone, GithubIssuesMapper>(req, this);
                r.MergeItems(result);
                // Checked on the merged result, so a failure on any page ends the loop and keeps
                // the pages already collected.
                if (!r.Finished)
                    break;
                if (result.Object.Count() == 0)
                    break;
                r.Object.AddRange(result.Object);
            }
            return r;
        }


        // path: issues
        public async Task<Result<IEnumerable<Issue>>> ListIssues(string version_name)
        {
            var r = new Result<IEnumerable<Issue>>();
            // Matches the version name exactly against cached open milestones, taking the first
            // match; a closed milestone is never found here.
            var milestone = Milestones.FirstOrDefault(x => x.Title == version_name);
            if (milestone == null)
            {
                r.AddError($"Cannot find an open milestone with the name {version_name}");
                return r;
            }
            var url = base_url + "issues";
            // state=all returns both open and closed issues of the milestone; only one page of up
            // to 50 is requested.
            var par = new Dict { { "milestone", milestone.Number }, { "state", "all" }, { "per_page", "50" } };
            var req = common_req.GetNew<Issue>(url, HttpMethods.GET, parameters: par);
            var result = await Json.ORMListObject<Issue, GithubIssuesMapper>(req, this);
            r.MergeItems(result);
            r.Object = result.Object;
            return r;
        }

        // path: issues
        public Result<Issue> GetIssue(int number)
        {
            var r = new Result<Issue>();
            var url = base_url + "issues/" + number.ToString();
            var req = common_req.GetNew<Issue>(url, HttpMethods.GET);
            var result = Json.ORMObject<Issue, GithubIssuesMapper>(req, this);
            r.MergeItems(result);
            r.Object = result.Object;
            return r;
        }
        /// <summary>
        /// Ignores base_url and posts to an absolute issues URL built from the owner and repository
        /// name. The title carries the local time to the minute, and the parser's result is
        /// returned as is.
        /// </summary>
        public Result<Issue> CreateIssueWithDebugPackage(string markdownContent, string repoOwner, string repoName)
        {
            string issueTitle = $"Debug Package Issue - {DateTime.Now.ToString("yyyy-MM-dd HH:mm")}";

            // Use 'BodyRaw' for markdown content
            var newIssue = new Issue
            {
                Title = issueTitle,
                BodyRaw = markdownContent
            };

            // Prepare the request for issue creation
            var req = common_req.GetNew<Issue>(
                $"https://api.github.com/repos/{repoOwner}/{repoName}/issues",
                HttpMethods.POST,
                newIssue // Pass the issue directly
            );

            // Execute the request and parse the response
            var response = Json.ORMObject<Issue, GithubIssuesMapper>(req, this);
            return response;
        }



        /// <summary>
        /// Requested label names are kept only if they match a cached Label by Name, so unknown
        /// names are dropped and a null list gives no labels. The request is built with GetNewAPI
        /// and passes the issue as obj.
        /// </summary>
        public Result<Issue> CreateIssue(string title, string body, List<string> labels = null)
        {
            var r = new Result<Issue>();

            // Construct the API endpoint for creating issues
            var url = base_url + "issues";

            // Get labels as Label objects
            var labelObjects = Labels.Where(Label => labels != null && labels.Contains(Label.Name)).ToList();

            // Create an Issue object with the specified title, body, and labels
            var newIssue = new Issue
            {
                Title = title,
                BodyRaw = body, // Use 'BodyRaw' for the markdown content
                Labels = labelObjects //  Labels as objects
            };

            // Prepare the request for issue creation
            var req = common_req.GetNewAPI<Issue>(url, HttpMethods.POST, obj: newIssue);

            // Execute the request and parse the response into an Issue object
            var result = Json.ORMObject<Issue, GithubIssuesMapper>(req, this);
            r.MergeItems(result);
            r.Object = result.Object;
            return r;
        }
    }
}

/*
 * Fetches issue-tracker data over HTTP and maps the JSON into Label, Milestone and Issue objects.
 * The constructor stores the base URL and the shared request details, then loads labels and open
 * milestones at once through GetGlobalData and keeps the combined outcome in Result. Each list
 * method appends a path to base_url, derives a request with common_req.GetNew and passes this
 * mapper to ORMListObject or ORMObject, so the objects it creates keep a reference back to it.
 * ListIssues needs Milestones to be loaded already, because it turns a milestone title into its
 * number.
 */
using tornevo.Core.API;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Github;

namespace tornevo.Core.ORM
{
    public class GithubIssuesMapper : JsonMapper
    {
        public List<Label> Labels { get; set; }
        public List<Milestone> Milestones { get; set; }
        public List<User> Users { get; set; }
        /// <summary>
        /// Paths such as "labels" are appended with no separator, so this value must end with a
        /// slash for the URLs to form separate path segments.
        /// </summary>
        string base_url = null;
        RequestDetails common_req = null;

        public GithubIssuesMapper(string base_url, RequestDetails common_req)
        {
            this.common_req = common_req;
            this.base_url = base_url;
            // This runs inside the constructor, so Result already holds any failure from the label
            // or milestone fetch before a caller uses the mapper.
            Result = GetGlobalData();
        }

        private Result GetGlobalData()
        {
            var ret = new Result();

            // Each list is fetched only while it is still null. If a fetch does not finish, the
            // method returns early with that fetch's messages merged in, and that list and every
            // later one stay null.
            if (Labels == null)
            {
                var r1 = ListLabels();
                ret.MergeItems(r1);
                if (!r1.Finished) return ret;
                Labels = r1.Object.ToList();
            }
            if (Milestones == null)
            {
                var r2 = ListMilestones();
                ret.MergeItems(r2);
                if (!r2.Finished) return ret;
                Milestones = r2.Object.ToList();
            }
            if (Users == null)
            {
                // Users is not fetched from the server here; it just starts as an empty list.
                Users = new List<User>();
            }
            return ret;
        }

        internal Result<IEnumerable<Label>> ListLabels()
        {
            var ret = new Result<IEnumerable<Label>>();

            var url = $"{base_url}labels";
            var _req = common_req.GetNew(url, HttpMethods.GET, null);
            var reqJ = _req.ORMListObject<Label, GithubIssuesMapper>(this);

            ret.MergeItems(reqJ);
            ret.Object = reqJ.Object;
            return ret;
        }

        internal Result<IEnumerable<Milestone>> ListMilestones()
        {
            var ret = new Result<IEnumerable<Milestone>>();

            var url = $"{base_url}milestones";
            // Asks for up to 100 milestones per page, and only open ones, so a closed milestone's
            // title is never found by ListIssues.
            var p = new Dict {
                { "per_page", "100" },
                { "state", "open" }
            };
            var _req = common_req.GetNew(url, HttpMethods.GET, p);
            var reqJ = _req.ORMListObject<Milestone, GithubIssuesMapper>(this);

            ret.MergeItems(reqJ);
            ret.Object = reqJ.Object;
            return ret;
        }

        internal Result<IEnumerable<Issue>> ListIssues(string version_name)
        {
            var ret = new Result<IEnumerable<Issue>>();

            // The title match is exact and case-sensitive, and it runs against the Milestones
            // loaded in the constructor.
            var version = Milestones.FirstOrDefault(x => x.Title == version_name);
            if (version == null)
            {
                ret.AddError($"Cannot find an open milestone with the name {version_name}");
                return ret;
            }

            var url = $"{base_url}issues";
            // The filter uses the milestone's number, not its title, and "all" also brings back
            // closed issues.
            var p = new Dict {
                { "milestone", version.Number },
                { "state", "all" },
                { "per_page", "50" },
            };
            var _req = common_req.GetNew(url, HttpMethods.GET, p);
            var reqJ = _req.ORMListObject<Issue, GithubIssuesMapper>(this);

            ret.MergeItems(reqJ);
            ret.Object = reqJ.Object;
            return ret;
        }

        internal Result<Issue> GetIssue(int number)
        {
            var ret = new Result<Issue>();
            // For example, number 42 requests base_url followed by "issues/42".
            var url = $"{base_url}issues/{number}";
            var _req = common_req.GetNew(url, HttpMethods.GET, null);
            var reqJ = _req.ORMObject<Issue, GithubIssuesMapper>(this);

            ret.MergeItems(reqJ);
            ret.Object = reqJ.Object;
            return ret;
        }
    }

}

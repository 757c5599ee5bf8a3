/*
 * Builds HTML release notes for a version from issues fetched through a static GithubIssuesMapper.
 * Setup must run first, because every other member uses the mapper it creates. PrintVersionIssues
 * fetches the issues of all given versions and writes open-issue counts per version and assignee
 * to open_issues.html. It then saves version_issues-<version>.html in the app temp directory,
 * holding a download link, a customer notification table, a linked title list and the body of each
 * issue of the current version.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.Caching;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Github;
using tornevo.Core.ORM.Model;
using tornevo.Core.Utils;
using tornevo.Core.Utils.Markdown;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace tornevo.Core.API
{
    public class Issues : APIClass
    {
        static Core.ORM.Github.GithubIssuesMapper mapper;
        public static void Setup(string base_url, Core.WebRequests.RequestAuthorization cred = null, Core.WebRequests.RequestHeader header = null)
        {
            header = header ?? new WebRequests.RequestHeader() { };
            // An Accept header set by the caller is kept; otherwise the GitHub HTML media type is
            // requested, which provides the rendered bodies read later as BodyHtml.
            header.Accept = header.Accept ?? "application/vnd.github.html";

            mapper = new Core.ORM.Github.GithubIssuesMapper(base_url, new WebRequests.RequestDetails(null, HttpMethods.GET, null, cred, header));

        }
        internal static Result<Issue> Get(int number)
        {

            return mapper.GetIssue(number); ;


        }

        public static List<Milestone> GetMilestones()
        {
            return mapper.Milestones;
        }


        public static async Task<Result<string>> PrintVersionIssues(string curversion, string[] allversions)
        {
            Result<string> result = new Result<string>();
            // A failed mapper result is returned as is, before any request or file write.
            if (!mapper.Result.Finished)
            {
                result.MergeItems(mapper.Result);

                return result;

            }
            var _version_issues = await GetVersionIssues(allversions);

            // Sorting on the negated flag puts issues with a label containing 'FIXED' first, since
            // false sorts before true. OrderBy is stable, so each group keeps its fetched order.
            var version_issues = OrderByLabel(_version_issues, "FIXED").ToList();
            var notify_client = version_issues.Where(x => x?.CustomerIds != null).ToList();


            var sb3 = new StringBuilder();
            sb3.AppendLine("Version | User | Number of Open Issues");
            sb3.AppendLine("----- | ---- | ----");
            // Each row counts the open issues for one milestone title and assignee, e.g.
            // '<version> | <assignee> | 3', sorted by version then assignee.
            foreach (var byuser in version_issues.Where(p => p.State == issue_state.open).GroupBy(x =>
            new { Version = x.Milestone.Title, Assignee = x.Assignee.Name })
                .OrderBy(p => p.Key.Version).ThenBy(p => p.Key.Assignee).ToList())
            {

                string[] items = [
                    byuser.Key.Version,
                    byuser.Key.Assignee,
                    byuser.Count().ToString(),
                ];

                sb3.AppendLine(string.Join(" | ", items));
            }

            var sb_intro = new StringBuilder();
            string setuplink = S3PathHelper.GetObjectURL("files.i-spirit.gr", "setup", "i-spirit-setup_" + curversion + ".exe");
            string newversion = "new i-spirit version " + curversion;
            sb_intro.AppendLine($"<b>{newversion}</b>");
            sb_intro.AppendLine("<br>");
            sb_intro.AppendLine(setuplink);
            sb_intro.AppendLine("<br>");
            sb_intro.AppendLine("<br>");

            var html_intro = WrapHtml(Markdown.ToHtml(sb_intro.ToString()));
            var html_openissues = WrapHtml(Markdown.ToHtml(sb3.ToString()));

            // The open-issue table goes to its own file and is not part of the returned page.
            System.IO.File.WriteAllText(Path.Combine(Configuration.app_temp_dir, "open_issues.html"), html_openissues);


            var sb2 = new StringBuilder();
            sb2.AppendLine(Resource1.Issues_ClientNotify + " | " + Resource1.Issues_IssueNumber + " | " + Resource1.Issues_Version);
            sb2.AppendLine("----- | ---- | ----");
            foreach (var nc in notify_client)
            {
                // Issue numbers link to the 'issueN' anchors written in the details loop below, so
                // both formats must stay in step.
                sb2.AppendLine(string.Join("<br>", nc.CustomerIds) + " | " + string.Format("<a href='#issue{0}'>{0}</a>", nc.Number) + " | " + nc.Milestone.Title);
            }

            var html_notify = Markdown.ToHtml(sb2.ToString());

            var sb = new StringBuilder();

            StringBuilder sb_titles_only = new StringBuilder();
            sb_titles_only.Append("<h2>" + string.Format(Resource1.Issues_IssuesListOfVersion, curversion) + "</h2>");

            sb.AppendLine("<div id='issues_details'>");
            sb_titles_only.AppendLine("<ul class='uldotless'>");
            var i = 1;
            sb.AppendLine();
            // Only issues whose milestone title equals curversion get a title and body, though the
            // tables above cover every fetched version.
            foreach (var issue in version_issues.Where(x => x.Milestone.Title == curversion).ToList())
            {
                sb.AppendLine();
                // Only labels starting with 'suggestion' or 'bug' are shown. i numbers titles from
                // 1, e.g. '1) <title> [#42] [<label>]'.
                var labels_to_show = issue.Labels.Where(x => x.Name.StartsWith("suggestion") || x.Name.StartsWith("bug")).ToList();
                var labels = labels_to_show.Select(x => string.Format("<font class='label_{0}'>[{1}]</font>", x.Category, x.FriendlyName)).ToList();

                var title = string.Format("{0}) {1} [#{2}] {3}", i++, issue.Title, issue.Number, string.Join(" ", labels));

                sb_titles_only.AppendLine(string.Format("<li><a href='#issue{0}'>" + title + "</a></li>", issue.Number));
                sb.AppendLine(string.Format("<a name='issue{0}'><h1>" + title + "</h1></a>", issue.Number));
                sb.AppendLine();

                // A rendered body is preferred, with its images embedded first; otherwise the raw
                // Body is converted from Markdown, with null treated as empty.
                if (issue.BodyHtml != null)
                {
                    ReplaceWithEmbeddedImages(issue);
                    sb.AppendLine(issue.BodyHtml);
                }
                else
                {
                    var html = Markdown.ToHtml(issue.Body ?? "");
                    sb.AppendLine(html);
                }
            }

            sb_titles_only.AppendLine("</ul>");
            sb.AppendLine("</div>");
            sb_titles_only.AppendLine();

            var html_version_issues = html_intro + WrapHtml(html_notify + Markdown.ToHtml(sb_titles_only.ToString()) + "<hr>" + Markdown.ToHtml(sb.ToString()));

            var filename = Path.Combine(Configuration.app_temp_dir, "version_issues-" + curversion + ".html");
            System.IO.File.WriteAllText(filename, html_version_issues);

            // Prints the object URL for this file name under release-notes; the method itself
            // writes only the local file, whose path it returns.
            Console.Out.WriteLine(S3PathHelper.GetObjectURL("files.i-spirit.gr", "release-notes", "version_issues-" + curversion + ".html"));

            result.Object = filename;

            return result;
        }

        /// <summary>
        /// Changes the issue in place; if embedding fails, the existing BodyHtml is kept.
        /// </summary>
        private static Issue ReplaceWithEmbeddedImages(Issue x)
        {
            var imgres = Core.API.Utils.HTMLUtils.ReplaceWithEmbeddedImages(x.BodyHtml);
            if (imgres.Finished)
                x.BodyHtml = imgres.Object;
            return x;
        }

        private static string WrapHtml(string text)
        {
            return Markdown.HtmlHeaderCss() + HTMLUtils.WrapInDiv(text, null, MdOptions.Default.DefaultClass);
        }

        static IEnumerable<Issue> FilterByLabel(IEnumerable<Issue> issues, string label)
        {
            return issues.Where(p => HasLabel(p, label));
        }
        static IEnumerable<Issue> OrderByLabel(IEnumerable<Issue> issues, string label)
        {
            return issues.OrderBy(p => !HasLabel(p, label));
        }
        /// <summary>
        /// Matches by substring, so any label name containing the text counts.
        /// </summary>
        static bool HasLabel(Issue issue, string label)
        {
            return issue.Labels.Any(k => k.Name.Contains(label));
        }

        /// <summary>
        /// Versions are fetched one after another. A result with no Object is skipped without
        /// error, null entries are dropped, and a version listed twice adds its issues twice.
        /// </summary>
        public static async Task<List<Issue>> GetVersionIssues(string[] versions)
        {

            List<Issue> allissues = new List<Issue>();
            foreach (var version in versions)
            {
                var issuesres = await mapper.ListIssues(version);

                var issues = issuesres.Object?.Where(x => x != null).ToList();
                if (issues != null)
                    allissues.AddRange(issues);
            }

            return allissues;
        }



    }
}

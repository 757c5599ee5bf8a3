/*
 * Turns a SystemReport into files and shares them. ReportAsync fills the report's unset fields
 * from the running system, writes JSON and Markdown copies under the temp ErrorReports folder, and
 * stores their paths on the report. UploadErrorReportAsync calls ReportAsync only when the report
 * has no ReportPath yet, zips the report's files that exist, and uploads the zip and each file to
 * the debug-files folder, collecting names and signed links by key. PostToGitHub takes that map
 * and opens an issue whose body lists it. State passes between the methods through the report's
 * path properties and through Result objects.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Github;
using tornevo.Core.ORM.GitHubOctokit;
using Issue = Octokit.Issue;

namespace tornevo.Core.API.Admin
{
    /// <summary>
    /// Completes a SystemReport into files (report.json, report.md), uploads them with one zip of
    /// all its files to the debug storage, and posts the links as a GitHub issue.
    /// </summary>
    public static class ErrorReporter
    {
        /// <summary>
        /// All generated reports, and the zip built from them, go into this one folder under the
        /// application's temp directory.
        /// </summary>
        static string ReportsDir => Path.Combine(Configuration.app_temp_dir, "ErrorReports");

        /// <summary>
        /// Fills what the report still lacks from the system (owner, versions, culture, log file)
        /// and writes it as JSON and Markdown beside the screenshots; the paths are set on it.
        /// </summary>
        public static Result<SystemReport> ReportAsync(SystemReport report)
        {
            var res = new Result<SystemReport>();
            return res.ExecuteMerge(() =>
            {
                var sys = SystemReport.GetSystemReport();
                // Each ??= keeps a value the caller already set and takes the system's value only
                // where the field is still null.
                report.OwnerName ??= sys.OwnerName;
                report.OwnerVAT ??= sys.OwnerVAT;
                // For value fields, the default timestamp and an LCID of 0 count as unset, because
                // they cannot be null.
                if (report.Timestamp == default) report.Timestamp = sys.Timestamp;
                report.ApplicationVersion ??= sys.ApplicationVersion;
                report.MachineName ??= sys.MachineName;
                report.DotNetVersion ??= sys.DotNetVersion;
                report.OSVersion ??= sys.OSVersion;
                report.DefaultSystemEncoding ??= sys.DefaultSystemEncoding;
                report.CurrentCulture ??= sys.CurrentCulture;
                if (report.CurrentCultureLCID == 0) report.CurrentCultureLCID = sys.CurrentCultureLCID;
                report.UICulture ??= sys.UICulture;
                if (report.UICultureLCID == 0) report.UICultureLCID = sys.UICultureLCID;
                if (report.LogFilePath == null && File.Exists(Log.DefaultLogFile))
                    report.LogFilePath = Log.DefaultLogFile;

                Directory.CreateDirectory(ReportsDir);
                // The name has a one-second resolution. Two reports with the same Timestamp get
                // the same JSON, Markdown and zip paths, and the later write replaces the earlier
                // file.
                string name = $"ErrorReport_{report.Timestamp:yyyyMMdd_HHmmss}";
                report.ReportPath = Path.Combine(ReportsDir, name + ".json");
                report.MarkdownPath = Path.Combine(ReportsDir, name + ".md");
                File.WriteAllText(report.ReportPath, JsonConvert.SerializeObject(report, Formatting.Indented));

                // The Markdown adds the user message and exception sections only when they are not
                // blank. The exception is wrapped in a code fence so that its text is not rendered
                // as Markdown.
                var md = new List<string> { "# Error report", "" };
                md.AddRange(report.PropertiesToList());
                md.Add($"**Owner:** {report.OwnerName} ({report.OwnerVAT})");
                md.Add($"**Application Version:** {report.ApplicationVersion}");
                md.Add($"**Timestamp:** {report.Timestamp:yyyy-MM-dd HH:mm:ss}");
                if (!string.IsNullOrWhiteSpace(report.UserMessage))
                    md.AddRange(new[] { "", "## User message", "", report.UserMessage });
                if (!string.IsNullOrWhiteSpace(report.Exception))
                    md.AddRange(new[] { "", "## Exception", "", "```", report.Exception, "```" });
                File.WriteAllLines(report.MarkdownPath, md);
                return report;
            });
        }

        /// <summary>
        /// Uploads the report's existing files and one zip holding all of them. The result maps
        /// "zip", "report", "markdown", "screenshot" and "log" to the file name, its signed link
        /// and its storage key.
        /// </summary>
        public static async Task<Result<Dict<(string filename, string Link, string rel_link)>>> UploadErrorReportAsync(SystemReport report)
        {
            var res = new Result<Dict<(string filename, string Link, string rel_link)>>();
            // ReportAsync runs only for a report that was never written. A report that already has
            // a ReportPath is uploaded as it is.
            if (report.ReportPath == null && res.Check(ReportAsync(report)).HasErrors)
                return res;

            var files = new Dict<string>
            {
                { "report", report.ReportPath },
                { "markdown", report.MarkdownPath },
                { "screenshot", report.ScreenshotPath },
                { "log", report.LogFilePath },
            };
            // A snapshot of the keys lets entries be removed inside the loop. A missing file, such
            // as a report without a screenshot, is then left out of both the zip and the upload.
            foreach (var key in files.Keys.ToArray())
                if (!File.Exists(files[key])) files.Remove(key);

            // The zip takes the JSON file's base name, so it sits beside the report in ReportsDir.
            string zip = Path.Combine(ReportsDir, Path.GetFileNameWithoutExtension(report.ReportPath) + ".zip");
            var res_zip = Compress.CreateZipFile(files.Values.ToArray(), zip);
            if (res.Check(res_zip).HasErrors)
                return res;

            var links = new Dict<(string filename, string Link, string rel_link)>();
            string folder = AwsS3.GetS3Path(uploadS3_reason.debugfiles, null, true);
            // The zip is uploaded first, then each remaining file. The first upload or token parse
            // that has errors returns res, and the links collected so far are not returned.
            foreach (var (key, file) in new[] { ("zip", zip) }.Concat(files.Select(x => (x.Key, x.Value))))
            {
                var res_up = await UploadToS3.UploadObject(folder, file, null, false, true);
                if (res.Check(res_up).HasErrors)
                    return res;
                var res_token = UploadToS3.ParseFilenameToken(res_up.Object.FilenameToken);
                if (res.Check(res_token).HasErrors)
                    return res;
                // rel_link is built from the storage folder and the local file name. It is not
                // built from the file name the token carries.
                links[key] = (res_token.Object.filename, res_token.Object.signedUrl, folder + "/" + Path.GetFileName(file));
            }
            res.Object = links;
            return res;
        }

        /// <summary>
        /// Same result as UploadErrorReportAsync, under another name.
        /// </summary>
        public static Task<Result<Dict<(string filename, string Link, string rel_link)>>> GenerateAndShareLinkAsync(SystemReport report)
            => UploadErrorReportAsync(report);

        /// <summary>
        /// Opens a debug-package issue listing the uploaded files, in the repository that the
        /// development issues are configured for.
        /// </summary>
        public static async Task<Result<Issue>> PostToGitHub(Dict<(string filename, string link, string rel_link)> files)
        {
            var res = new Result<Issue>();
            // Without a configured owner and repository, the method returns an error before any
            // request is made.
            if (string.IsNullOrEmpty(DevIssuesService.Config.RepoOwner) || string.IsNullOrEmpty(DevIssuesService.Config.RepoName))
            {
                res.AddError("The GitHub repository for issues is not configured.");
                return res;
            }
            var body = new List<string> { "## Debug package", "" };
            // Each uploaded file becomes one Markdown list line, for example "- zip: [name](link)
            // (`folder/name.zip`)".
            body.AddRange(files.Select(x => $"- {x.Key}: [{x.Value.filename}]({x.Value.link}) (`{x.Value.rel_link}`)"));
            try
            {
                var mapper = new GithubIssuesMapperOctokit(DevIssuesService.Config.GitHubToken, DevIssuesService.Config.RepoOwner, DevIssuesService.Config.RepoName);
                var res_issue = await mapper.CreateIssueWithDebugPackage(string.Join(Environment.NewLine, body), DevIssuesService.Config.RepoOwner, DevIssuesService.Config.RepoName);
                res.Merge(res_issue);
                // The issue is copied out only when the merged result finished. Otherwise res
                // carries the errors of the call.
                if (res.Finished)
                    res.Object = res_issue.Object;
            }
            catch (Exception e)
            {
                // An exception from creating the mapper or the issue is recorded on the result
                // instead of leaving the method.
                res.AddException(e);
            }
            return res;
        }
    }
}

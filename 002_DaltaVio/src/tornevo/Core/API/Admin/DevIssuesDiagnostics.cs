/*
 * Builds a plain-text status report for the GitHub-backed development issues feature and offers a
 * yes/no connectivity check. Both methods get the service from DevIssuesManager and call
 * FetchAllDevIssuesAsync on it. The report method turns fetch failures and exceptions into report
 * lines instead of throwing. The check method turns every failure into false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX.Forms;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Github;

namespace tornevo.Core.API.Admin
{
    /// <summary>
    /// Diagnostic utilities for the development issues system
    /// Provides methods to test and troubleshoot the development issues configuration
    /// </summary>
    public static class DevIssuesDiagnostics
    {
        /// <summary>
        /// Runs comprehensive diagnostics on the development issues system
        /// Returns a detailed report of the system status and configuration
        /// </summary>
        public static async Task<string> RunDiagnosticsAsync()
        {
            var report = new System.Text.StringBuilder();
            
            report.AppendLine("=== Development Issues Diagnostics ===");
            // The startup summary is written first, so it appears even when no service is
            // available.
            report.AppendLine(DevIssuesStartup.GetDiagnosticInfo());
            report.AppendLine();
            
            // Test service availability
            var service = DevIssuesManager.GetService();
            if (service != null)
            {
                report.AppendLine("Service Status: Available");
                report.AppendLine($"Repository: {service.RepoOwner}/{service.RepoName}");
                report.AppendLine($"Target Labels: {service.TargetLabels.ToText(", ")}");
                report.AppendLine($"Cached Issues: {service.GetCachedIssuesCount()}");
                
                // Test connectivity
                try
                {
                    // A failure can come back as an unfinished result or as an exception. Both end
                    // as a report line, so the caller always gets a string.
                    var result = await service.FetchAllDevIssuesAsync();
                    if (result.Finished)
                    {
                        // A null issue list is reported as 0 issues.
                        report.AppendLine($"Issue Fetch: Success ({result.Object?.Count ?? 0} issues)");
                    }
                    else
                    {
                        // If the result carries no errors, the text after the dash is empty.
                        report.AppendLine($"Issue Fetch: Failed - {result.Errors?.FirstOrDefault()?.Message}");
                    }
                }
                catch (Exception ex)
                {
                    report.AppendLine($"Issue Fetch: Exception - {ex.Message}");
                }
            }
            else
            {
                report.AppendLine("Service Status: Not Available");
            }
            
            return report.ToString();
        }
        
        /// <summary>
        /// Tests connectivity to GitHub repository
        /// </summary>
        public static async Task<bool> TestGitHubConnectivityAsync()
        {
            try
            {
                var service = DevIssuesManager.GetService();
                // Without a service there is nothing to test, so this returns false before any
                // fetch.
                if (service == null) return false;
                
                var result = await service.FetchAllDevIssuesAsync();
                return result.Finished;
            }
            catch
            {
                // Any exception from getting the service or fetching also yields false, so callers
                // cannot tell a missing service from a failed fetch.
                return false;
            }
        }
    }
}

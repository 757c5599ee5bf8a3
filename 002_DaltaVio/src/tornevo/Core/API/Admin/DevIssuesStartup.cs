using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using DaltaVio.DX.Forms;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Github;

namespace tornevo.Core.API.Admin
{
    /// <summary>
    /// Startup configuration and initialization for the development issues system
    /// This class handles loading configuration and initializing the development issues system
    /// </summary>
    public static class DevIssuesStartup
    {
        /// <summary>
        /// Initializes the development issues system with the loaded configuration
        /// Call this during application startup
        /// </summary>
        public static async Task InitializeAsync()
        {
            // Startup must not fail because of this optional feature, so errors are logged and
            // swallowed.
            try
            {
                // Load configuration
                LoadConfiguration();
                
                // Initialize the development issues system using existing GitHub Issue infrastructure
                await DevIssuesManager.InitializeAsync();
                
                Log.WriteLine("DevIssues: Initialization completed using existing GitHub Issue infrastructure");
            }
            catch (Exception ex)
            {
                // After a failure here the manager may be configured but not initialized; later
                // status calls still run.
                Log.Exc(ex);
            }
        }
        
        /// <summary>
        /// Loads the development issues configuration, falling back to environment variables
        /// </summary>
        private static void LoadConfiguration()
        {
            // Configuration errors are written as a message only, without the stack trace that
            // Log.Exc records.
            try
            {
                // GitHub configuration - using existing tornevo support repository
                var repoOwner = "pelnodex";
                var repoName = "tornevo-support";
                var labels = new[] { "dev-ui-issue" };
                var token = "<GITHUB_TOKEN>"; // Should be from secure storage
                var enabled = "true";
                
                // Parse enabled setting
                bool isEnabled = bool.TryParse(enabled, out var enabledResult) && enabledResult;
                
                // Check if environment variables are set (for containerized deployments)
                repoOwner = repoOwner ?? Environment.GetEnvironmentVariable("GITHUB_REPO_OWNER");
                repoName = repoName ?? Environment.GetEnvironmentVariable("GITHUB_REPO_NAME");
                token = token ?? Environment.GetEnvironmentVariable("GITHUB_TOKEN");
                
                // Owner and name are both required; if either is null or empty the manager is left
                // untouched, keeping whatever state it already had.
                if (!string.IsNullOrEmpty(repoOwner) && !string.IsNullOrEmpty(repoName))
                {
                    // Configure runs before SetEnabled so the enabled flag applies to the
                    // repository just set.
                    DevIssuesManager.Configure(repoOwner, repoName, labels, token);
                    DevIssuesManager.SetEnabled(isEnabled);
                    
                    Log.WriteLine($"DevIssues: Configured for {repoOwner}/{repoName} " +
                                $"with labels '{labels.ToText(", ")}' (enabled: {isEnabled})");
                }
                else
                {
                    Log.WriteLine("DevIssues: No repository configuration found, feature disabled");
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; the feature state after a partial failure depends on
                // which call threw.
                Log.WriteLine("DevIssues: Configuration error - " + ex.Message);
            }
        }
        
        /// <summary>
        /// Example development issues configuration for development environment
        /// </summary>
        public static void ConfigureForDevelopment()
        {
            // Configure for development
            DevIssuesManager.SetEnabled(true);
            // Here SetEnabled runs before Configure, the reverse of the order in
            // LoadConfiguration.
            DevIssuesManager.Configure(
                "yourcompany", 
                "your-project-repo", 
                new[] { "dev-ui-issue" },
                "ghp_your_github_token_here" // Get from github.com/settings/tokens
            );
            
            Log.WriteLine("DevIssues: Configured for development environment");
        }

        /// <summary>
        /// Example configuration for production environment
        /// </summary>
        public static void ConfigureForProduction()
        {
            // Disable for production
            DevIssuesManager.SetEnabled(false);
            
            Log.WriteLine("DevIssues: Disabled for production environment");
        }
        
        /// <summary>
        /// Disables the feature completely
        /// </summary>
        public static void DisableFeature()
        {
            // Only the enabled flag changes; the repository settings stay in place, so re-enabling
            // needs no reconfiguration.
            DevIssuesManager.SetEnabled(false);
            Log.WriteLine("DevIssues: Feature disabled");
        }
        
        /// <summary>
        /// Gets the current status for diagnostics
        /// </summary>
        public static string GetDiagnosticInfo()
        {
            var status = DevIssuesManager.GetStatus();
            var repoInfo = DevIssuesManager.GetRepositoryInfo();
            var enabled = DevIssuesManager.IsEnabled();
            var configured = DevIssuesManager.IsConfigured();
            
            // Item1 is the owner and Item2 the name; when both are unset the line reads
            // "Repository: /".
            return $"Development Issues Status: {status}\n" +
                   $"Repository: {repoInfo.Item1}/{repoInfo.Item2}\n" +
                   $"Enabled: {enabled}\n" +
                   $"Configured: {configured}";
        }
        
        /// <summary>
        /// Validates if the system is properly configured
        /// </summary>
        public static bool ValidateConfiguration()
        {
            // Every problem is collected before returning, so a single call logs them all rather
            // than stopping at the first.
            var issues = new System.Collections.Generic.List<string>();
            
            if (!DevIssuesManager.IsConfigured())
            {
                issues.Add("Development issues system is not properly configured");
            }
            
            var repoInfo = DevIssuesManager.GetRepositoryInfo();
            // Owner and name are checked even when IsConfigured is false, so an unconfigured
            // system can log up to three lines.
            if (string.IsNullOrEmpty(repoInfo.Item1))
            {
                issues.Add("GitHub repository owner is not specified");
            }
            
            if (string.IsNullOrEmpty(repoInfo.Item2))
            {
                issues.Add("GitHub repository name is not specified");
            }
            
            if (issues.Any())
            {
                Log.WriteLine("DevIssues: Configuration validation failed:");
                foreach (var issue in issues)
                {
                    Log.WriteLine("  - " + issue);
                }
                // Returns false rather than throwing; the startup example ignores this value and
                // goes on to run the main form.
                return false;
            }
            
            Log.WriteLine("DevIssues: Configuration validation passed");
            return true;
        }
    }
}

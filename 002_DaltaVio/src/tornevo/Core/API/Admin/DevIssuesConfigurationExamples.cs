using System;

namespace tornevo.Core.API.Admin
{
    /// <summary>
    /// Example configurations for the development issues tracking system
    /// This demonstrates how to configure GitHub integration for bug reporting
    /// </summary>
    public static class DevIssuesConfigurationExamples
    {
        /// <summary>
        /// Example app.config configuration for development issues tracking
        /// </summary>
        public const string ExampleAppConfig = @"
<!-- Add to your app.config file -->
<appSettings>
  <!-- Development Issues Configuration -->
  <add key=""GitHubDevIssues_Enabled"" value=""true"" />
  <add key=""GitHubDevIssues_RepoOwner"" value=""yourcompany"" />
  <add key=""GitHubDevIssues_RepoName"" value=""your-project-repo"" />
  <add key=""GitHubDevIssues_Label"" value=""dev-ui-issue"" />
  <add key=""GitHubDevIssues_Token"" value=""ghp_your_token_here"" />
</appSettings>";

        /// <summary>
        /// Example GitHub issue format that will be parsed by the system
        /// </summary>
        public const string ExampleGitHubIssueFormat = @"
Form: CustomerEditForm
Priority: High

There is a UI alignment issue with the customer phone number field.
The field label is not properly aligned with the input control.

Steps to reproduce:
1. Open Customer Edit Form
2. Navigate to contact information section
3. Observe the phone number field alignment

Expected: Label should be aligned with input field
Actual: Label appears 2px higher than the input field

Labels: dev-ui-issue, bug, high-priority";

        /// <summary>
        /// Environment variables that can be used for configuration
        /// </summary>
        public const string ExampleEnvironmentVariables = @"
# Set these environment variables for containerized deployments
GITHUB_REPO_OWNER=yourcompany
GITHUB_REPO_NAME=your-project-repo
GITHUB_TOKEN=ghp_your_token_here";

        /// <summary>
        /// Shows how to configure the system for different environments
        /// </summary>
        public static void ConfigureByEnvironment()
        {
            // Development environment - using default values
            DevIssuesStartup.ConfigureForDevelopment();
        }
    }
}

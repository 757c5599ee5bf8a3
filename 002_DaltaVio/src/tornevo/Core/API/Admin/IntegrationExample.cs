using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.MailClient.Win;

namespace tornevo.Core.API.Admin
{
    /// <summary>
    /// Example showing how to integrate the development issues system into the main application startup
    /// </summary>
    public static class IntegrationExample
    {
        /// <summary>
        /// Shows how to initialize the development issues system in the main application startup
        /// This is the complete integration example showing all steps
        /// </summary>
        public static async Task ExampleApplicationStartup()
        {
            try
            {
                // Initialize Windows Forms (existing code)
                Application.EnableVisualStyles();
                // Must run before any form or control is created, so it stays ahead of the async
                // initialization and the main form.
                Application.SetCompatibleTextRenderingDefault(false);
                
                // Initialize the development issues system
                await DevIssuesStartup.InitializeAsync();
                
                // Validate configuration
                DevIssuesStartup.ValidateConfiguration();
                
                // Log diagnostic information
                Log.WriteLine(DevIssuesStartup.GetDiagnosticInfo(), true);
                
                // Start the application
                var mainForm = new frmMain();
                // Blocks until the main form closes, so the diagnostic log line above is written
                // once per application run, before any UI shows.
                Application.Run(mainForm);
            }
            catch (Exception ex)
            {
                // Any failure, from initialization or from the message loop, is only logged here,
                // so the method returns normally instead of rethrowing.
                Log.Exc(ex);
            }
        }
        
        /// <summary>
        /// Shows how to enable the system for a development environment in existing application
        /// </summary>
        public static void EnableForDevelopmentEnvironment()
        {
            // This would be called in development builds to enable the feature
            DevIssuesConfigurationExamples.ConfigureByEnvironment();
        }
        
        /// <summary>
        /// Shows how to change configuration at runtime
        /// </summary>
        public static async void ExampleRuntimeConfiguration()
        {
            // Check if configured and get status
            if (DaltaVio.DX.Forms.DevIssuesManager.IsConfigured())
            {
                // Reached only when the manager reports itself configured; otherwise the refresh
                // and the toggle are both skipped.
                var status = DaltaVio.DX.Forms.DevIssuesManager.GetStatus();
                Log.WriteLine("Current status: " + status);
                
                // Refresh all issues to check status
                await DaltaVio.DX.Forms.DevIssuesManager.RefreshAllIssuesAsync();
                
                // Toggle feature
                var currentlyEnabled = DaltaVio.DX.Forms.DevIssuesManager.IsEnabled();
                // Flips the current state, so calling this twice returns the feature to where it
                // started.
                DaltaVio.DX.Forms.DevIssuesManager.SetEnabled(!currentlyEnabled);
            }
        }
    }
}

using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using tornevo.Core.API.Admin.Installer;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Admin.Installer
{
    /// <summary>
    /// Static helper class for monitoring and handling installations with progress dialog
    /// </summary>
    public static class InstallerMonitor
    {
        /// <summary>
        /// Static method to handle installation execution with synchronous progress dialog handling
        /// </summary>
        /// <param name="downloadFolder">Folder containing the downloaded installer</param>
        /// <returns>Result object indicating success or failure</returns>
        public static Result<bool> ExecuteInstallationWithProgress(string downloadFolder)
        {
            Result<bool> r = new Result<bool>();
            InstallProgressDialog? progressDialog = null;
            
            Log.WriteLine("ExecuteInstallationWithProgress: starting for folder: " + downloadFolder);
            
            try
            {
                // Create a brand new dialog on the current thread every time
                progressDialog = new InstallProgressDialog();
                progressDialog.Show();
                progressDialog.BringToFront();
                
                // Start progress at 0
                progressDialog.UpdateProgressDirect(0, "Downloading new version, please wait...", true);
                Application.DoEvents();
                
                // Create the installer manager
                InstallerManager installerManager = new InstallerManager();
                
                // Setup progress event handler
                installerManager.ProgressChanged += (sender, e) => {
                    LogProgressUpdate(e.ProgressPercentage, e.StatusMessage, e.Success);
                    if (progressDialog != null && !progressDialog.IsDisposed)
                    {
                        // Force UI update on correct thread
                        if (progressDialog.InvokeRequired)
                        {
                            progressDialog.Invoke(new Action(() => {
                                if (!progressDialog.IsDisposed)
                                    progressDialog.UpdateProgressDirect(e.ProgressPercentage, e.StatusMessage, e.Success);
                            }));
                        }
                        else
                        {
                            progressDialog.UpdateProgressDirect(e.ProgressPercentage, e.StatusMessage, e.Success);
                        }
                    }
                };
                
                // Use a log file in the application folder
                string logFilePath = FileSystem.CombineAndNormalize(Configuration.app_dir, $"installer_{DateTime.Now:yyyyMMdd_HHmmss}.log");
                
                // Run the installer asynchronously
                Task<Result<bool>> installTask = Task.Run(async () => 
                    await installerManager.ExecuteInstallerAsync(downloadFolder, logFilePath, true));
                
                // Process UI events while waiting
                while(!installTask.IsCompleted)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                
                // Get the result
                Result<bool> res_execute = installTask.Result;
                if (r.CheckValue(res_execute, true).HasErrors)
                    return r;
                
                // Give the dialog a short time to close on its own
                for (int i = 0; i < 20; i++)
                {
                    if (progressDialog == null || progressDialog.IsDisposed)
                    {
                        break;
                    }
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                
                r.Object = true;
            }
            catch (Exception ex)
            {
                Log.WriteLine($"ExecuteInstallationWithProgress exception: {ex.Message}");
                r.AddException("Installation failed", ex);
                
                if (progressDialog != null && !progressDialog.IsDisposed)
                {
                    // Force UI update on correct thread
                    if (progressDialog.InvokeRequired)
                    {
                        progressDialog.Invoke(new Action(() => {
                            if (!progressDialog.IsDisposed)
                                progressDialog.UpdateProgressDirect(100, 
                                    "Installation failed: " + ex.Message, false);
                        }));
                    }
                    else
                    {
                        progressDialog.UpdateProgressDirect(100, 
                            "Installation failed: " + ex.Message, false);
                    }
                }
            }
            finally
            {
                // Close the dialog and dispose resources
                if (progressDialog != null && !progressDialog.IsDisposed)
                {
                    progressDialog.ReleaseClose();
                    progressDialog.Close();
                    progressDialog.Dispose();
                }
            }
            
            return r;
        }
        
        /// <summary>
        /// Log progress updates from the installer for debugging purposes
        /// </summary>
        private static void LogProgressUpdate(int progressPercentage, string statusMessage, bool success)
        {
            string logMessage = $"Progress: {progressPercentage}% - {statusMessage} - Success: {success}";
            Log.WriteLine(logMessage);
            
            // Log critical information at major milestones
            if (progressPercentage >= 100)
            {
                if (success)
                {
                    Log.WriteLine("Installation completed successfully");
                }
                else
                {
                    Log.WriteLine("Installation failed");
                }
            }
        }
        
        /// <summary>
        /// Attempt to install an application by searching for installer in the specified folder
        /// </summary>
        public static async Task<Result<bool>> TryToInstall(string installerFolder, 
            bool showProgressDialog = true, string? logFilePath = null, bool openLogFile = false)
        {
            Result<bool> r = new();
            
            if(logFilePath is null) logFilePath = FileSystem.CombineAndNormalize(Configuration.app_dir, $"installer_{DateTime.Now:yyyyMMdd_HHmmss}.log");
            
            InstallProgressDialog? progressDialog = null;
            try
            {
                if (showProgressDialog)
                {
                    // Since we're calling this from a non-UI thread, we shouldn't create 
                    // the progress dialog here - better to use ExecuteInstallationWithProgress instead
                    // which properly handles synchronization with the UI thread.
                    if (!UIThreadHelper.IsOnUIThread())
                    {
                        throw new InvalidOperationException(
                            "Progress dialog requires UI thread. Call from UI thread or use showProgressDialog=false");
                    }
                    
                    Configuration.Out.RestoreApp();
                    progressDialog = new();
                    progressDialog.Show();
                    Application.DoEvents();
                }
                
                // Use the method that handles the progress dialog
                Result<bool> result = await ExecuteInstallationWithProgress(
                    installerFolder, logFilePath, progressDialog, openLogFile);
                    
                if (r.CheckValue(result, true).HasErrors)
                    return r;
                
                return r;
            }
            catch (Exception ex)
            {
                r.AddException("Error during installation", ex);
                
                if (progressDialog != null && !progressDialog.IsDisposed)
                {
                    progressDialog.UpdateProgress(100, 
                        "Installation failed: " + ex.Message, false);
                }
                
                return r;
            }
            finally
            {
                if (progressDialog != null && !progressDialog.IsDisposed)
                {
                    progressDialog.SafeClose();
                }
            }
        }
        
        /// <summary>
        /// Attempts an installation, reporting progress to the given installation dialog.
        /// </summary>
        public static async Task<Result<bool>> TryToInstallWithDialog(string installerFolder, 
            InstallProgressDialog progressDialog, string? logFilePath = null, bool openLogFile = false)
        {
            Result<bool> r = new();
            
            if(logFilePath is null) logFilePath = FileSystem.CombineAndNormalize(Configuration.app_dir, $"installer_{DateTime.Now:yyyyMMdd_HHmmss}.log");
            
            try
            {
                // Pass the specific installation dialog to be updated
                Result<bool> result = await ExecuteInstallationWithProgress(
                    installerFolder, logFilePath, progressDialog, openLogFile);
                    
                if (r.CheckValue(result, true).HasErrors)
                    return r;
                
                return r;
            }
            catch (Exception ex)
            {
                r.AddException("Error during installation", ex);
                
                if (progressDialog != null && !progressDialog.IsDisposed)
                {
                    progressDialog.UpdateProgress(100, 
                        "Installation failed: " + ex.Message, false);
                }
                
                return r;
            }
        }
        
        private static async Task<Result<bool>> ExecuteInstallationWithProgress(string installerFolder, string logFilePath, 
            InstallProgressDialog progressDialog, bool openLogFile)
        {
            Result<bool> r = new();
            InstallerManager installerManager = new InstallerManager();
            
            // Setup progress event handler
            installerManager.ProgressChanged += (sender, e) => {
                LogProgressUpdate(e.ProgressPercentage, e.StatusMessage, e.Success);
                if (progressDialog != null && !progressDialog.IsDisposed)
                {
                    progressDialog.UpdateProgress(
                        e.ProgressPercentage,
                        e.StatusMessage,
                        e.Success);
                }
            };
            
            // Execute the installation
            Result<bool> res_execute = await installerManager.ExecuteInstallerAsync(installerFolder, logFilePath);
            
            if (r.CheckValue(res_execute, true).HasErrors)
            {
                if (progressDialog != null && !progressDialog.IsDisposed)
                {
                    progressDialog.UpdateProgress(100, "Installation failed. Check logs for details.", false);
                }
                return r;
            }
            
            // Wait for the user to acknowledge installation (close dialog)
            if (progressDialog != null && !progressDialog.IsDisposed)
            {
                await WaitForDialogCompletion(progressDialog);
                
                if (!progressDialog.InstallationSuccess)
                {
                    r.AddError("Installation completed with errors");
                }
            }
            
            // Open log file if requested
            if (openLogFile)
            {
                installerManager.OpenLogFile(logFilePath);
            }
            
            return r;
        }
        
        private static async Task WaitForDialogCompletion(InstallProgressDialog dialog)
        {
            // Wait until the installation is marked as complete or the dialog is closed
            int elapsedTime = 0;
            const int maxWaitTime = 30000; // Max wait 30 seconds
            
            while (!dialog.InstallationCompleted && !dialog.IsDisposed && elapsedTime < maxWaitTime)
            {
                await Task.Delay(100);
                elapsedTime += 100;
                
                // Force UI updates on STA thread
                if (UIThreadHelper.IsOnUIThread())
                {
                    Application.DoEvents();
                }
            }
            
            if (elapsedTime >= maxWaitTime)
            {
                Log.WriteLine("Warning: Installation dialog wait timed out");
            }
        }
    }
}

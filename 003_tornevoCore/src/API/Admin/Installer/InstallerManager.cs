/*
 * Runs an installer executable with quiet, logging command-line switches and turns the log it
 * writes into percentage progress events for whoever subscribes to ProgressChanged.
 * ExecuteInstallerAsync finds the newest .exe in a folder and waits for its size to settle.
 * ExecuteInstaller instead takes a path directly. Both hand off to ExecuteInstallerCore, which
 * checks the file version, starts a background log watcher and waits for the process to exit. The
 * watcher and the core method share one CancellationTokenSource in _cts: StartLogMonitoring
 * creates it before the process launches, and StopLogMonitoring cancels it once the process exits
 * or launching fails. Progress percentages come from where a matched step name sits in the fixed
 * _installationSteps list.
 */
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.API;

namespace tornevo.Core.API.Admin.Installer
{
    public class InstallerManager
    {
        /// <summary>
        /// Created by StartLogMonitoring and cleared by StopLogMonitoring; it is null whenever no
        /// watcher is running, and each new start replaces the previous source.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Raised from the background watcher task as well as from the calling thread, so handlers
        /// may run off the UI thread.
        /// </summary>
        public event EventHandler<InstallProgressEventArgs> ProgressChanged;


        /// <summary>
        /// Returns true when no minimum is given, or when the file's FileVersion string sorts after
        /// minVersionName, or is equal to it with allowSameVersion set. For example, "2.0.1"
        /// against "2.0.0" gives a positive comparison and true. Any other case leaves Object at
        /// false without adding an error; only a failed version read produces an error.
        /// </summary>
        public static Result<bool> ValidateInstallerVersion(string filePath, string? minVersionName = null, bool allowSameVersion = false)
        {
            Result<bool> r = new();
            Result<FileVersionInfo> res_current = FileSystem.GetFileVersionInfo(filePath);
            if(r.Check(res_current).HasErrors) return r;

            FileVersionInfo info = res_current.Object!;
            string currentVersionName = info.FileVersion!;

            if(minVersionName is null){
                r.Object = true;
                return r;
            }

            // The comparison is String.CompareTo on the raw version text, not a numeric parse of
            // its parts.
            int versionComparison = currentVersionName.CompareTo(minVersionName);

            if (allowSameVersion && versionComparison == 0){
                r.Object = true;
                return r;
            }

            if (versionComparison > 0){
                r.Object = true;
                return r;
            }

            return r;
        }

        /// <summary>
        /// Monitor the log file to track installation progress
        /// </summary>
        private async Task MonitorLogFileAsync(string logFilePath, CancellationToken cancellationToken)
        {
            // Wait until the log file exists
            while (!File.Exists(logFilePath) && !cancellationToken.IsCancellationRequested)
            {
                // Passing the token makes the delay throw OperationCanceledException on
                // cancellation, so the method can end there instead of at the check below.
                await Task.Delay(500, cancellationToken);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            Regex actionStartRegex = new Regex(@"(\d{2}:\d{2}:\d{2}).*?: ([A-Za-z0-9_]+)");
            // A line counts as a step's end when, after a hh:mm:ss time and a colon-prefixed
            // identifier, it also contains digits further on.
            Regex actionEndRegex = new Regex(@"(\d{2}:\d{2}:\d{2}).*?: ([A-Za-z0-9_]+).*?(\d+)");
            
            // Adding new regex patterns to detect successful installations
            Regex msiExitRegex = new Regex(@"MSI.*?exit code.*?(\d+)");  // Detecta códigos de saída do MSI
            Regex installSuccessRegex = new Regex(@"Product Name: ([^\.]+).*?success.*?status: (\d+)");  // Detecta instalação bem-sucedida

            // Step names go into these sets with the default case-sensitive comparer, but lookups
            // use ContainsNoCase.
            HashSet<string> reportedSteps = new HashSet<string>();
            HashSet<string> completedSteps = new HashSet<string>();
            // Every report below is gated on rising above this value, so the percentage sent to
            // listeners never goes down.
            int lastProgressReported = 0;

            // FileShare.ReadWrite lets the file be read while the installer still holds it open
            // for writing.
            using (FileStream fs = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    string line = await reader.ReadLineAsync();
                    
                    // A null line means the reader has caught up with what has been written so
                    // far. The loop then polls every 500 ms until more text appears, unless
                    // InstallFinalize has already been seen as completed.
                    if (line == null)
                    {
                        // If the log file is ready and the last step is completed, end
                        if (completedSteps.ContainsNoCase("InstallFinalize"))
                        {
                            break;
                        }
                        
                        await Task.Delay(500, cancellationToken);
                        continue;
                    }

                    // Check for signs of successful installation at the end of the log
                    if (TextUtils.ContainsNoCase(line,"Installation success") || TextUtils.ContainsNoCase(line,"installed the product"))
                    {
                        // All three completion markers report 100 at most once, because they share
                        // lastProgressReported.
                        if (lastProgressReported < 100)
                        {
                            OnProgressChanged(new InstallProgressEventArgs(100, "Installation completed", true));
                            lastProgressReported = 100;
                        }
                        break;
                    }

                    // Check for MSI exit code
                    Match exitMatch = msiExitRegex.Match(line);
                    // Unlike the other two markers, an exit-code line reports completion but does
                    // not break, so reading continues. A zero exit code is reported as success and
                    // any other value as failure.
                    if (exitMatch.Success)
                    {
                        int exitCode = int.Parse(exitMatch.Groups[1].Value);
                        bool success = exitCode == 0;
                        
                        if (lastProgressReported < 100)
                        {
                            OnProgressChanged(new InstallProgressEventArgs(100, 
                                $"Installation completed with exit code: {exitCode}", success));
                            lastProgressReported = 100;
                        }
                    }
                    
                    // Check for installation success message
                    Match successMatch = installSuccessRegex.Match(line);
                    if (successMatch.Success)
                    {
                        string productName = successMatch.Groups[1].Value;
                        int statusCode = int.Parse(successMatch.Groups[2].Value);
                        bool success = statusCode == 0;
                        
                        if (lastProgressReported < 100)
                        {
                            OnProgressChanged(new InstallProgressEventArgs(100, 
                                $"Installation of {productName} completed with status: {statusCode}", success));
                            lastProgressReported = 100;
                        }
                        break;
                    }

                    // Check if the line contains any of the installation steps we want to monitor
                    bool stepFound = false;
                    // Only the first list entry that appears in the line, matched
                    // case-insensitively as a substring, is handled, so list order decides which
                    // step a line counts as.
                    foreach (string step in _installationSteps)
                    {
                        if (TextUtils.ContainsNoCase(line, step))
                        {
                            stepFound = true;
                            
                            bool isEndAction = actionEndRegex.IsMatch(line);
                            
                            if (isEndAction)
                            {
                                completedSteps.Add(step);
                                
                                // Verifica se esta é uma etapa importante que indica conclusão
                                if (step == "InstallFinalize" || step == "PublishProduct")
                                {
                                    // Progress here is the share of completed steps among all 65
                                    // listed, for example 10 completed gives 10/65*100 = 15.38,
                                    // reported as 15. It is only reported when the step is
                                    // InstallFinalize or PublishProduct.
                                    int progressPercentage = (int)(((double)completedSteps.Count / _installationSteps.Count) * 100);
                                    
                                    if (progressPercentage > lastProgressReported)
                                    {
                                        OnProgressChanged(new InstallProgressEventArgs(progressPercentage, "Completed: " + step, true));
                                        lastProgressReported = progressPercentage;
                                    }
                                }
                            }
                            else if (!reportedSteps.ContainsNoCase(step))
                            {
                                reportedSteps.Add(step);
                                
                                string currentAction = step;
                                
                                int stepIndex = _installationSteps.IndexOf(currentAction);
                                {
                                    // Progress here comes from the step's position in the list,
                                    // for example InstallFiles at index 40 gives 41/65*100 =
                                    // 63.07, reported as 63. It is never below 1, so the first
                                    // step still moves past the 0 sent at start.
                                    int progressPercentage = Math.Max(1, (int)(((double)(stepIndex + 1) / _installationSteps.Count) * 100));
                                    
                                    if (progressPercentage > lastProgressReported)
                                    {
                                        OnProgressChanged(new InstallProgressEventArgs(progressPercentage, "Executing: " + currentAction, true));
                                        lastProgressReported = progressPercentage;
                                    }
                                }
                            }
                            
                            break;
                        }
                    }
                    
                    if (!stepFound)
                    {
                        continue;
                    }
                }
            }
            
            // Se saímos do loop sem encontrar conclusão explícita e o progresso não é 100%, definimos como 100%
            if (lastProgressReported < 100 && !cancellationToken.IsCancellationRequested)
            {
                OnProgressChanged(new InstallProgressEventArgs(100, "Installation complete", true));
            }
        }

        /// <summary>
        /// Monitora um arquivo de log para rastrear o progresso da instalação
        /// </summary>
        private async Task MonitorInstallationStepsAsync(string logFilePath, CancellationToken cancellationToken)
        {
            // Cria o arquivo de log se não existir
            if (!File.Exists(logFilePath))
            {
                // Creating an empty file lets the first open below succeed before the installer
                // has written anything.
                File.WriteAllText(logFilePath, string.Empty);
            }
            
            // Rastreia etapas concluídas
            HashSet<string> completedSteps = new HashSet<string>();
            // The byte offset read up to in the previous cycle. The file is reopened every cycle,
            // and reading resumes from this offset.
            long lastPosition = 0;
            int lastProgress = 0;
            
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    using (FileStream fs = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // Posiciona no local onde paramos da última vez
                        fs.Position = lastPosition;
                        
                        using (StreamReader reader = new StreamReader(fs))
                        {
                            string line;
                            while ((line = await reader.ReadLineAsync()) != null)
                            {
                                // Procura por etapas conhecidas no log
                                foreach (string step in _installationSteps)
                                {
                                    // Each step counts once. Progress is completed steps over the
                                    // 65 listed, so the third distinct step seen gives 3/65*100 =
                                    // 4.
                                    if (TextUtils.ContainsNoCase(line, step) && !completedSteps.ContainsNoCase(step))
                                    {
                                        completedSteps.Add(step);
                                        
                                        // Atualiza o progresso com base na porcentagem de etapas concluídas
                                        int progress = (int)(((double)completedSteps.Count / _installationSteps.Count) * 100);
                                        if (progress > lastProgress)
                                        {
                                            lastProgress = progress;
                                            OnProgressChanged(new InstallProgressEventArgs(progress, "Processing: " + step, true));
                                        }
                                        
                                        break;
                                    }
                                }
                                
                                // Verifica se a instalação foi concluída com sucesso
                                if (TextUtils.ContainsNoCase(line, "Product Name:") && TextUtils.ContainsNoCase(line, "Installation success"))
                                {
                                    OnProgressChanged(new InstallProgressEventArgs(100, "Installation completed successfully", true));
                                    // This only leaves the line loop. The outer loop goes on until
                                    // InstallFinalize has been seen or the token is cancelled.
                                    break;
                                }
                            }
                            
                            // Guarda a posição atual para o próximo ciclo
                            lastPosition = fs.Position;
                        }
                    }
                    
                    // Verifica se a última etapa foi concluída
                    if (completedSteps.ContainsNoCase("InstallFinalize"))
                    {
                        // This 100 report and the one for the success line are not deduplicated
                        // against each other, so listeners can receive 100 twice.
                        OnProgressChanged(new InstallProgressEventArgs(100, "Installation finalized", true));
                        break;
                    }
                    
                    // Aguarda um pouco antes de verificar novamente
                    await Task.Delay(500, cancellationToken);
                }
                catch (IOException)
                {
                    // Arquivo pode estar sendo usado por outro processo, espera e tenta novamente
                    await Task.Delay(500, cancellationToken);
                }
                catch (Exception ex)
                {
                    // Non-IO errors are logged and retried after a longer pause instead of ending
                    // the watcher.
                    Log.WriteLine("Error monitoring log file: " + ex.Message);
                    await Task.Delay(1000, cancellationToken);
                }
            }
        }
        
        /// <summary>
        /// Inicia o monitoramento em segundo plano do arquivo de log
        /// </summary>
        private void StartLogMonitoring(string logFilePath)
        {
            // The previous source is overwritten without being cancelled, so StopLogMonitoring
            // should run before the next start.
            _cts = new CancellationTokenSource();
            
            OnProgressChanged(new InstallProgressEventArgs(0, "Starting installation...", true));
            
            // Use the real-time log monitoring
            Task.Run(() => MonitorLogFileAsync(logFilePath, _cts.Token), _cts.Token);
        }
        
        /// <summary>
        /// Para o monitoramento do arquivo de log
        /// </summary>
        private void StopLogMonitoring()
        {
            // A second call finds _cts null and does nothing, which lets both the normal path and
            // the error handlers call it.
            if (_cts != null && !_cts.IsCancellationRequested)
            {
                _cts.Cancel();
                _cts.Dispose();
                _cts = null;
            }
        }
        
        /// <summary>
        /// Executes an installer and logs the installation process
        /// </summary>
        /// <param name="installerPath">Path to the installer executable</param>
        /// <param name="logFilePath">Path where the installation log will be saved</param>
        /// <param name="runAsAdmin">Whether to run installer with admin privileges (default: true)</param>
        /// <returns>A result indicating success or failure</returns>
        public Result<bool> ExecuteInstaller(string installerPath, string logFilePath, bool runAsAdmin = true)
        {
            // Blocks the caller until the whole installation, including the wait for process exit,
            // has finished.
            return ExecuteInstallerCore(installerPath, logFilePath, runAsAdmin).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// Searches for an installer executable file in the specified folder and executes it
        /// </summary>
        /// <param name="installerFolder">Path to the folder containing the installer executable</param>
        /// <param name="logFilePath">Path where the installation log will be saved</param>
        /// <param name="runAsAdmin">Whether to run installer with admin privileges</param>
        /// <returns>A result indicating success or failure</returns>
        public async Task<Result<bool>> ExecuteInstallerAsync(string installerFolder, string logFilePath, bool runAsAdmin = true)
        {
            Result<bool> r = new();

            // Verify folder exists
            if (!Directory.Exists(installerFolder))
            {
                r.AddError("Installer folder not found: " + installerFolder);
                return r;
            }
            
            // Wait for files to stabilize (size stops changing between checks)
            const int maxWaitTimeMs = 300000;
            const int checkIntervalMs = 1000;
            
            string[] files = [];
            int waited = 0;
            long lastSize = -1;
            
            while (waited <= maxWaitTimeMs)
            {
                // Sorting newest first makes files[0] the most recently created executable in the
                // folder or any subfolder.
                files = Directory.GetFiles(installerFolder, "*.exe", SearchOption.AllDirectories)
                                .OrderByDescending(f => new FileInfo(f).CreationTime)
                                .ToArray();
                                
                if (files.Length > 0)
                {
                    long currentSize = new FileInfo(files[0]).Length;
                    // A size above zero that matches the previous check counts as settled. For
                    // example, sizes 0, 5 MB, 8 MB, 8 MB end the wait on the fourth check. If the
                    // time runs out first, the newest file is used anyway.
                    if (currentSize > 0 && currentSize == lastSize)
                    {
                        // File has stabilized (size same for two checks)
                        break;
                    }
                    lastSize = currentSize;
                }
                
                await Task.Delay(checkIntervalMs);
                waited += checkIntervalMs;
            }
            
            // An empty folder keeps polling for the full wait before this error is returned.
            if (files.Length == 0)
            {
                r.AddError("No executable files found in: " + installerFolder);
                return r;
            }
            
            // Use the newest executable file found
            string installerPath = files[0];
            
            OnProgressChanged(new InstallProgressEventArgs(0, "Installing new version...", true));
            
            // Delegate to the main installation method
            return await ExecuteInstallerCore(installerPath, logFilePath, runAsAdmin);
        }
        
        /// <summary>
        /// Core implementation for executing an installer with admin privileges
        /// </summary>
        private async Task<Result<bool>> ExecuteInstallerCore(string installerPath, string logFilePath, bool runAsAdmin)
        {
            Result<bool> r = new();

            if (string.IsNullOrEmpty(installerPath))
            {
                r.AddError("Installer path cannot be null or empty installerPath");
                return r;
            }

            if (string.IsNullOrEmpty(logFilePath))
            {
                r.AddError("Log file path cannot be null or empty logFilePath");
                return r;
            }

            if (!File.Exists(installerPath))
            {
                r.AddError("Installer file not found: " + installerPath);
                return r;
            }

            // Only errors from reading the version stop the installation here; a false result with
            // no error lets it continue.
            Result<bool> res_validate = ValidateInstallerVersion(installerPath, Configuration.PublishVersion, false);
            if (r.Check(res_validate).HasErrors) return r;
            
            try
            {
                // With runAsAdmin the shell launches the file with the "runas" verb, which
                // requests elevation; CreateNoWindow only takes effect when the shell is not used.
                ProcessStartInfo startInfo = new()
                {
                    FileName = installerPath,
                    Arguments = $"/exelang 1033 /exenoui /qn /L! \"{logFilePath}\"",
                    UseShellExecute = runAsAdmin,
                    CreateNoWindow = !runAsAdmin,
                    Verb = runAsAdmin ? "runas" : string.Empty
                };

                // Monitoring starts before the process so that the watcher's wait for the log file
                // covers the installer's startup.
                StartLogMonitoring(logFilePath);

                using (Process process = Process.Start(startInfo))
                {
                    // WaitForExit runs on a pool thread so this async method does not block its
                    // own thread while the installer runs.
                    await Task.Run(() => process.WaitForExit());
                    
                    bool isSuccess = process.ExitCode == 0;
                    
                    // Stopping the watcher before the final report keeps a late watcher event from
                    // following this 100.
                    StopLogMonitoring();
                    
                    // Always ensure we report 100% when the process exits
                    OnProgressChanged(new InstallProgressEventArgs(100,
                        "Installation complete", isSuccess));
                        
                    // Only the process exit code decides the result; what the log watcher reported
                    // does not change it.
                    if (!isSuccess)
                        r.AddError($"Installer completed with exit code: {process.ExitCode}");
                    else
                        r.Object = true;

                    Log.WriteLine($"Installer exit code: {process.ExitCode}");
                }
            }
            catch (Win32Exception ex)
            {
                // Launch failures, including a refused elevation, are rethrown to the caller
                // rather than returned as Result errors; the helper only stops monitoring and
                // reports them first.
                HandleElevationException(ex);
                throw;
            }
            catch (Exception ex)
            {
                Log.WriteLine("Error executing installer: " + ex.Message);
                StopLogMonitoring();
                OnProgressChanged(new InstallProgressEventArgs(0, 
                    "ERROR: " + ex.Message, false));
                throw;
            }

            return r;
        }
        
        /// <summary>
        /// Every path stops the log watcher first and then reports failure at 0 percent, with a
        /// message chosen by the native error code.
        /// </summary>
        private void HandleElevationException(Win32Exception ex)
        {
            StopLogMonitoring();
            
            if (ex.NativeErrorCode == 740) // ERROR_ELEVATION_REQUIRED
            {
                Log.WriteLine("The installer requires administrator privileges.");
                OnProgressChanged(new InstallProgressEventArgs(0, 
                    "ERROR: Installation requires administrator privileges", false));
            }
            else if (ex.NativeErrorCode == 1223) // User clicked "No" in UAC prompt
            {
                Log.WriteLine("User cancelled the elevation request.");
                OnProgressChanged(new InstallProgressEventArgs(0, 
                    "ERROR: User cancelled the elevation request", false));
            }
            else
            {
                Log.WriteLine("Error executing installer: " + ex.Message + 
                           $" (Error code: {ex.NativeErrorCode})");
                OnProgressChanged(new InstallProgressEventArgs(0, 
                    "ERROR: " + ex.Message, false));
            }
        }
        
        /// <summary>
        /// Opens the installation log file using the default text editor
        /// </summary>
        /// <param name="logFilePath">Path to the log file</param>
        public void OpenLogFile(string logFilePath)
        {
            // Invalid input is thrown as an exception here, unlike the installer methods, which
            // return errors in a Result.
            if (string.IsNullOrEmpty(logFilePath))
            {
                throw new ArgumentException("Log file path cannot be null or empty", nameof(logFilePath));
            }
            
            if (!File.Exists(logFilePath))
            {
                throw new FileNotFoundException("Log file not found", logFilePath);
            }
            
            try
            {
                ProcessStartInfo startInfo = new()
                {
                    FileName = logFilePath,
                    UseShellExecute = true
                };
                
                // With UseShellExecute the path opens in whatever application the system
                // associates with its extension.
                Process.Start(startInfo);
                Log.WriteLine("Log file opened: " + logFilePath);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Error opening log file: " + ex.Message);
                throw;
            }
        }
        
        protected virtual void OnProgressChanged(InstallProgressEventArgs e)
        {
            // Invoked synchronously on the calling thread, which for watcher events is a
            // thread-pool thread.
            ProgressChanged?.Invoke(this, e);
        }
        
        /// <summary>
        /// Holds 65 entries. A step's index sets its progress percentage, and the total count is
        /// the divisor, so adding, removing or reordering entries changes every reported
        /// percentage.
        /// </summary>
        private readonly List<string> _installationSteps = new()
        {
            // Particular to AdvancedInstaller
            "INSTALL",
            "AI_EnableDebugLog",
            "AI_ResolveKnownFolders",
            "AI_DETECT_MODERNWIN",
            "AI_DETECT_WINTHEME",
            "AI_BACKUP_AI_SETUPEXEPATH",
            "AppSearch",
            "AI_AppSearchEx",
            "AI_RESTORE_AI_SETUPEXEPATH",
            "FindRelatedProducts",
            "LaunchConditions",
            "ValidateProductID",
            "AI_RESTORE_LOCATION",
            "SET_APPDIR",
            "SET_SHORTCUTDIR",
            "SET_TARGETDIR_TO_APPDIR",
            "CostInitialize",
            "FileCost", 
            "IsolateComponents",
            "CostFinalize",
            "MigrateFeatureStates",
            "AI_VerifyPrereq",
            "AI_DATA_SETTER_2",
            "AI_ExtractFiles",
            "InstallValidate",
            "AI_GetArpIconPath",
            "RemoveExistingProducts",
            "InstallInitialize",
            "AI_STORE_LOCATION",
            "AllocateRegistrySpace",
            "ProcessComponents",
            "UnpublishFeatures",
            "StopServices",
            "DeleteServices",
            "RemoveRegistryValues",
            "RemoveIniValues",
            "RemoveEnvironmentStrings",
            "RemoveFiles",
            "CreateFolders",
            "MoveFiles",
            "InstallFiles",
            "DuplicateFiles",
            "BindImage",
            "CreateShortcuts",
            "RegisterClassInfo",
            "RegisterExtensionInfo",
            "RegisterProgIdInfo",
            "RegisterMIMEInfo",
            "WriteRegistryValues",
            "WriteIniValues",
            "WriteEnvironmentStrings",
            "RegisterFonts",
            "RegisterTypeLibraries",
            "SelfRegModules",
            "RegisterComPlus",
            "InstallServices",
            "StartServices",
            "RegisterUser",
            "RegisterProduct",
            "PublishComponents",
            "MsiPublishAssemblies",
            "PublishFeatures",
            "PublishProduct",
            "InstallExecute",
            "InstallFinalize",
        };

        /// <summary>
        /// Returns steps list for monitor
        /// </summary>
        /// <returns>List of installation steps</returns>
        public List<string> GetInstallationSteps()
        {
            // Returns a new list, so callers can change it without touching the steps the watcher
            // uses.
            return new List<string>(_installationSteps);
        }
    }
}

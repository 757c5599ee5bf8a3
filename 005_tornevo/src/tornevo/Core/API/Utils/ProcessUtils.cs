// Ignore Spelling: App Arecords samp Arg Str Prev Regex CSPARSER PDF

using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model.Logging;
using Spectre.Console;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Text;
using TextCopy;

namespace tornevo.Core.API.Utils
{
    public class ProcessUtils
    {
        /// <summary>
        /// Runs the action on a new single-threaded-apartment thread and blocks until it finishes.
        /// Any exception is caught on that thread and turned into an error on the returned Result
        /// instead of escaping.
        /// </summary>
        public static Result RunInStaThread(Action action)
        {
            Result result = new Result();
            if (action == null) {
                result.AddError("Action cannot be null.");
                return result;
            }

            // The lambda captures result, so errors added on the worker thread show up in the
            // value returned after Join.
            Thread thread = new(() =>
            {
                try {
                    action();
                }
                catch (Exception ex) {
                    result.AddError($"Exception in STA thread: {ex.Message}");
                }
            });

            thread.SetApartmentState(ApartmentState.STA); // Set the thread to STA
            thread.Start();
            // Join keeps the caller from returning before the action has finished and before
            // result holds any error.
            thread.Join(); // Wait for the thread to finish


            return result;
        }


        /// <summary>
        /// Builds a diagnostic dump of a start info: two flag lines, the quoted file name, then
        /// whichever of Arguments and ArgumentList are populated.
        /// </summary>
        public static string GetCommand(ProcessStartInfo info)
        {
            StringBuilder sb = new StringBuilder();
            bool hasArguments = !string.IsNullOrEmpty(info.Arguments);
            bool hasArgumentList = info.ArgumentList is not null && info.ArgumentList.Any();
            sb.AppendLine($"{nameof(hasArguments)}: {hasArguments}");
            sb.AppendLine($"{nameof(hasArgumentList)}: {hasArgumentList}");
            sb.AppendLine($"\"{info.FileName}\"");
            if (hasArguments)
            {
                sb.AppendLine($"{info.Arguments}");
            }
            if (hasArgumentList)
            {
                sb.AppendLine(info.ArgumentList.ToText());
            }
            return sb.ToString();
        }

        static string[] can_open_fileext = [".txt", ".pdf"];

        /// <summary>
        /// True only for an existing file whose lowercased extension is ".txt" or ".pdf". For
        /// example, "Report.PDF" qualifies.
        /// </summary>
        static bool CanOpenAsFile(string path)
        {
            FileInfo fi = new FileInfo(path);
            if (fi != null && fi.Exists && (fi.Extension.ToLower() is string fext && can_open_fileext.Contains(fext)))
                return true;
            return false;
        }

        /// <summary>
        /// Calls explorer.exe with "/open,\"full path\"" or "/select,\"full path\"". It returns
        /// true without checking the outcome.
        /// </summary>
        static bool Windows_ExploreFile(string filePath, bool open = true)
        {
            filePath = Path.GetFullPath(filePath);
            string command = $"explorer.exe";
            Process.Start(command, $@"/{(open ? "open" : "select")},""{filePath}""");

            return true;
        }

        static OSPlatform[] OSPlatforms = [OSPlatform.Windows, OSPlatform.Linux, OSPlatform.OSX];
        /// <summary>
        /// Picks the first of Windows, Linux and OSX that matches the runtime. On any other OS it
        /// is the default OSPlatform, which matches none of the branches in StartProcess.
        /// </summary>
        public static OSPlatform OSPlatform => OSPlatforms.FirstOrDefault(x => RuntimeInformation.IsOSPlatform(x));

        /// <summary>
        /// Starts a program or document. It returns whether launching succeeded, along with the
        /// Process when one was created.
        /// </summary>
        public static (bool, Process?) StartProcess(string processName,
                                                 string[]? args = null,
                                                 WindowBehavior windowBehavior = WindowBehavior.NewWindowVisible,
                                                 bool redirect_out = false,
                                                 bool redirect_error = false,
                                                 bool redirect_in = false,
                                                 bool useargumentlist = false,
                                                 string? logfilepath = null,
                                                 string? console_out_replace = null)
        {

            bool ok = false;
            Process? newProcess = null;
            StreamWriter? logFile = null; // Declare logFile at a higher scope
            try {

                if (Configuration.DEBUG)
                {
                    string argsAsString = string.Join(" ", args ?? []);
                    Log.WriteLine($"StartProcess: {processName} {argsAsString}");
                }
                    
                // On Windows the target runs through "cmd.exe /C". "start" is added for the
                // new-window behaviors, and a hidden window style is set for both hidden
                // behaviors.
                if (OSPlatform == OSPlatform.Windows)
                {
                    var windowsargs = new List<string> { "/C" };
                    newProcess = new Process();
                    ProcessStartInfo info = new ProcessStartInfo("cmd.exe");
                    if( windowBehavior == WindowBehavior.NewWindowVisible || windowBehavior == WindowBehavior.NewWindowHidden)
                        windowsargs.Add("start");
                    if (windowBehavior == WindowBehavior.NewWindowHidden || windowBehavior == WindowBehavior.SameWindowHidden)
                        info.WindowStyle = ProcessWindowStyle.Hidden;
                    // Giving a log file forces both streams to be redirected. Each stdout line is
                    // written to the console through console_out_replace (nothing is written if
                    // that is null) and appended raw to the file. Each stderr line is echoed and
                    // appended.
                    if (logfilepath is not null)
                    {
                        redirect_out = true;
                        redirect_error = true;
                        logFile = new StreamWriter(logfilepath, true); // Ensure this is disposed properly
                        newProcess.OutputDataReceived += (sender, e) =>
                        {
                            if (e.Data is not null)
                            {
                                string? console_out_text = console_out_replace?.F(e.Data);
                                AnsiConsole.Write(console_out_text ?? "");
                                logFile.WriteLine(e.Data);
                            }
                        };
                        newProcess.ErrorDataReceived += (sender, e) =>
                        {
                            if (e.Data is not null)
                            {
                                AnsiConsole.WriteLine(e.Data);
                                logFile.WriteLine(e.Data);
                            }
                        };
                    }
                    info.RedirectStandardOutput = redirect_out;
                    info.RedirectStandardError = redirect_error;
                    info.RedirectStandardInput = redirect_in;

                    var filename = Path.GetFileName(processName);
                    // The working directory is the target's own folder, and only the bare file
                    // name is passed to cmd.
                    info.WorkingDirectory = Path.GetDirectoryName(processName);
                    windowsargs.Add(filename);

                    if (args is not null && args.Any())
                        windowsargs.AddRange(args);

                    windowsargs = CommandLineUtils.EscapeSpecialCharacters(windowsargs, OSPlatform);
                    windowsargs.ForEach(x => info.ArgumentList.Add(x));
                    info.Arguments = windowsargs.ToText(" ");
                    // Both argument forms are filled first, then one is cleared, so that only the
                    // form chosen by useargumentlist reaches the process.
                    if (useargumentlist)
                        info.Arguments = null;
                    else info.ArgumentList.Clear();

                    if (Configuration.DEBUG)
                    {
                        string s = GetCommand(info);
                        Configuration.ConsoleOut.LogInfo(s);
                    }

                    newProcess.StartInfo = info;
                    
                    newProcess.Start();
                    // The asynchronous reads start only after Start, and WaitForExit then blocks
                    // until cmd exits.
                    if (redirect_out) newProcess.BeginOutputReadLine();
                    if (redirect_error) newProcess.BeginErrorReadLine();
                    newProcess.WaitForExit();

                    if (Configuration.DEBUG)
                    {
                        string s = $"FileName = {info.FileName}, " + 
                            $"Arguments = {string.Join(" ", info.ArgumentList)}, " +
                            $"WorkingDirectory = {info.WorkingDirectory}";
                        Log.WriteLine(s);
                    }
                }
                else if (OSPlatform == OSPlatform.Linux)
                {
                    // On Linux and macOS the path goes to xdg-open or open. Args, window behavior,
                    // redirection and logging are ignored there.
                    newProcess = Process.Start("xdg-open", processName);
                }
                else if (OSPlatform == OSPlatform.OSX)
                {
                    newProcess = Process.Start("open", processName);
                }
                else
                {
                    return (false, newProcess);
                }

                ok = true;


                return (ok, newProcess);

            }
            catch (Exception ex)
            {
                if (!ok)
                    Configuration.Out.ShowError(ex.Message);
                Log.Exc(ex);
            }
            finally
            {
                // Runs on both the return path and the exception path, so the log file is closed
                // once the process has exited or failed.
                logFile?.Dispose(); // Ensure logFile is disposed even if an exception occurs
            }
            return (ok, newProcess);


        }

        /// <summary>
        /// Opens or reveals a path. On Windows, .txt/.pdf files and directories are opened in
        /// Explorer, and other files are selected in their folder. Other platforms delegate to
        /// StartProcess.
        /// </summary>
        public static bool ExploreFile(string filepath)
        {
            bool verbose = false;
            var isfile = File.Exists(filepath);
            var openfile = isfile ? CanOpenAsFile(filepath) : false;
            bool directory = !isfile && Directory.Exists(filepath);
            try
            {
                if (OSPlatform == OSPlatform.Windows)
                    return Windows_ExploreFile(filepath, openfile || directory);            
                else
                    return StartProcess(filepath).Item1;
            }
            catch (Exception ex)
            {
                // With verbose fixed at false, the error is always shown to the user as well as
                // logged.
                if(!verbose)
                    Configuration.Out.ShowError(ex.Message);
                Log.Exc(ex);
            }
            return false;
        }


        public static void CopyLinkToClipboard(string link)
        {

            Clipboard clipboard = new Clipboard();

            // Setting the clipboard runs on an STA thread, which Windows clipboard access
            // requires. The success dialog then closes itself after three seconds.
            RunInStaThread(() =>
            {
                clipboard.SetText(link);
            });
            Configuration.Out.ShowDialog("Link copied to clipboard!", null, OutChoices.OK, DialogType.Success, timeOut: TimeSpan.FromMilliseconds(3000));

        }

        public static void ShowWebSite(string? url)
        {
            if (url == null) return;
            string correcturl = "";
            // Rooted paths are passed through unchanged. Anything else is normalized to an http(s)
            // URL, and an empty result aborts.
            if (Path.IsPathRooted(url))
                correcturl = url;
            else correcturl = GetCorrectUrl(url);

            if (correcturl.Length == 0)
                return;

            // UseShellExecute lets the OS open the URL or path with its registered default
            // handler.
            ProcessStartInfo processStart = new ProcessStartInfo() { FileName = correcturl, UseShellExecute = true };
            Process? newProcess = Process.Start(processStart);
        }


        /// <summary>
        /// Only absolute URIs can count as file URIs. Relative or unparsable input returns false.
        /// </summary>
        public static bool IsFileUri(string uriString)
        {
            if (Uri.TryCreate(uriString, UriKind.Absolute, out Uri uri))
            {
                return uri.IsFile;
            }

            return false;
        }

        public static string GetCorrectUrl(string url)
        {
            string s = url.Replace(" ", string.Empty);
            if (s.Length == 0)
                return string.Empty;
            else if (s.IndexOf("http://") != 0 && s.IndexOf("https://") != 0)
                s = "http://" + s;

            return s;
        }
    }
}

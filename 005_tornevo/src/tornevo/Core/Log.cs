/*
 * Routes log text to one of three sinks: a custom callback, the Lambda logger, or the console plus
 * an appended file in the app directory. The many Write, WriteLine and Prepare helpers build the
 * final text by adding timestamps, line prefixes, SQL fences or masked parameters, and all of them
 * end in the core string Write. File writes share a per-filename SemaphoreSlim map with
 * CopyLogFile, so a copy does not overlap a write to the same key. Debug-only helpers check
 * Configuration.LogAny first, and the WithDebugLevel helpers put Configuration.DebugLevel back
 * after running an action.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Amazon.Lambda.Core;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.Model.Executor;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.WebRequests;
using Newtonsoft.Json;
using Spectre.Console;
using Spectre.Console.Rendering;
using alneria.Connectivity;
using tornevo.Core.API.Utils.Extensions;

namespace tornevo.Core;

public static class Log
{
    /// <summary>
    /// When true, no timestamp is added by any helper that checks it, even if the caller asked for
    /// one.
    /// </summary>
    public static bool SkipTimestamps = false;
    /// <summary>
    /// Turns on ConnBase.Prettify in PrepareSqlStatement for queries that ValidForFormatting
    /// accepts.
    /// </summary>
    public static bool PrettifyTSql123 = false;
    public static bool LogForm = false;
    public static bool LogTopForm = false;

    public static string DefaultLogFile => Path.Combine(Configuration.app_dir, GetMonthlyFilename());

    public static string DefaultLogFile_2 => Path.Combine(Configuration.app_dir, GetMonthlyFilename("tornevo-2"));

    /// <summary>
    /// Process details are read once when the type is first used, and every FileWriteLog copies
    /// them.
    /// </summary>
    private static readonly Process Process = Process.GetCurrentProcess();
    private static readonly int ProcessId = Process.Id;
    private static readonly string ProcessName = Process.ProcessName;
    private static readonly DateTime ProcessStartTime = Process.StartTime;
    /// <summary>
    /// One semaphore per log file key, each with a count of 1, so writes to the same key run one at
    /// a time across threads. Access to the dictionary itself is guarded by lock(semaphoreMap).
    /// </summary>
    private static readonly Dictionary<string, SemaphoreSlim> semaphoreMap = new Dictionary<string, SemaphoreSlim>();
    /// <summary>
    /// Gets an entry for every file-write attempt made by Write; the entry is marked completed only
    /// after the text is written.
    /// </summary>
    private static List<FileWriteLog> history = new();

    /// <summary>
    /// Records the text, thread and process of one file-write attempt. The filename and stackTrace
    /// arguments are not stored.
    /// </summary>
    private class FileWriteLog
    {
        public FileWriteLog(string contents, string filename, string stackTrace, bool completed)
        {
            Contents = contents;
            Completed = completed;

            ThreadId = Thread.CurrentThread.ManagedThreadId;
            Process_Id = ProcessId;
            Process_Name = ProcessName;
            Process_StartTime = ProcessStartTime;
        }

        public string Contents { get; }
        public bool Completed { get; set; }
        public int ThreadId { get; }
        public int Process_Id { get; }
        public string Process_Name { get; }
        public DateTime Process_StartTime { get; }

        public void SetCompleted() => Completed = true;
    }

    public static string GetMonthlyFilename(string? prefix = null) => GetDateTimeFilename(prefix ?? "tornevo", "yyyy-MM", FileExt.log, FileSeq.Without);

    public static string? GetDateTimeFilename(string? prefix = null, string dateformat = "yyyy-MM-dd", FileExt? fileext = FileExt.log, FileSeq withsequence = FileSeq.Without, int startingSequence = 0, string[]? path_segments = null)
    {
        return FilenameUtils.BuildFilenameBase(prefix, dateformat, fileext, withsequence, startingSequence, path_segments: path_segments)?.path;
    }

    public static void WriteArgs(params object[] args)
    {
        var str = "";
        // A null argument adds " NULL"; any other argument adds a space and its ToString(). For
        // example, (1, null) gives " 1 NULL".
        foreach (var arg in args) str += arg == null ? " NULL" : "" + " " + arg.ToString();
        WriteLine(str);
    }

    public static AnsiConsoleOut? ConsoleOut { get; set; }
    public static ILambdaLogger? Logger => Configuration.LambdaLogger;

    public static void SetOut(AnsiConsoleOut? _out, bool disable = false) => ConsoleOut = disable ? null : _out;

    public static Func<string, bool>? CustomLogger { get; set; } = null;

    public static void Write(string text, string? filename = null, int maxRetries = 2, int delayMilliseconds = 100)
    {
        // A custom logger that returns true takes the text, and nothing else runs.
        if (CustomLogger?.Invoke(text) == true) return;
        // The Lambda logger takes priority over the console and the file; when it is set, no file
        // is written.
        if (Logger != null) Logger.Log(text);
        else
        {
            if (ConsoleOut != null) ConsoleOut.LogInfo(text);
            if (filename == null) filename = DefaultLogFile;
            // The extension is normalised before the semaphore lookup, so names with and without
            // ".log" share one semaphore.
            filename = filename.WithFileExt(FileExt.log);

            var sem = default(SemaphoreSlim);
            lock (semaphoreMap)
            {
                if (!semaphoreMap.TryGetValue(filename, out sem!))
                {
                    sem = new SemaphoreSlim(1, 1);
                    semaphoreMap[filename] = sem;
                }
            }

            var logobj = new FileWriteLog(text, filename, StackTrace, false);
            history.Add(logobj);

            var locked = false;
            // Each attempt takes the file's semaphore, skips the write if the file is locked, and
            // swallows any exception. It then releases the semaphore and sleeps before the next
            // try. With maxRetries 2 and a delay of 100, there are at most two writes and 200 ms
            // of sleep. If every attempt fails, the text is dropped silently and its history entry
            // stays incomplete. With maxRetries 0, no write is tried.
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                sem.Wait();
                try
                {
                    try
                    {
                        locked = filename.IsFileLocked();
                        if (!locked)
                        {
                            // FileShare.ReadWrite lets other readers and writers keep the file
                            // open while this text is appended.
                            using (FileStream fs = new FileStream(filename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                            using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                                sw.Write(text);
                            logobj.SetCompleted();
                            // Returning inside try still runs finally, so the semaphore is
                            // released before the method leaves.
                            return;
                        }
                    }
                    catch (IOException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    sem.Release();
                }

                // Wait before reattempting
                Thread.Sleep(delayMilliseconds);
            }
        }
    }

    private static string DefaultLogFileDebug => Path.Combine(Configuration.app_dir, GetMonthlyFilename("debug"));

    public static string Exc2String(Exception exc)
    {
        return exc.ToString();
    }

    /// <summary>
    /// Joins two traces of the current call stack, separated by a blank line: the one from
    /// System.Diagnostics.StackTrace and the one from Environment.StackTrace.
    /// </summary>
    public static string StackTrace => new System.Diagnostics.StackTrace().ToString() + Environment.NewLine + Environment.NewLine + Environment.StackTrace;

    /// <summary>
    /// Logs each first-chance exception while LogAny is on. It writes the exception's type name and
    /// message, then the handler's own call stack, not the exception's trace. The string filename
    /// picks the WriteLine overload that adds no timestamp.
    /// </summary>
    private static void OnFirstChanceException(object? sender, FirstChanceExceptionEventArgs e)
    {
        if (!Configuration.LogAny) return;
        var sb = new StringBuilder();
        sb.AppendLine(e.Exception.GetType().FullName);
        sb.AppendLine(e.Exception.Message);
        var st = new System.Diagnostics.StackTrace();
        sb.AppendLine(st.ToString());
        sb.AppendLine();
        Log.WriteLine(sb.ToString(), Log.GetMonthlyFilename("tornevo-firstchance"));
    }

    public static void LogFirstChanceExceptions(bool v)
    {
        // Removing the handler first means that calling this with true several times still
        // attaches only one handler.
        AppDomain.CurrentDomain.FirstChanceException -= OnFirstChanceException;
        if (v) AppDomain.CurrentDomain.FirstChanceException += OnFirstChanceException;
    }

    public static void DefaultLogAction(Result result) => WriteResult(result);

    public static void Exc(string message, Exception exc, [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int linenumber = 0)
    {
        // TraceCaller records where this method was called from before the exception text is
        // built.
        TraceCaller.LogOne((filepath, membername, linenumber));
        var exceptions = Exc2ToStringDeep(exc);
        // A non-empty message is placed before the exception text as the first line.
        if (!TextUtils.IsEmpty(message)) exceptions = [message, ..exceptions];
        Log.WriteLine((exceptions).ToTextLines());
    }

    public static void Exc(Exception exc, [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int linenumber = 0) => Exc("", exc, filepath, membername, linenumber);

    /// <summary>
    /// Returns the exception's ToString(). For a ReflectionTypeLoadException, it also adds the text
    /// of each loader exception, found recursively. Union removes duplicate strings, so loader
    /// exceptions with the same text appear only once.
    /// </summary>
    public static string[] Exc2ToStringDeep(this Exception exc)
    {
        string[] lines = [Log.Exc2String(exc)];
        if (exc is ReflectionTypeLoadException rtle)
            lines = lines.Union(rtle.LoaderExceptions.SelectMany(x => Exc2ToStringDeep(x!))).ToArray();
        return lines;
    }

    public static void Write(IRenderable renderable, bool usetimestamp = false, string? filename = null)
    {
        var text = renderable.ExportText(false);
        Log.WriteLine(text, usetimestamp, filename);
    }

    /// <summary>
    /// Adds the current time in the sortable "s" format and ": " unless timestamps are off. Because
    /// of the string filename argument, the call binds to the overload that appends the newline.
    /// </summary>
    public static void WriteLine(string text, bool usetimestamp = true, string? filename = null) =>
        WriteLine((usetimestamp && !SkipTimestamps ? timestamp + ": " : "") + text, filename);

    /// <summary>
    /// Puts the prefix and a space in front of every line. Example: "a\nb" with "--" gives "--
    /// a\n-- b". With a timestamp, the text starts with a newline, so the first line is just "-- "
    /// and the second is "-- &lt;time&gt;: a".
    /// </summary>
    public static string PrepareWithPrefix(string text, string prefix, bool usetimestamp = false)
    {
        if (usetimestamp && !SkipTimestamps) text = CommonAPI.NEWLINE + Configuration.Now.ToDefaultString("yyyy-MM-ddTHH:mm:ss.fffZ") + ": " + text;
        var lines = text.Split(CommonAPI.NEWLINE);
        var withprefix = lines.Select(x => prefix + " " + x);
        return string.Join(CommonAPI.NEWLINE, withprefix);
    }

    private static string timestamp => Configuration.Now.ToString("s");

    public static void WriteLinesWithPrefix(string text, string prefix, bool usetimestamp = false, string? filename = null)
    {
        text = PrepareWithPrefix(text, prefix, usetimestamp);
        WriteLine(text, false, filename);
    }

    public static string PrepareAsSqlComment(string text, bool usetimestamp = false) => PrepareWithPrefix(text, "--", usetimestamp);

    public static void WriteAsSqlComment(string text, bool usetimestamp = false, string? filename = null, bool onlyindebug = false)
    {
        // When onlyindebug is true, the text is written only if Configuration.LogAny is on;
        // otherwise it is always written.
        if (!onlyindebug || Configuration.LogAny)
        {
            text = PrepareAsSqlComment(text, usetimestamp);
            Log.WriteLine(text, false, filename);
        }
    }

    public static string PrepareAsCSharpComment(string text, bool usetimestamp = false) => PrepareWithPrefix(text, "//", usetimestamp);

    public static void WriteAsCSharpComment(string text, bool usetimestamp = false, string? filename = null)
    {
        text = PrepareAsCSharpComment(text, usetimestamp);
        Log.WriteLine(text, false, filename);
    }

    /// <summary>
    /// The core path for every WriteLine. It appends CommonAPI.NEWLINE and hands the text to Write,
    /// which chooses the sink.
    /// </summary>
    public static void WriteLine(string text, string? filename) => Write(text + CommonAPI.NEWLINE, filename);

    public static void WriteLineWithCallerInfo(string text, [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int linenumber = 0)
    {
        // The caller's location is written on its own line above the text.
        text = TraceCaller.ToString((filepath, membername, linenumber)) + CommonAPI.NEWLINE + text;
        Log.WriteLine(text, null);
    }

    public static void WriteLineDebug((string, string, int) previouscaller, string? text = null, bool usetimestamp = false, [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int linenumber = 0)
    {
        // Writes the previous caller, the text and this call's location together, and only while
        // LogAny is on.
        if (Configuration.LogAny)
        {
            Log.WriteLineDebug([TraceCaller.ToString(previouscaller), text!, TraceCaller.ToString((filepath, membername, linenumber))]);
        }
    }

    public static void WriteLinesDebug<T>(IEnumerable<T> array)
    {
        if (Configuration.LogAny)
        {
            Log.WriteLine(TextUtils.ToTextLines(array), true);
        }
    }

    public static void WriteLineDebug(string text, bool usetimestamp = true)
    {
        if (Configuration.LogAny)
        {
            Log.WriteLine(text, usetimestamp);
        }
    }

    public static void WriteToLines(params string[] textparts) => WriteLine(textparts.Select(x => x.ToDefaultString()).ToTextLines());

    public static void WriteLineDebug(params string[] textparts)
    {
        if (Configuration.LogAny) WriteLine(textparts.Select<string, string>(x => x?.ToDefaultString() ?? "").ToText<string>(" "));
    }

    public static void WriteLineDebug([CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int linenumber = 0, params string[] textparts)
    {
        if (Configuration.LogAny)
        {
            Log.WriteLine(string.Join(" ", new[] { membername + ": " + linenumber }.Union(textparts)));
        }
    }

    public static void WriteResult(ResultItem? resultitem, bool remove_line_changes = true)
    {
        if (resultitem != null)
        {
            // Does nothing when no LogfileOut is configured. Otherwise it shows the item as an
            // OK-only dialog, and remove_line_changes is passed on as sanitize.
            Configuration.LogfileOut?.ShowDialog(resultitem, "", choices: OutChoices.OK, sanitize: remove_line_changes);
        }
    }

    public static void WriteResultAndObject<T>(Result<T> res, string? title = null, bool remove_line_changes = true)
    {
        Log.WriteResult(res, title, remove_line_changes);
        var o = res.Object;
        if (o != null)
        {
            var json = o.ToJsonString();
            WriteAsJson(json);
        }
    }

    public static void WriteAsJson(object obj)
    {
        var text = JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.Indented);
        Log.WriteLine(text, true, null);
    }

    public static void WriteResult(Result api_res, string? title = null, bool remove_line_changes = true)
    {
        if (title != null) Log.WriteLine(title);

        if (api_res.UserCancelled) Log.WriteLine("User cancelled = true");

        // Items are logged only while the result is not finished. Each item that ShouldCreateLog
        // accepts is written and then marked Logged.
        if (!api_res.Finished)
        {
            foreach (var ri in api_res.Items)
            {
                if (ri.ShouldCreateLog())
                {
                    Log.WriteResult(ri, remove_line_changes);
                    ri.Logged = true;
                }
            }
        }
    }

    public static void WriteStackTrace() => Log.WriteLine(StackTrace);

    /// <summary>
    /// The opening and closing fences put around SQL text when wrapincodeblock is true.
    /// </summary>
    public static (string, string) sqlwrapper = ("````sql", "````");

    public static void WriteSqlStatement(string cstring, string query, bool usetimestamp = true, string? filename = null, IEnumerable<DbParameter>? dbparams = null, bool wrapincodeblock = true)
    {
        if (filename == null) filename = DefaultLogFile;
        WriteLine(PrepareSqlStatement(cstring, query, usetimestamp, dbparams, wrapincodeblock), false, filename);
    }

    /// <summary>
    /// Builds the block in this order: opening fence, timestamp comment, connection string as a
    /// comment, the query (prettified if enabled), parameters as comments, closing fence. If
    /// prettifying fails, the query is kept as given and the error messages are added above it.
    /// TrimEnd removes the final newline, because WriteLine adds its own.
    /// </summary>
    public static string PrepareSqlStatement(string cstring, string query, bool usetimestamp = true, IEnumerable<DbParameter>? dbparams = null, bool wrapincodeblock = true)
    {
        usetimestamp = usetimestamp && !SkipTimestamps;
        var sb = new StringBuilder();
        if (wrapincodeblock) sb.AppendLine(sqlwrapper.Item1);
        if (usetimestamp) sb.AppendLine(Log.PrepareAsSqlComment("", usetimestamp));
        if (!string.IsNullOrWhiteSpace(cstring)) sb.AppendLine(Log.PrepareAsSqlComment(cstring, usetimestamp));
        if (Log.PrettifyTSql123 && ValidForFormatting(query))
        {
            var f = ConnBase.Prettify(query);
            query = f.Object ?? query;
            if (!f.Finished)
            {
                foreach (var exc in f.Errors) sb.AppendLine(exc.Message);
            }
        }

        sb.AppendLine(query);
        if (dbparams != null && dbparams.Any())
        {
            // Empty hide lists mean no parameter value is masked here.
            var x = dbparams.Select(p => PrepareDbParameter(p, [], []));
            foreach (var y in x) sb.AppendLine(Log.PrepareAsSqlComment(y));
        }
        if (wrapincodeblock) sb.AppendLine(sqlwrapper.Item2);
        var text = sb.ToString().TrimEnd();
        return text;
    }

    private static bool ValidForFormatting(string query)
    {
        // A query that contains "--" is never sent to the prettifier.
        if (query.Contains("--")) return false;
        else return true;
    }

    public static void AsDebugForSqlScript(Action value) => AsDebug(value, true);

    /// <summary>
    /// Saves DebugLevel and LogQueriesForScript and turns query logging on. It then runs the action
    /// and restores DebugLevel, and restores LogQueriesForScript only when forscript changed it.
    /// The restore is not in a finally block, so it runs only if the action returns normally.
    /// </summary>
    public static void AsDebug(Action value, bool forscript = false)
    {
        var a = Configuration.DebugLevel;
        var c = Configuration.LogQueriesForScript;
        if (forscript) Configuration.LogQueriesForScript = true;
        Configuration.SetLogQueries(true);
        value.Invoke();
        Configuration.DebugLevel = a;
        if (forscript) Configuration.LogQueriesForScript = c;
    }

    public static void WriteProcProxy(string caption, string statement, DbParameter[] param_ar, string[] hideparamvalues, IEnumerable<(string, string, DbType)>? names_matches = null, string? filename = null)
    {
        // Collects the non-empty string values of the hidden parameters. Any other parameter
        // holding an equal value is masked as well. For example, if @pwd is hidden with "abc", an
        // @confirm holding "abc" is masked too.
        var hidesamevalues = param_ar.Where(x => hideparamvalues.Contains(x.ParameterName) && x.Value is string s && !TextUtils.IsEmpty(s)).Select(x => x.Value).ToArray<object>();
        // Lines: "caption::"; a SET list where each parameter with a non-null value starts on a
        // new line; the statement; and a dashed trailer that lists the name mappings or, without
        // them, a run of 200 "--".
        var text = new[] { caption + "::", "SET " + param_ar.Select(x => (x.Value != null ? CommonAPI.NEWLINE : "") + PrepareDbParameter(x, hideparamvalues, hidesamevalues)).ToText() + ";", statement, "-- " + TextUtils.RepeatString("--", 5) + (names_matches?.Select(x => x.Item1 + " => " + x.Item2).ToText() ?? TextUtils.RepeatString("--", 200)) }.ToTextLines<string>();
        Console.WriteLine(text);
        Log.WriteLine(text);
    }

    internal static DbParameter CreateNew(this DbParameter p, object newvalue)
    {
        // The new value is set on the object returned by Copy, and that object is returned.
        var @new = p.Copy();
        @new.Value = newvalue;
        return @new;
    }

    private static string PrepareDbParameter(DbParameter x, string[] hideparamvalues, object[] hidesamevalues)
    {
        // A hidden parameter, or one whose value matches a hidden value, is shown with ten
        // asterisks in place of its value.
        if (hideparamvalues.Contains(x.ParameterName) || hidesamevalues.Any(n => x.Value != null && n.Equals(x.Value)))
            return x.CreateNew(TextUtils.RepeatString("*", 10)).ToDefaultString();

        return x.ToDefaultString();
    }

    public static string LogWebRequest(bool logrequest, IRequestDetails request, RetryPolicy? retry = null)
    {
        if (logrequest)
        {
            if (retry != null) Log.WriteLine("Retry policy: " + retry.GetDescription());
            request.LogHttpRequest();
        }

        // The coloured summary is returned whether or not the request was logged.
        return "Send " + request.Method.ToString().AnsiColor(ConsoleColor.White) + " request to " + request.Url.AnsiColor(ConsoleColor.Blue);
    }

    public static void CopyLogFile(string filename, string destinationPath)
    {
        SemaphoreSlim sem;
        lock (semaphoreMap)
        {
            if (!semaphoreMap.TryGetValue(filename, out sem!))
            {
                sem = new SemaphoreSlim(1, 1);
                semaphoreMap[filename] = sem;
            }
        }
        sem.Wait();
        try
        {
            File.Copy(filename.WithFileExt(FileExt.log), destinationPath, true);
        }
        finally
        {
            sem.Release();
        }
    }

    public static string ResultItemsToString(List<ResultItem>? resultItems)
    {
        var text = new List<string>();

        // Null input gives an empty dictionary, so the result is the joined text of an empty list.
        var dict = resultItems?.GroupBy(x => x.Kind).ToDictionary(x => x.Key, x => x.ToList());
        foreach (var kvp in dict ?? new())
        {
            var count = kvp.Value?.Count ?? 0;
            if (count == 0) continue;
            string kindName = kvp.Key.ToString();
            text.Add($"{kindName} (total {count}): ");
            // Items are numbered from 1 within their kind, for example "Error #1:", and each
            // item's text is indented with a tab. Two lines separate items.
            var lines = kvp.Value!.SelectWithIndex().Select(x => $"{kindName} #{x.index + 1}:".BreakLineAtEnd() + x.item.ToString().InsertPrefixToLines("\t")).ToTextLines(num_of_lines_between: 2);
            text.Add(lines);
        }
        var result = text.ToTextLines(true);
        return result;
    }

    /// <summary>
    /// Passes the current level, so the action runs at the same level, but any change it makes to
    /// DebugLevel is undone afterwards.
    /// </summary>
    public static void WithDefaultDebug(Action value) => WithDebugLevel(Configuration.DebugLevel, value);

    public static T WithDefaultDebug<T>(Func<T> value) where T : class => WithDebugLevel(Configuration.DebugLevel, value);

    /// <summary>
    /// Sets the level for the action, and the finally block restores the previous level even if the
    /// action throws.
    /// </summary>
    private static void WithDebugLevel(DebugLevel level, Action value)
    {
        var previouslevel = Configuration.DebugLevel;
        Configuration.DebugLevel = level;
        try
        {
            value.Invoke();
        }
        finally
        {
            Configuration.DebugLevel = previouslevel;
        }
    }

    private static T WithDebugLevel<T>(DebugLevel level, Func<T> value) where T : class
    {
        var previouslevel = Configuration.DebugLevel;
        Configuration.DebugLevel = level;
        try
        {
            return value();
        }
        finally
        {
            Configuration.DebugLevel = previouslevel;
        }
    }

    /// <summary>
    /// Works like Write(IRenderable), except that a timestamp is added by default.
    /// </summary>
    public static void WriteRenderable(IRenderable renderable, bool usetimestamp = true, string? filename = null)
    {
        var text = renderable.ExportText(false);
        Log.WriteLine(text, usetimestamp, filename);
    }
}
